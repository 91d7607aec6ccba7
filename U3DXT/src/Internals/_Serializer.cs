/*
 * JSON between managed and native code. Serializing takes strings, bools, numbers, dictionaries and
 * lists (and wrappers, as their ids). Deserializing gives objects as Dictionary<object, object>,
 * arrays as object[], whole numbers as int (long when too big), other numbers as double. A value
 * that is not a string is taken as deserialized already.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;


namespace U3DXT.iOS.Native.Internals {
	/// <summary>
	/// Stateless: each call makes its own writer or document, so calls share nothing.
	/// </summary>
	public static class _Serializer {
		public static string _Serialize(object value) {
			using (MemoryStream stream = new MemoryStream()) {
				// The writer is disposed before the stream is read, which flushes what it has
				// buffered. Reading inside its using block could give an empty or partial string.
				using (Utf8JsonWriter writer = new Utf8JsonWriter(stream)) {
					_Write(writer, value);
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		public static object _Deserialize(object json) {
			string text = json as string;
			// Null and values that are not strings come back unchanged, so a field may hold either
			// text or data already read. Malformed text throws from JsonDocument.Parse.
			if (text == null)
				return json;
			using (JsonDocument doc = JsonDocument.Parse(text)) {
				return _Read(doc.RootElement);
			}
		}

		/// <summary>
		/// A callback's arguments, by parameter name.
		/// </summary>
		internal static Dictionary<string, object> _DeserializeArgs(string json) {
			Dictionary<string, object> args = new Dictionary<string, object>();
			// Anything but a JSON object at the top, such as an array or null, leaves the
			// dictionary empty. Property names are strings, so the cast holds.
			Dictionary<object, object> read = _Deserialize(json) as Dictionary<object, object>;
			if (read != null) {
				foreach (KeyValuePair<object, object> pair in read)
					args[(string)pair.Key] = pair.Value;
			}
			return args;
		}

		private static void _Write(Utf8JsonWriter writer, object value) {
			if (value == null) {
				writer.WriteNullValue();
			} else if (value is string) {
				writer.WriteStringValue((string)value);
			} else if (value is bool) {
				writer.WriteBooleanValue((bool)value);
			} else if (value is Enum) {
				writer.WriteNumberValue(Convert.ToInt64(value));
			} else if (value is double || value is float || value is decimal) {
				writer.WriteNumberValue(Convert.ToDouble(value));
			} else if (value is IConvertible && ((IConvertible)value).GetTypeCode() >= TypeCode.SByte && ((IConvertible)value).GetTypeCode() <= TypeCode.UInt64) {
				writer.WriteNumberValue(Convert.ToInt64(value));
			} else if (value is _IosBaseClass) {
				writer.WriteStringValue(((_IosBaseClass)value).Uuid);
			} else if (value is IDictionary) {
				writer.WriteStartObject();
				foreach (DictionaryEntry entry in (IDictionary)value) {
					writer.WritePropertyName(Convert.ToString(entry.Key, System.Globalization.CultureInfo.InvariantCulture));
					_Write(writer, entry.Value);
				}
				writer.WriteEndObject();
			} else if (value is IEnumerable) {
				writer.WriteStartArray();
				foreach (object item in (IEnumerable)value)
					_Write(writer, item);
				writer.WriteEndArray();
			} else {
				// Anything else, such as a char, is written as its ToString text.
				writer.WriteStringValue(value.ToString());
			}
		}

		private static object _Read(JsonElement element) {
			switch (element.ValueKind) {
				case JsonValueKind.Object:
					Dictionary<object, object> dict = new Dictionary<object, object>();
					foreach (JsonProperty property in element.EnumerateObject())
						dict[property.Name] = _Read(property.Value);
					return dict;
				case JsonValueKind.Array:
					List<object> list = new List<object>();
					foreach (JsonElement item in element.EnumerateArray())
						list.Add(_Read(item));
					return list.ToArray();
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					int i;
					long l;
					// Whole numbers take the smallest type that fits. 7 gives int 7, 3000000000
					// (above int.MaxValue, 2147483647) gives a long, and 2.5 gives a double.
					if (element.TryGetInt32(out i))
						return i;
					if (element.TryGetInt64(out l))
						return l;
					return element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				// JSON null, and any other kind, reads as null.
				default:
					return null;
			}
		}
	}
}
