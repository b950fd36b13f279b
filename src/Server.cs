using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using UnityEngine;

/// <summary>
/// The game server's client: posts each request's JSON to GlobalSetup.serverUrl + request.url with
/// WWW, in a coroutine on Integration.instance (or on its own hidden object before that exists),
/// then calls onDone, or onFail when the WWW or the server reports an error.
/// </summary>
public class Server : MonoBehaviour
{
	private static Server runner;

	public static void SendPostRequest(AbstractRequest request, Action<WWWRequest> onDone, Action<WWWRequest> onFail = null)
	{
		Server.Post(request, request.Serialize(), onDone, onFail);
	}

	/// <summary>
	/// Posts the request with the items' bodies under "items", e.g. a friends sync with each friend.
	/// </summary>
	public static void SendPostRequestArray(AbstractRequest request, List<AbstractRequest> items, Action<WWWRequest> onDone, Action<WWWRequest> onFail)
	{
		JsonObject body = JsonNode.Parse(request.Serialize()).AsObject();
		JsonArray array = new JsonArray();
		foreach (AbstractRequest item in items)
		{
			array.Add(JsonNode.Parse(item.Serialize()));
		}
		body.Add("items", array);
		Server.Post(request, body.ToJsonString(), onDone, onFail);
	}

	/// <summary>
	/// The request sent in the player's name (Payments.GetClientSystemUid()).
	/// </summary>
	public static AbstractRequest WrapRequest(AbstractRequest request)
	{
		return new WrappedRequest(Payments.GetClientSystemUid(), request);
	}

	public static void UpdateLastLevel(int index, Campaign campaign, bool completed, int scores)
	{
		Server.SendPostRequest(Server.WrapRequest(new LevelUpdateRequest(campaign, index, completed, scores)), (WWWRequest request) =>
		{
			Debug.Log("Level " + campaign + " " + index + " sent to server");
		});
	}

	private static void Post(AbstractRequest request, string body, Action<WWWRequest> onDone, Action<WWWRequest> onFail)
	{
		MonoBehaviour host = Integration.instance;
		if (host == null)
		{
			if (Server.runner == null)
			{
				GameObject go = new GameObject("ServerRunner");
				UnityEngine.Object.DontDestroyOnLoad(go);
				Server.runner = go.AddComponent<Server>();
			}
			host = Server.runner;
		}
		host.StartCoroutine(Server.PostCoroutine(request, body, onDone, onFail));
	}

	private static IEnumerator PostCoroutine(AbstractRequest request, string body, Action<WWWRequest> onDone, Action<WWWRequest> onFail)
	{
		WWW www = new WWW(GlobalSetup.serverUrl + request.url, WWWRequestEncoder.EncodeRequest(body));
		yield return www;
		WWWRequest result = new WWWRequest(request, www);
		if (result.error == null)
		{
			if (onDone != null)
			{
				onDone(result);
			}
		}
		else
		{
			Debug.LogWarning("Server request " + request.url + " failed: " + result.error);
			if (onFail != null)
			{
				onFail(result);
			}
		}
	}
}
