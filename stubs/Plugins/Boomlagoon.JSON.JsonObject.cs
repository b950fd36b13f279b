// Stand-in for the Boomlagoon JSON plugin's JsonObject: a JSON object of named values, handed on to System.Text.Json.
using System;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Boomlagoon.JSON
{
	public class JsonObject
	{
		private readonly System.Text.Json.Nodes.JsonObject values;

		public JsonObject()
		{
			this.values = new System.Text.Json.Nodes.JsonObject();
		}

		private JsonObject(System.Text.Json.Nodes.JsonObject values)
		{
			this.values = values;
		}

		// Text that is not a JSON object gives null.
		public static JsonObject Parse(string jsonString)
		{
			if (string.IsNullOrEmpty(jsonString))
			{
				return null;
			}
			try
			{
				System.Text.Json.Nodes.JsonObject parsed = JsonNode.Parse(jsonString) as System.Text.Json.Nodes.JsonObject;
				return (parsed != null) ? new JsonObject(parsed) : null;
			}
			catch (JsonException)
			{
				return null;
			}
		}

		// The string stored under the key, or null when it is missing or not a string.
		public string GetString(string key)
		{
			JsonValue value = this.values[key] as JsonValue;
			string result;
			return (value != null && value.TryGetValue<string>(out result)) ? result : null;
		}

		public void Add(string key, string value)
		{
			this.values[key] = value;
		}

		public override string ToString()
		{
			return this.values.ToJsonString();
		}
	}
}
