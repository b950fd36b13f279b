// Stand-in for the JSON plugin class (JSON.JsonDecode): decodes JSON text into Hashtable (objects), ArrayList
// (arrays), string, double (numbers), bool and null, through System.Text.Json's JsonDocument.
using System.Collections;
using System.Text.Json;

public class JSON
{
	// Text that is not JSON gives null.
	public static object JsonDecode(string json)
	{
		if (string.IsNullOrEmpty(json))
		{
			return null;
		}
		try
		{
			using (JsonDocument document = JsonDocument.Parse(json))
			{
				return JSON.Convert(document.RootElement);
			}
		}
		catch (JsonException)
		{
			return null;
		}
	}

	private static object Convert(JsonElement element)
	{
		switch (element.ValueKind)
		{
		case JsonValueKind.Object:
			Hashtable table = new Hashtable();
			foreach (JsonProperty property in element.EnumerateObject())
			{
				table[property.Name] = JSON.Convert(property.Value);
			}
			return table;
		case JsonValueKind.Array:
			ArrayList list = new ArrayList();
			foreach (JsonElement item in element.EnumerateArray())
			{
				list.Add(JSON.Convert(item));
			}
			return list;
		case JsonValueKind.String:
			return element.GetString();
		case JsonValueKind.Number:
			return element.GetDouble();
		case JsonValueKind.True:
			return true;
		case JsonValueKind.False:
			return false;
		default:
			return null;
		}
	}
}
