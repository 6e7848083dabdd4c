/*
 * Declares signatures only, with no method bodies: two double-math delegates and a value interface
 * in TELVOZO.ExpressionParser.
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
