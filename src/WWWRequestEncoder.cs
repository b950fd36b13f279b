using System;
using System.Text;
using System.Text.Json.Nodes;
using UnityEngine;

/// <summary>
/// The game server's wire format: a request goes as UTF-8 JSON; the server answers
/// {"ok":true,"response":{...}} or {"ok":false,"error":"..."}.
/// </summary>
public static class WWWRequestEncoder
{
	public static byte[] EncodeRequest(string json)
	{
		return Encoding.UTF8.GetBytes(json);
	}

	public static string GetError(WWW www)
	{
		if (!string.IsNullOrEmpty(www.error))
		{
			return www.error;
		}
		JsonNode answer = JsonNode.Parse(www.text);
		if ((bool)answer["ok"])
		{
			return null;
		}
		return (string)answer["error"];
	}

	/// <summary>
	/// Hands the answer's "response" part, as JSON text, to the decoder.
	/// </summary>
	public static T DecodeResponse<T>(WWWRequest request, Func<string, T> decode)
	{
		return decode(JsonNode.Parse(request.text)["response"].ToJsonString());
	}
}
