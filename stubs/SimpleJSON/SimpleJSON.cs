// Stand-in for SimpleJSON (JSON.Parse, JSONNode and its kinds): a missing key gives a node that equals null, reads as "" and as 0; ToString writes JSON. Parsing is done by System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}

	public class JSONNode
	{
		static readonly JsonSerializerOptions textOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		/// <summary>
		/// Writing a key through a node that is not an object is dropped here, and the missing
		/// key's node inherits this. SimpleJSON's lazy creator builds and attaches the missing
		/// object on write.
		/// </summary>
		public virtual JSONNode this[string aKey] { get { return new JSONLazyCreator(); } set { } }
		public virtual string Value { get { return ""; } }

		public virtual int AsInt
		{
			get
			{
				double v;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? (int)v : 0;
			}
		}

		public static implicit operator string(JSONNode d)
		{
			return d == null ? null : d.Value;
		}

		public static bool operator ==(JSONNode a, object b)
		{
			if (ReferenceEquals(a, b))
				return true;
			bool aIsNull = a is null || a is JSONNull || a is JSONLazyCreator;
			bool bIsNull = b is null || b is JSONNull || b is JSONLazyCreator;
			if (aIsNull && bIsNull)
				return true;
			return !aIsNull && a.Equals(b);
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override string ToString()
		{
			StringBuilder b = new StringBuilder();
			Write(b);
			return b.ToString();
		}

		internal virtual void Write(StringBuilder b) { b.Append("null"); }

		internal static string Quote(string s) { return JsonSerializer.Serialize(s, textOptions); }

		/// <summary>An empty text gives null, as SimpleJSON does; a null text throws.</summary>
		public static JSONNode Parse(string aJSON)
		{
			if (aJSON.Trim().Length == 0)
				return null;
			// Malformed text throws System.Text.Json's JsonException, where SimpleJSON's own
			// tokenizer accepts looser input such as unquoted tokens.
			using (JsonDocument doc = JsonDocument.Parse(aJSON))
				return From(doc.RootElement);
		}

		static JSONNode From(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					JSONObject obj = new JSONObject();
					foreach (JsonProperty p in e.EnumerateObject())
						obj[p.Name] = From(p.Value);
					return obj;
				case JsonValueKind.Array:
					JSONArray array = new JSONArray();
					foreach (JsonElement item in e.EnumerateArray())
						array.Add(From(item));
					return array;
				case JsonValueKind.String: return new JSONString(e.GetString());
				case JsonValueKind.Number: return new JSONNumber(e.GetDouble());
				case JsonValueKind.True: return new JSONBool(true);
				case JsonValueKind.False: return new JSONBool(false);
				default: return new JSONNull();
			}
		}
	}

	public class JSONObject : JSONNode
	{
		readonly Dictionary<string, JSONNode> dict = new Dictionary<string, JSONNode>();

		public override JSONNode this[string aKey]
		{
			get
			{
				JSONNode node;
				return dict.TryGetValue(aKey, out node) ? node : new JSONLazyCreator();
			}
			set { dict[aKey] = value ?? new JSONNull(); }
		}

		internal override void Write(StringBuilder b)
		{
			b.Append('{');
			bool first = true;
			foreach (KeyValuePair<string, JSONNode> pair in dict)
			{
				if (!first)
					b.Append(',');
				first = false;
				b.Append(Quote(pair.Key)).Append(':');
				pair.Value.Write(b);
			}
			b.Append('}');
		}
	}

	/// <summary>
	/// This array has no int indexer, Count or enumeration, which SimpleJSON's JSONArray provides;
	/// here it can only be built and written.
	/// </summary>
	public class JSONArray : JSONNode
	{
		readonly List<JSONNode> list = new List<JSONNode>();

		public void Add(JSONNode aItem) { list.Add(aItem ?? new JSONNull()); }

		internal override void Write(StringBuilder b)
		{
			b.Append('[');
			for (int i = 0; i < list.Count; i++)
			{
				if (i > 0)
					b.Append(',');
				list[i].Write(b);
			}
			b.Append(']');
		}
	}

	public class JSONString : JSONNode
	{
		string data;

		public JSONString(string aData) { data = aData; }

		public override string Value { get { return data; } }

		internal override void Write(StringBuilder b) { b.Append(Quote(data)); }
	}

	public class JSONNumber : JSONNode
	{
		double data;

		public JSONNumber(double aData) { data = aData; }

		public override string Value { get { return data.ToString("R", CultureInfo.InvariantCulture); } }

		public override int AsInt { get { return (int)data; } }

		internal override void Write(StringBuilder b) { b.Append(Value); }
	}

	public class JSONBool : JSONNode
	{
		bool data;

		public JSONBool(bool aData) { data = aData; }

		public override string Value { get { return data ? "true" : "false"; } }

		internal override void Write(StringBuilder b) { b.Append(Value); }
	}

	public class JSONNull : JSONNode
	{
		public override string Value { get { return "null"; } }
	}

	/// <summary>What a missing key gives: equal to null, its text is "".</summary>
	public class JSONLazyCreator : JSONNode
	{
	}
}
