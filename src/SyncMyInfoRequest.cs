/*
 * Sends the player's own profile to the server at friends/me. Serialize adds the five fields to
 * the base JSON from CreateJson, and Server posts that text to GlobalSetup.serverUrl plus url.
 */
using System.Text.Json.Nodes;

/// <summary>
/// The player's own profile for friends to see (Friends.CreateSyncMyInfoRequest).
/// </summary>
public class SyncMyInfoRequest : AbstractRequest
{
	public string name;

	public string photo;

	public string lastName;

	public int gender;

	public string language;

	public SyncMyInfoRequest(string name, string photo, string lastName, int gender, string language)
	{
		this.name = name;
		this.photo = photo;
		this.lastName = lastName;
		this.gender = gender;
		this.language = language;
	}

	public override string Serialize()
	{
		JsonObject result = this.CreateJson();
		result.Add("name", this.name);
		result.Add("photo", this.photo);
		result.Add("lastName", this.lastName);
		// Gender goes as a JSON number; the other fields go as strings.
		result.Add("gender", this.gender);
		result.Add("language", this.language);
		return result.ToJsonString();
	}

	public override string url
	{
		get
		{
			return "friends/me";
		}
	}
}
