/*
 * Serialized Unity component that holds per-project build, language, platform and service settings
 * edited in the inspector. Its only logic joins the version and build number into one string.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProjectConfig : MonoBehaviour {

	public int LastBuildVersion;
	public string LastBuildMachine;
	public string LastBuildUser;
	public string BuildDate;
	
	public string Version;

    public List<Language> Languages;
    public List<Language> AudioLanguages;
    public BuildTargetGroupDaldeRio TargetPlatform;
    public Quality MaxQuality = Quality.Fantastic;
    public int adIDiOS;
    public int adIDAndroid;
    public string codename;
    public string bundleID;
    public string gameId;
    public string gameGroup;
    public string iOSAppID;
    public string gamePrefabsPath;
    public string adUnitId;
	public string houseAdId;
    public string appsFlyerKey;
    public string contentUrl;
    public string googleAnalyticsKey;
    public string googleAnalyticsAppName;
    public int rubiesPerGameBonus;
	public AllLevels allLevelsPrefab;
    public string skin;
    public string kakaoAppId;
    public string kakaoSecret;

	/// <summary>
	/// Combines Version and LastBuildVersion, for example "1.2" and 34 give "1.2.34".
	/// </summary>
	public string FullVersion
	{
		get { return string.Format("{0}.{1}", Version, LastBuildVersion);}
	}
}
