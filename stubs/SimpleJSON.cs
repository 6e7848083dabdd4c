// Stand-in for the SimpleJSON library: JSON.Parse, JSONNode and JSONClass as the game uses them, each node wrapping a Newtonsoft.Json JToken.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SimpleJSON
{
	public static class JSON
	{
		// Text that is empty or not JSON gives null, as the callers check for.
		public static JSONNode Parse(string aJSON)
		{
			if (string.IsNullOrWhiteSpace(aJSON))
				return null;
			try
			{
				JsonTextReader reader = new JsonTextReader(new System.IO.StringReader(aJSON));
				reader.DateParseHandling = DateParseHandling.None;
				JToken token = JToken.ReadFrom(reader);
				if (reader.Read())
					return null;
				return JSONNode.Wrap(token);
			}
			catch (JsonException)
			{
				return null;
			}
		}
	}

	public class JSONNode
	{
		// Null for a key that is missing: such a node compares equal to null.
		internal JToken token;

		internal JSONNode(JToken token)
		{
			this.token = token;
		}

		internal static JSONNode Wrap(JToken token)
		{
			if (token is JObject)
				return new JSONClass((JObject)token);
			return new JSONNode(token);
		}

		internal static JToken Unwrap(JSONNode node)
		{
			if ((object)node == null || node.token == null)
				return JValue.CreateNull();
			return node.token;
		}

		bool IsMissing
		{
			get { return token == null || token.Type == JTokenType.Null || token.Type == JTokenType.Undefined; }
		}

		public JSONNode this[string aKey]
		{
			get
			{
				JObject obj = token as JObject;
				JToken child;
				if (obj != null && obj.TryGetValue(aKey, out child))
					return Wrap(child);
				return new JSONNode(null);
			}
			set
			{
				JObject obj = token as JObject;
				if (obj == null)
					throw new System.InvalidOperationException("SimpleJSON: cannot set key '" + aKey + "' on a node that is not an object");
				obj[aKey] = Unwrap(value);
			}
		}

		public string Value
		{
			get
			{
				if (IsMissing)
					return "";
				if (token.Type == JTokenType.String)
					return (string)token;
				// Non-string values are returned as compact JSON, so an object gives its text
				// here, whereas SimpleJSON's class node gives an empty string.
				return token.ToString(Formatting.None);
			}
		}

		public override string ToString()
		{
			return token == null ? "" : token.ToString(Formatting.None);
		}

		public static implicit operator JSONNode(string s)
		{
			return new JSONNode(s == null ? JValue.CreateNull() : new JValue(s));
		}

		public static implicit operator string(JSONNode d)
		{
			return d == null ? null : d.Value;
		}

		public static bool operator ==(JSONNode a, object b)
		{
			bool aNull = (object)a == null || a.IsMissing;
			JSONNode nb = b as JSONNode;
			bool bNull = b == null || ((object)nb != null && nb.IsMissing);
			if (aNull || bNull)
				return aNull && bNull;
			if (ReferenceEquals(a, b))
				return true;
			return (object)nb != null && JToken.DeepEquals(a.token, nb.token);
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == obj;
		}

		public override int GetHashCode()
		{
			return IsMissing ? 0 : token.ToString(Formatting.None).GetHashCode();
		}
	}

	public class JSONClass : JSONNode
	{
		public JSONClass() : base(new JObject())
		{
		}

		internal JSONClass(JObject obj) : base(obj)
		{
		}

		public void Add(string aKey, JSONNode aItem)
		{
			((JObject)token)[aKey] = Unwrap(aItem);
		}
	}
}
