// Stand-in for JsonFx 1.x: JsonReader(string).Deserialize() with the 1.x result types, parsed by System.Text.Json.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace JsonFx.Json
{
	public class JsonReader
	{
		private readonly string text;

		public JsonReader(string input)
		{
			if (input == null)
				throw new ArgumentNullException("input");
			text = input;
		}

		public object Deserialize()
		{
			var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
			using (JsonDocument doc = JsonDocument.Parse(text, options))
				return Convert(doc.RootElement);
		}

		private static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var dict = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject())
						dict[p.Name] = Convert(p.Value);
					return dict;
				case JsonValueKind.Array:
					return ToArray(e);
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					string raw = e.GetRawText();
					if (raw.IndexOfAny(new[] { '.', 'e', 'E' }) < 0)
					{
						if (e.TryGetInt32(out int i)) return i;
						if (e.TryGetInt64(out long l)) return l;
						return e.GetDecimal();
					}
					return e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		// All non-null items of one type: an array of that type (value types only without nulls); else object[], also for [].
		private static Array ToArray(JsonElement e)
		{
			var items = new List<object>();
			foreach (JsonElement item in e.EnumerateArray())
				items.Add(Convert(item));
			Type type = null;
			bool hasNull = false, mixed = false;
			foreach (object item in items)
			{
				if (item == null) { hasNull = true; continue; }
				if (type == null) type = item.GetType();
				else if (type != item.GetType()) mixed = true;
			}
			if (type == null || mixed || (hasNull && type.IsValueType))
				return items.ToArray();
			Array typed = Array.CreateInstance(type, items.Count);
			for (int n = 0; n < items.Count; n++)
				typed.SetValue(items[n], n);
			return typed;
		}
	}
}
