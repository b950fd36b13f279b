using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

/// <summary>
/// The game's settings, read once from Resources/Settings.json: each top-level key fills the
/// static field of that name here (and "partner" PartnerSetup.partner), and the "projectConfig"
/// object fills the ProjectConfig component that projectConfig holds.
/// </summary>
public static class GlobalSetup
{
	private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

	private static readonly JsonElement settings = JsonDocument.Parse((Resources.Load("Settings") as TextAsset).text).RootElement;

	public static ProjectConfig projectConfig = GlobalSetup.CreateProjectConfig();

	/// <summary>
	/// The game server's address.
	/// </summary>
	public static string serverUrl = GlobalSetup.Read<string>("serverUrl");

	public static bool allowFullScreen = GlobalSetup.Read<bool>("allowFullScreen");

	public static bool allowScreenShots = GlobalSetup.Read<bool>("allowScreenShots");

	public static bool allowShortCuts = GlobalSetup.Read<bool>("allowShortCuts");

	/// <summary>
	/// An automatic player runs the game: popups close sooner.
	/// </summary>
	public static bool bot = GlobalSetup.Read<bool>("bot");

	public static bool vipEnabled = GlobalSetup.Read<bool>("vipEnabled");

	public static bool premiumAndAdsPopup = GlobalSetup.Read<bool>("premiumAndAdsPopup");

	public static bool IsVipEnabled()
	{
		return GlobalSetup.vipEnabled;
	}

	/// <summary>
	/// Whether the premium offer comes as the premium-and-no-ads popup instead of the VIP popup.
	/// </summary>
	public static bool ShowPremiumAndAdsPopup()
	{
		return GlobalSetup.premiumAndAdsPopup;
	}

	internal static T Read<T>(string name)
	{
		return GlobalSetup.settings.GetProperty(name).Deserialize<T>(GlobalSetup.options);
	}

	private static ProjectConfig CreateProjectConfig()
	{
		GameObject gameObject = new GameObject("ProjectConfig");
		Object.DontDestroyOnLoad(gameObject);
		ProjectConfig config = gameObject.AddComponent<ProjectConfig>();
		foreach (JsonProperty property in GlobalSetup.settings.GetProperty("projectConfig").EnumerateObject())
		{
			FieldInfo field = typeof(ProjectConfig).GetField(property.Name);
			field.SetValue(config, property.Value.Deserialize(field.FieldType, GlobalSetup.options));
		}
		return config;
	}
}
