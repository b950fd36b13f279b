// Stand-in for the game server (not rebuilt): answers the game client's JSON posts in memory, reached through the WWW stand-in's server table.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json.Nodes;
using UnityEngine;

/// <summary>
/// Each post is {"_t":..} JSON, or a "WrappedRequest" {"uid": sender, "request": {..}}; the answer
/// is {"ok":true,"response":{..}} or {"ok":false,"error":".."}. Paths: auth/device, progress/save,
/// friends/sync, friends/me, friends/info, levels/update, levels/random, integration/referral,
/// giftcard/activate, support/event, gifts/send, gifts/ask.
/// </summary>
public class GameServer
{
	public const string DefaultHost = "game-server.example";

	/// <summary>The lives of a user with no save (a new game's).</summary>
	public const int DefaultLives = 5;

	/// <summary>Every post received, in order: its path (e.g. "auth/device") and JSON body.</summary>
	public readonly List<(string path, string body)> received = new List<(string path, string body)>();

	/// <summary>Profiles by uid: friends from friend syncs, players' own info under their user id.</summary>
	public readonly Dictionary<string, JsonObject> profiles = new Dictionary<string, JsonObject>();

	/// <summary>Who has logged in: the uid each login sent and the user id it answered, to that user id.</summary>
	public readonly Dictionary<string, string> users = new Dictionary<string, string>();

	/// <summary>Saves by the sender's uid (the user id its login answered).</summary>
	public readonly Dictionary<string, string> saves = new Dictionary<string, string>();

	/// <summary>Level records by uid: {"campaign":{"levelScores":{"index":best},"lastLevel":highest completed}}.</summary>
	public readonly Dictionary<string, JsonObject> levels = new Dictionary<string, JsonObject>();

	/// <summary>Gift card codes not used yet, with their rubies; and the used ones.</summary>
	public readonly Dictionary<string, int> giftCards = new Dictionary<string, int>();

	public readonly HashSet<string> usedGiftCards = new HashSet<string>();

	/// <summary>Support messages as sent, each with the sender's "uid".</summary>
	public readonly List<JsonObject> supportEvents = new List<JsonObject>();

	/// <summary>Referrals: the reporting player's uid to the referer's uid.</summary>
	public readonly Dictionary<string, string> referrals = new Dictionary<string, string>();

	/// <summary>Gifts as sent: sender's uid, friend's uid, and "life" (sent) or "ask" (asked for).</summary>
	public readonly List<(string from, string to, string kind)> gifts = new List<(string from, string to, string kind)>();

	public int dailyBonusRubies = 1;

	public int referralBonusRubies = 5;

	private readonly HashSet<string> givenBonuses = new HashSet<string>();

	private readonly System.Random random = new System.Random();

	public void Register(string host = GameServer.DefaultHost)
	{
		WWW.RegisterServer(host, this.Answer);
	}

	public void AddGiftCard(string code, int rubies)
	{
		this.giftCards[code] = rubies;
	}

	/// <summary>
	/// Records a level result for uid, keeping the best score (also what levels/update does).
	/// </summary>
	public void SetLevelScore(string uid, string campaign, int levelIndex, int scores, bool completed = true)
	{
		if (!this.levels.ContainsKey(uid))
		{
			this.levels[uid] = new JsonObject();
		}
		JsonObject record = this.levels[uid][campaign] as JsonObject;
		if (record == null)
		{
			record = new JsonObject { ["levelScores"] = new JsonObject(), ["lastLevel"] = 0 };
			this.levels[uid][campaign] = record;
		}
		JsonObject levelScores = record["levelScores"].AsObject();
		string key = levelIndex.ToString();
		levelScores[key] = Math.Max(levelScores[key] == null ? 0 : (int)levelScores[key], scores);
		if (completed)
		{
			record["lastLevel"] = Math.Max((int)record["lastLevel"], levelIndex);
		}
	}

	/// <summary>The user id the server makes for a platform's uid: "user-" and a hash of both.</summary>
	public static string UserId(string uid, string platform)
	{
		return "user-" + GameServer.Hash(platform + ":" + uid).ToString("x8");
	}

	private static uint Hash(string s)
	{
		uint h = 2166136261;
		foreach (char c in s)
		{
			h = (h ^ c) * 16777619;
		}
		return h;
	}

	private byte[] Answer(string url, byte[] postData)
	{
		string path = new Uri(url).AbsolutePath.Trim('/');
		string body = postData == null ? "{}" : Encoding.UTF8.GetString(postData);
		this.received.Add((path, body));
		JsonObject request = JsonNode.Parse(body).AsObject();
		string sender = string.Empty;
		if ((string)request["_t"] == "WrappedRequest")
		{
			sender = (string)request["uid"];
			request = request["request"].AsObject();
		}
		JsonObject answer = new JsonObject();
		JsonObject response = new JsonObject();
		string error = null;
		switch (path)
		{
			case "auth/device":
				if (request["uid"] == null)
				{
					error = "No uid";
					break;
				}
				this.Auth(GameServer.UserId((string)request["uid"], (string)request["platform"]), (string)request["uid"], response);
				break;
			case "progress/save":
				this.saves[sender] = (string)request["progress"];
				break;
			case "friends/sync":
				JsonArray friends = new JsonArray();
				foreach (JsonNode item in request["items"].AsArray())
				{
					string uid = (string)item["uid"];
					this.profiles[uid] = item.DeepClone().AsObject();
					friends.Add(new JsonObject { ["uid"] = uid, ["name"] = (string)item["name"], ["lastName"] = (string)item["lastName"], ["photo"] = (string)item["photo"], ["online"] = this.users.ContainsKey(uid) });
				}
				response["friends"] = friends;
				break;
			case "friends/me":
				this.profiles[sender] = request.DeepClone().AsObject();
				break;
			case "friends/info":
				string friendUid = (string)request["uid"];
				response["online"] = this.users.ContainsKey(friendUid);
				response["livesAmount"] = Math.Min(GameServer.DefaultLives, this.SavedLives(friendUid) + this.gifts.FindAll(g => g.to == friendUid && g.kind == "life").Count);
				if ((bool)request["withLevels"])
				{
					response["campaigns"] = this.levels.ContainsKey(friendUid) ? this.levels[friendUid].DeepClone() : new JsonObject();
				}
				break;
			case "levels/update":
				this.SetLevelScore(sender, (string)request["campaign"], (int)request["levelIndex"], (int)request["scores"], (bool)request["completed"]);
				break;
			case "levels/random":
				int count = (int)request["levelCount"];
				if (count > 0)
				{
					response["index"] = this.random.Next(count);
				}
				else
				{
					error = "No levels to pick from";
				}
				break;
			case "integration/referral":
				this.referrals[sender] = (string)request["uid"];
				break;
			case "giftcard/activate":
				this.ActivateGiftCard((string)request["code"], response);
				break;
			case "support/event":
				JsonObject supportEvent = request.DeepClone().AsObject();
				supportEvent["uid"] = sender;
				this.supportEvents.Add(supportEvent);
				response["id"] = this.supportEvents.Count;
				break;
			case "gifts/send":
			case "gifts/ask":
				foreach (JsonNode uid in request["uids"].AsArray())
				{
					this.gifts.Add((sender, (string)uid, path == "gifts/send" ? "life" : "ask"));
				}
				response["count"] = request["uids"].AsArray().Count;
				break;
			default:
				error = "Unknown request: " + path;
				break;
		}
		answer["ok"] = error == null;
		if (error == null)
		{
			answer["response"] = response;
		}
		else
		{
			answer["error"] = error;
		}
		return Encoding.UTF8.GetBytes(answer.ToJsonString());
	}

	/// <summary>
	/// The user id, the save kept for it, and the bonuses due: one daily bonus a day, and one
	/// referral bonus for each player who reported this player (by user id or sent uid) as referer.
	/// </summary>
	private void Auth(string userId, string sentUid, JsonObject response)
	{
		response["uid"] = userId;
		this.users[sentUid] = userId;
		this.users[userId] = userId;
		response["progress"] = this.saves.ContainsKey(userId) ? this.saves[userId] : null;
		JsonArray bonuses = new JsonArray();
		this.GiveBonus(userId, "daily-" + DateTime.UtcNow.ToString("yyyyMMdd"), "Daily", this.dailyBonusRubies, bonuses);
		foreach (KeyValuePair<string, string> referral in this.referrals)
		{
			if (referral.Value == userId || referral.Value == sentUid)
			{
				this.GiveBonus(userId, "referral-" + referral.Key, "Referral", this.referralBonusRubies, bonuses);
			}
		}
		response["bonuses"] = bonuses;
	}

	/// <summary>
	/// The lives in the save of the user who logged in with uid, else the default.
	/// </summary>
	private int SavedLives(string uid)
	{
		string userId;
		string save;
		if (this.users.TryGetValue(uid, out userId) && this.saves.TryGetValue(userId, out save) && save != null)
		{
			JsonNode lives = JsonNode.Parse(save)["Wealth"]?["LIVES"];
			if (lives != null)
			{
				return (int)lives;
			}
		}
		return GameServer.DefaultLives;
	}

	private void GiveBonus(string userId, string id, string kind, int rubies, JsonArray bonuses)
	{
		if (this.givenBonuses.Add(userId + "/" + id))
		{
			bonuses.Add(new JsonObject { ["id"] = id, ["kind"] = kind, ["rewardType"] = "RUBIES", ["amount"] = rubies });
		}
	}

	private void ActivateGiftCard(string code, JsonObject response)
	{
		int rubies;
		if (this.giftCards.TryGetValue(code, out rubies))
		{
			this.giftCards.Remove(code);
			this.usedGiftCards.Add(code);
			response["success"] = true;
			response["rewardType"] = "RUBIES";
			response["amount"] = rubies;
		}
		else
		{
			response["success"] = false;
			response["error"] = this.usedGiftCards.Contains(code) ? "GiftCardUsed" : "GiftCardInvalid";
		}
	}
}
