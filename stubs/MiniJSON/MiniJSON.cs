// Stand-in for MiniJSON (the old jsonDecode/jsonEncode API): objects decode to Hashtable, arrays to ArrayList, numbers to double; bad JSON decodes to null. Parsing is done by System.Text.Json.
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public class MiniJSON
{
	static readonly JsonSerializerOptions textOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	public static object jsonDecode(string json)
	{
		if (json == null)
			return null;
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
				return Convert(doc.RootElement);
		}
		catch (JsonException)
		{
			return null;
		}
	}

	public static string jsonEncode(object json)
	{
		StringBuilder builder = new StringBuilder();
		Write(builder, json);
		return builder.ToString();
	}

	static object Convert(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject())
					table[p.Name] = Convert(p.Value);
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in e.EnumerateArray())
					list.Add(Convert(item));
				return list;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}

	static void Write(StringBuilder b, object value)
	{
		if (value == null)
			b.Append("null");
		else if (value is string || value is char)
			b.Append(JsonSerializer.Serialize(value.ToString(), textOptions));
		else if (value is bool)
			b.Append((bool)value ? "true" : "false");
		else if (value is IDictionary)
		{
			b.Append('{');
			bool first = true;
			foreach (DictionaryEntry entry in (IDictionary)value)
			{
				if (!first)
					b.Append(',');
				first = false;
				Write(b, entry.Key.ToString());
				b.Append(':');
				Write(b, entry.Value);
			}
			b.Append('}');
		}
		else if (value is IEnumerable)
		{
			b.Append('[');
			bool first = true;
			foreach (object item in (IEnumerable)value)
			{
				if (!first)
					b.Append(',');
				first = false;
				Write(b, item);
			}
			b.Append(']');
		}
		else if (value is IConvertible)
			b.Append(System.Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture));
		else
			Write(b, value.ToString());
	}
}
