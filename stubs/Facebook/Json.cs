// Stand-in for Facebook.MiniJSON.Json, the JSON helper that ships with the Facebook SDK for Unity. It hands on to
// System.Text.Json. Deserialize gives Dictionary<string, object>, List<object>, string, long, double, bool or null (and
// null for text that is not JSON); Serialize writes dictionaries, lists and arrays, strings, numbers, bools and null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			try
			{
				using (JsonDocument oDoc = JsonDocument.Parse(json))
					return FromElement(oDoc.RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		public static string Serialize(object obj)
		{
			using (MemoryStream oStream = new MemoryStream())
			{
				using (Utf8JsonWriter oWriter = new Utf8JsonWriter(oStream))
					Write(oWriter, obj);
				return Encoding.UTF8.GetString(oStream.ToArray());
			}
		}

		private static object FromElement(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> oDict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject())
						oDict[p.Name] = FromElement(p.Value);
					return oDict;
				case JsonValueKind.Array:
					List<object> oList = new List<object>();
					foreach (JsonElement item in e.EnumerateArray())
						oList.Add(FromElement(item));
					return oList;
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					long lValue;
					if (e.TryGetInt64(out lValue))
						return lValue;
					return e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		private static void Write(Utf8JsonWriter w, object value)
		{
			if (value == null) { w.WriteNullValue(); return; }
			if (value is string s) { w.WriteStringValue(s); return; }
			if (value is bool b) { w.WriteBooleanValue(b); return; }
			if (value is char c) { w.WriteStringValue(c.ToString()); return; }
			if (value is Enum) { w.WriteNumberValue(Convert.ToInt64(value)); return; }
			if (value is float || value is double || value is decimal)
			{
				// A float is widened to double before writing, so 0.1f comes out as
				// 0.10000000149011612; MiniJSON writes a float with its "R" format, which gives
				// 0.1.
				w.WriteNumberValue(Convert.ToDouble(value, CultureInfo.InvariantCulture));
				return;
			}
			if (value is ulong u) { w.WriteNumberValue(u); return; }
			if (value is IConvertible && (value is int || value is long || value is short || value is byte
				|| value is sbyte || value is ushort || value is uint))
			{
				w.WriteNumberValue(Convert.ToInt64(value));
				return;
			}
			if (value is IDictionary dict)
			{
				w.WriteStartObject();
				foreach (DictionaryEntry entry in dict)
				{
					w.WritePropertyName(entry.Key.ToString());
					Write(w, entry.Value);
				}
				w.WriteEndObject();
				return;
			}
			if (value is IEnumerable list)
			{
				w.WriteStartArray();
				foreach (object item in list)
					Write(w, item);
				w.WriteEndArray();
				return;
			}
			w.WriteStringValue(Convert.ToString(value, CultureInfo.InvariantCulture));
		}
	}
}
