/*
 * Declares signatures only, with no method bodies: two double-math delegates and a value interface
 * in TELVOZO.ExpressionParser, then enums, interfaces and delegates under the Newtonsoft.Json
 * namespaces that other code implements, passes or switches on. The [Flags] enums combine bits, so
 * DefaultValueHandling.IgnoreAndPopulate is Ignore | Populate, 1 | 2 = 3, and
 * PreserveReferencesHandling.All is Objects | Arrays, also 3. The non-generic IList, IDictionary
 * and ICollection used by the internal wrapper interfaces come from System.Collections, so their
 * items are typed object.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;


namespace TELVOZO.ExpressionParser
{
	#region Delegate
	/// <summary>
	/// params lets callers pass any number of doubles or an existing array; with no arguments the
	/// handler receives an empty array, not null, so checking aParams.Length is enough before
	/// indexing.
	/// </summary>
	public delegate double ExpressionDelegate(params double[] aParams);
	/// <summary>
	/// Same call shape as ExpressionDelegate but returns a whole array, so one call can yield
	/// several numbers; the result's length is decided by the handler, not by the caller.
	/// </summary>
	public delegate double[] MultiResultDelegate(params double[] aParams);
	#endregion Delegate

	#region IValue
	// helper interface for quick value lookups with exposed parameters
	public interface IValue
	{
		/// <summary>
		/// Get-only, so holders of an IValue can read the number but cannot assign one through this
		/// interface; every read goes through the implementation's getter.
		/// </summary>
		double Value { get; }
	}
	#endregion IValue
}

namespace Newtonsoft.Json
{
	// Summary:
	//     Specifies how constructors are used when initializing objects during deserialization.
	//
	public enum ConstructorHandling
	{
		// Summary:
		//     First attempt to use the public default constructor, then fall back to single
		//     paramatized constructor, then the non-public default constructor.
		Default = 0,
		//
		// Summary:
		//     Json.NET will use a non-public default constructor before falling back to a
		//     paramatized constructor.
		AllowNonPublicDefaultConstructor = 1,
	}

	//
	// Summary:
	//     Specifies The default value handling options for the Newtonsoft.Json.JsonSerializer.
	[Flags]
	public enum DefaultValueHandling
	{
		// Summary:
		//     Include members where the member value is the same as the member's default value
		//     when serializing and deserializing objects.
		Include = 0,
		//
		// Summary:
		//     Ignore members where the member value is the same as the member's default value
		//     when serializing and deserializing objects.
		Ignore = 1,
		//
		// Summary:
		//     Members with a default value but no JSON will be set to their default value when
		//     deserializing.
		Populate = 2,
		//
		// Summary:
		//     Ignore members where the member value is the same as the member's default value
		//     when serializing objects and sets members to their default value when deserializing.
		IgnoreAndPopulate = 3,
	}
	//
	// Summary:
	//     Specifies formatting options for the Newtonsoft.Json.JsonTextWriter.
	public enum Formatting
	{
		//
		// Summary:
		//     No special formatting is applied. This is the default.
		None = 0,
		//
		// Summary:
		//     Causes child objects to be indented according to the Newtonsoft.Json.JsonTextWriter.Indentation
		//     and Newtonsoft.Json.JsonTextWriter.IndentChar settings.
		Indented = 1,
	}

	// Summary:
	//     Provides an interface to enable a class to return line and position information.
	public interface IJsonLineInfo
	{
		// Summary:
		//     Gets a value indicating whether the class can return line information.
		//
		// Returns:
		//     true if Newtonsoft.Json.IJsonLineInfo. LineNumber and Newtonsoft.Json.IJsonLineInfo.
		//     LinePosition can be provided; otherwise, false.
		//
		bool HasLineInfo();

		// Summary:
		//     Gets the current line number.
		//
		// Returns:
		//     The current line number or 0 if no line information is available.
		//
		int LineNumber { get; }
		//
		// Summary:
		//     Gets the current line position.
		//
		// Returns:
		//     The current line position or 0 if no line information is available.
		//
		int LinePosition { get; }
	}

	// Summary:
	//     Specifies the member serialization options for the Newtonsoft.Json.JsonSerializer.
	public enum MemberSerialization
	{
		//
		// Summary:
		//     All public members are serialized by default unless they are ignored.
		OptOut = 0,
		//
		// Summary:
		//     Only members that are marked for serialization are serialized.
		OptIn = 1,
	}

	// Summary:
	//     Specifies missing member handling options for the Newtonsoft.Json.JsonSerializer.
	public enum MissingMemberHandling
	{
		//
		// Summary:
		//     Ignore a missing member and do not attempt to deserialize it.
		Ignore = 0,
		//
		// Summary:
		//     Throw a Newtonsoft.Json.JsonSerializationException when a missing member is
		//     encountered during deserialization.
		Error = 1,
	}
	// Summary:
	//     Determines whether null values are included during serialization and deserialization.
	public enum NullValueHandling
	{
		//
		// Summary:
		//     Include null values when serializing and deserializing objects.
		Include = 0,
		//
		// Summary:
		//     Ignore null values when serializing and deserializing objects.
		Ignore = 1,
	}

	// Summary:
	//     Specifies how object creation is handled by the Newtonsoft.Json.JsonSerializer.
	public enum ObjectCreationHandling
	{
		// Summary:
		//     Reuse existing objects, create new objects when needed.
		Auto = 0,
		//
		// Summary:
		//     Only reuse existing objects.
		Reuse = 1,
		//
		// Summary:
		//     Always create new objects.
		Replace = 2,
	}

	//
	// Summary:
	//     Specifies reference handling options for the Newtonsoft.Json.JsonSerializer.
	//     Note that references cannot be preserved when a value is set via a non-default
	//     constructor such as types that implement System.Runtime.Serialization.ISerializable
	//     or have a System.Runtime.Serialization.SerializableAttribute attribute.
	[Flags]
	public enum PreserveReferencesHandling
	{
		// Summary:
		//     Do not preserve references when serializing types.
		None = 0,
		//
		// Summary:
		//     Preserve references when serializing into a JSON object structure.
		Objects = 1,
		//
		// Summary:
		//     Preserve references when serializing into a JSON array structure.
		Arrays = 2,
		//
		// Summary:
		//     Preserve references when serializing.
		All = 3,
	}
	//
	// Summary:
	//     Specifies reference loop handling options for the Newtonsoft.Json.JsonSerializer.
	public enum ReferenceLoopHandling
	{
		// Summary:
		//     Throw a Newtonsoft.Json.JsonSerializationException when a loop is encountered.
		Error = 0,
		//
		// Summary:
		//     Ignore loop references and do not serialize.
		Ignore = 1,
		//
		// Summary:
		//     Serialize loop references.
		Serialize = 2,
	}

	// Summary:
	//     Indicating whether a property is required.
	public enum Required
	{
		// Summary:
		//     The property is not required. The default state.
		Default = 0,
		//
		// Summary:
		//     The property must be defined in JSON but can be a null value.
		AllowNull = 1,
		//
		// Summary:
		//     The property must be defined in JSON and cannot be a null value.
		Always = 2,
	}

	//
	// Summary:
	//     Specifies type name handling options for the Newtonsoft.Json.JsonSerializer.
	[Flags]
	public enum TypeNameHandling
	{
		// Summary:
		//     Do not include the .NET type name when serializing types.
		None = 0,
		//
		// Summary:
		//     Include the .NET type name when serializing into a JSON object structure.
		Objects = 1,
		//
		// Summary:
		//     Include the .NET type name when serializing into a JSON array structure.
		Arrays = 2,
		/// <summary>
		/// Auto takes its own bit, 4, so All, which is 3 = Objects | Arrays, does not include it:
		/// All &amp; Auto is 0, and a value holding both Auto and Objects is 5.
		/// </summary>
		Auto = 4,
		//
		// Summary:
		//     Always include the .NET type name when serializing.
		All = 3,
	}
}

namespace Newtonsoft.Json.Converters
{
	//
	// Summary:
	//     Specifies the serialization mode for System.DateTime.
	public enum JsonDateTimeSerializationMode
	{
		//
		// Summary:
		//     The date metadata will be read to determine the time of day and the value adjusted
		//     to represent that exact date and time in the local machine's timezone.
		Local = 0,
		//
		// Summary:
		//     The date metadata will be read to determine the time of day and the value adjusted
		//     to represent that exact date and time in UTC.
		Utc = 1,
		//
		// Summary:
		//     The date will be read as is and its metadata will be disregarded.
		Unspecified = 2,
		//
		// Summary:
		//     The date's metadata will be read to determine the timezone offset.
		RoundtripKind = 3,
	}
}

namespace Newtonsoft.Json.Serialization
{
	// Summary:
	//     Provides methods to get and set values.
	public interface IValueProvider
	{
		// Summary:
		//     Sets the value.
		//
		// Parameters:
		//   target:
		//     The target to set the value on.
		//
		//   value:
		//     The value to set on the target.
		void SetValue(object target, object value);
		//
		// Summary:
		//     Gets the value.
		//
		// Parameters:
		//   target:
		//     The target to get the value from.
		//
		// Returns:
		//     The value.
		object GetValue(object target);
	}
}

namespace Newtonsoft.Json.Schema
{
	// Summary:
	//     Sets the handling of when a schema id is undefined.
	public enum UndefinedSchemaIdHandling
	{
		//
		// Summary:
		//     Undefined schema ids are no set on the type, leaving them open to being defined
		//     elsewhere.
		None = 0,
		//
		// Summary:
		//     Use the value of System.Type.FullName as the initial schema ids.
		UseTypeName = 1,
		//
		// Summary:
		//     Use the value of System.Type.AssemblyQualifiedName as the initial schema ids.
		UseAssemblyQualifiedName = 2,
	}

	// Summary:
	//     Represents a method that will handle validation events.
	//
	// Parameters:
	//   sender:
	//     The source of the event.
	//
	//   e:
	//     The Newtonsoft.Json.Schema.ValidationEventArgs instance containing the event
	//     data.
	public delegate void ValidationEventHandler(object sender, ValidationEventArgs e);
}

namespace Newtonsoft.Json.ObservableSupport
{
	// Summary:
	//     Represents the method that handles the AddingNew event.
	//
	// Parameters:
	//   sender:
	//     The source of the event.
	//
	//   e:
	//     An AddingNewEventArgs that contains the event data.
	public delegate void AddingNewEventHandler(object sender, AddingNewEventArgs e);

	// Summary:
	//     Notifies clients that a collection changed.
	public interface INotifyCollectionChanged
	{
		// Summary:
		//     Occurs when the collection changes.
		event NotifyCollectionChangedEventHandler CollectionChanged;
	}

	// Summary:
	//     Notifies clients that a property value is changing.
	public interface INotifyPropertyChanging
	{
		// Summary:
		//     Occurs when a property value is changing.
		event PropertyChangingEventHandler PropertyChanging;
	}

	//
	// Summary:
	//     Describes the action that caused a ObservableSupport.CollectionChanged event.
	public enum NotifyCollectionChangedAction
	{
		//
		// Summary:
		//     One or more items were added to the collection.
		Add = 0,
		//
		// Summary:
		//     One or more items were removed from the collection.
		Remove = 1,
		//
		// Summary:
		//     One or more items were replaced in the collection.
		Replace = 2,
		//
		// Summary:
		//     One or more items were moved within the collection.
		Move = 3,
		//
		// Summary:
		//     The content of the collection changed dramatically.
		Reset = 4,
	}
	
	// Summary:
	//     Represents the method that handles the ObservableSupport.CollectionChanged event.
	//
	// Parameters:
	//   sender:
	//     The source of the event.
	//
	//   e:
	//     A ObservableSupport.NotifyCollectionChangedEventArgs that contains the event
	//     data.
	public delegate void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e);
	
	// Summary:
	//     Represents the method that will handle the Newtonsoft.Json.ObservableSupport.INotifyPropertyChanging.PropertyChanging
	//     event raised when a property is changing.
	//
	// Parameters:
	//   sender:
	//     The source of the event.
	//
	//   e:
	//     A Newtonsoft.Json.ObservableSupport.PropertyChangingEventArgs that contains
	//     the event data.
	public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);
}









namespace Newtonsoft.Json.Converters
{
	/// <summary>
	/// Internal, so only code inside this assembly can name it; because it extends IXmlNode,
	/// anything that takes an IXmlNode also accepts a declaration.
	/// </summary>
	internal interface IXmlDeclaration : IXmlNode
	{
		/// <summary>
		/// Read-only here, while Encoding and Standalone below have setters, so only those two can
		/// be changed through this interface.
		/// </summary>
		string Version { get; }
		string Encoding { get; set; }
		string Standalone { get; set; }
	}
	/// <summary>
	/// Adds element-only operations on top of IXmlNode; attributes are passed as IXmlNode rather
	/// than as a separate attribute type.
	/// </summary>
	internal interface IXmlElement : IXmlNode
	{
		void SetAttributeNode(IXmlNode attribute);
		/// <summary>
		/// Maps a namespace URI string to a prefix string; the signature alone says nothing about
		/// the result when no prefix matches.
		/// </summary>
		string GetPrefixOfNamespace(string namespaceURI);
	}
}

namespace Newtonsoft.Json.Utilities
{
	/// <summary>
	/// Parameterless factory returning a T; being internal, only this assembly can use it as a
	/// parameter or field type.
	/// </summary>
	internal delegate T Creator<T>();
	/// <summary>
	/// Public parameterless delegate returning object, so the caller must cast whatever it
	/// produces.
	/// </summary>
	public delegate object D1();
	/// <summary>
	/// Extends the non-generic IList, so items go in and come out as object.
	/// </summary>
	internal interface IWrappedCollection : IList, IEnumerable, ICollection
	{
		/// <summary>
		/// Typed object, so callers cast it back to the wrapped collection's real type before using
		/// it as that type.
		/// </summary>
		object UnderlyingCollection { get; }
	}
	/// <summary>
	/// Same pattern for dictionaries: keys and values are object through the non-generic
	/// IDictionary.
	/// </summary>
	internal interface IWrappedDictionary : IDictionary, IEnumerable, ICollection
	{
		/// <summary>
		/// The wrapped dictionary exposed as object, needing a cast like UnderlyingCollection.
		/// </summary>
		object UnderlyingDictionary { get; }
	}
	internal interface IWrappedList : IList, IEnumerable, ICollection
	{
		/// <summary>
		/// The wrapped list exposed as object, matching UnderlyingCollection and
		/// UnderlyingDictionary.
		/// </summary>
		object UnderlyingList { get; }
	}

	/// <summary>
	/// Calls on target, typed T, with an object argument list; passing no extra arguments gives an
	/// empty array, not null.
	/// </summary>
	internal delegate TResult MethodCall<T, TResult>(T target, params object[] args);
}

namespace Newtonsoft.Json.Serialization
{
	/// <summary>
	/// T appears in neither the parameters nor the return type, so every ObjectConstructor&lt;T&gt;
	/// has the same shape: object arguments in, object out, and callers cast the result.
	/// </summary>
	public delegate object ObjectConstructor<T>(params object[] args);
	/// <summary>
	/// Single-member interface; a resolver turns a runtime Type into its JsonContract.
	/// </summary>
	public interface IContractResolver
	{
		/// <summary>
		/// Takes a System.Type value, so callers pass typeof(X) or obj.GetType() rather than an
		/// instance.
		/// </summary>
		JsonContract ResolveContract(Type type);
	}

	/// <summary>
	/// Exposes a Type through a get-only property and is internal to this assembly.
	/// </summary>
	internal interface IMetadataTypeAttribute
	{
		Type MetadataClassType { get; }
	}
}
