/*
 * Shows a house-ad interstitial. On start it either fetches a banner description as XML from a
 * server or sends an install-check request and closes. LoadBanner parses that description: if the
 * advertised package is not installed, it shows the image, pauses time, stores a show timeout and
 * reports an impression. If the package is installed, it may grant a one-time ruby bonus and then
 * requests the next banner. Click and close paths report to the server, restore the time scale and
 * destroy the object.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System;

public class VgInterstitialNGUI : MonoBehaviour {
	
	string baseurl = "http://banners.example";
	string bundleIdAndroid; 
	int adIdAndroid; 
	string bundleIdIos; 
	int adIdIos; 
	string bundleId; 

	int adId; 
	
	string blink;//Bannerlink
	string spotid;
	string adid;
	
	Texture2D bannerimg;
	public Material tempmat;
	public GameObject instcanvas;
	
	public UITexture uiTexture;
	public UILabel bonusTextLabel;

	/// <summary>
	/// Set in Awake to the most recently awakened instance.
	/// </summary>
	internal static VgInterstitialNGUI instance = null;

	void Awake() 
	{
		instance = this;
	}
	
	void Start() {
		// When house ads should not show now, the object is destroyed before any config read or
		// network request.
		if (!ZenmerexHelper.ShowHouseAdsNow())
		{
			Destroy(gameObject);
			return;
		}

		adIdAndroid = GlobalSetup.projectConfig.adIDAndroid; 
		adIdIos = GlobalSetup.projectConfig.adIDiOS; 
		bundleIdAndroid = GlobalSetup.projectConfig.bundleID; 
		bundleIdIos = GlobalSetup.projectConfig.iOSAppID; 

		// The Android ad and bundle ids are the ones sent in every request below.
		adId = adIdAndroid;
		bundleId = bundleIdAndroid;
		
		// Kept across scene loads so its coroutines keep running.
		DontDestroyOnLoad(this.gameObject);
	    var epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
		// Current Unix time in seconds, compared with the stored show timeout.
		int curTime = (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;
		
			// The banner texture is 1024x600 in landscape and 600x1024 in portrait.
			if (IsLandscape())
			{
				uiTexture.height=600;
				uiTexture.width=1024;
			}
			else
			{
				uiTexture.height=1024;
				uiTexture.width=600;			
			}

		instcanvas.SetActive(false);
		
		// The first run only sets the flag and goes through InstallCheck, which closes the object.
		// Later runs load a banner once the current time passes the stored timeout.
		if(PlayerPrefs.GetInt ("vginstsecondtime")==1 && curTime > PlayerPrefs.GetInt ("vginstshowtimeout"))
		{
			StartCoroutine(LoadBanner());
		}
		else
		{
			PlayerPrefs.SetInt ("vginstsecondtime",1);
			StartCoroutine(InstallCheck());
		}
	}
	
	
	static bool IsLandscape()
	{
		return Screen.orientation == ScreenOrientation.Landscape || Screen.width > Screen.height;
	}

	
	
	/// <summary>
	/// Asks the Android package manager for a launch intent; a null result or an exception both
	/// count as not installed.
	/// </summary>
	bool isAppInstalled(string bundleID)
	{
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
		
		Debug.Log(" ********LaunchOtherApp "+bundleID);
		AndroidJavaObject launchIntent = null;
		//if the app is installed, packageManager.getLaunchIntentForPackage(packageName) returns an object, if not it returns null
		try
		{
			launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage",bundleID);//null if not found
		}
		catch(Exception ex)
		{ 
			Debug.Log("App not installed exception: "+ex.Message);
		}
		
		if (launchIntent == null)
			return false;
		else
			return true;
		
	}
	
	public void Clicked ()
	{
		print("click");
		StartCoroutine(MakeClick());
	}
	
	public void CloseNow()
	{
		// Restores the time scale that LoadBanner sets to 0 while the banner is visible.
		Time.timeScale=1;
		StartCoroutine(RemoveNowDelay());
	}
	
	IEnumerator RemoveNowDelay()
	{
			yield return new WaitForSeconds(0.05f);
			Destroy(this.gameObject);

	}
	
	/// <summary>
	/// Reports the click and waits for the response, then opens the banner link and closes.
	/// </summary>
	IEnumerator MakeClick()
	{
					string url =baseurl+"/loadbanner.php?clicked=1"+"&spotid="+spotid+"&adid="+adid+"&bid="+bundleId+"&deviceid="+SystemInfo.deviceUniqueIdentifier;

						WWW www = new WWW(url);
						yield return www;
						
				Application.OpenURL(blink);
			CloseNow();
	}
	
	IEnumerator InstallCheck()
	{
				string url =baseurl+"/loadbanner.php?installcheck=1"+"&spotid="+spotid+"&adid="+adid+"&bid="+bundleId+"&deviceid="+SystemInfo.deviceUniqueIdentifier;
						WWW www = new WWW(url);
						yield return www;

		// Closes after the request finishes, whatever its result.
		CloseNow();
	}
	
		IEnumerator ImpressionOk()
		{
				string url =baseurl+"/loadbanner.php?impressieok=1"+"&spotid="+spotid+"&adid="+adid+"&bid="+bundleId+"&deviceid="+SystemInfo.deviceUniqueIdentifier;
						WWW www = new WWW(url);
						yield return www;
		}
	
	public IEnumerator LoadBanner(int start=0)
	{
		// The spotid parameter carries adId here, and start counts how many banners have been
		// skipped in this chain.
		string url = baseurl+"/loadbanner.php?load="+start+"&spotid="+adId+"&bid="+bundleId+"&deviceid="+SystemInfo.deviceUniqueIdentifier;
		WWW www = new WWW(url);
		
		
		yield return www;
		string text = www.text;
		
		XmlDocument doc = new XmlDocument();
		// A null resolver stops the parser from fetching external entities.
		doc.XmlResolver = null;
		doc.LoadXml(text);
		
		XmlNodeList bannerinfo=doc.SelectNodes("banner");
		string packageName=bannerinfo[0].SelectSingleNode("packed").InnerText;
		// The value "zero" is treated as no banner to show, so the install check runs and then
		// closes.
		if (packageName=="zero")
		{
			StartCoroutine(InstallCheck());
		}
		else
		{
		if (!isAppInstalled(packageName))
		{
			WWW wwwimg = new WWW(bannerinfo[0].SelectSingleNode("image").InnerText);
                        // LoadImageIntoTexture resizes this texture to the downloaded image's
                        // dimensions.
                        bannerimg = new Texture2D(300, 250, TextureFormat.ARGB32, false);
                        
                        yield return wwwimg;   
						
						wwwimg.LoadImageIntoTexture(bannerimg);
			
			tempmat.mainTexture = bannerimg;
			
			
			
	      	 uiTexture.material = tempmat;
			 uiTexture.shader = null;
			instcanvas.SetActive(true);
			// Pauses the game while the banner shows; CloseNow resets it.
			Time.timeScale=0;
			
			// Stored for the later click and impression requests.
			spotid=bannerinfo[0].SelectSingleNode("spotid").InnerText;
			adid=bannerinfo[0].SelectSingleNode("adid").InnerText;
			blink=bannerinfo[0].SelectSingleNode("link").InnerText;
			
			var epochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
				int curTime = (int)(System.DateTime.UtcNow - epochStart).TotalSeconds;
			
				// showtimeout is in minutes; for example, 30 stores now plus 1800 seconds before a
				// later start may load a banner.
				PlayerPrefs.SetInt ("vginstshowtimeout",curTime+ int.Parse(bannerinfo[0].SelectSingleNode("showtimeout").InnerText)*60);
				// The shown flag is what the installed branch requires before granting a bonus.
				PlayerPrefs.SetInt ("vgBannerShown"+packageName,1);
				
				if (bonusTextLabel != null)
				{
					if (The.config.rubiesPerGameBonus > 0)
					{
						bonusTextLabel.text = string.Format(Localization.Get("BonusForInstallGame"), The.config.rubiesPerGameBonus + " [ruby]");
					}
					else
					{
						bonusTextLabel.text = string.Empty;
					}
				}

				StartCoroutine(ImpressionOk());
		}
		else
		{
				// A bonus is granted at most once per package, and only after its banner was
				// shown. The given flag is set before the bonus is added.
				if (The.config.rubiesPerGameBonus > 0 && PlayerPrefs.GetInt("vgBannerShown" + packageName, 0) == 1 && PlayerPrefs.GetInt("vgBannerGiven" + packageName, 0) == 0)
				{
					PlayerPrefs.SetInt("vgBannerGiven" + packageName, 1);

					if (Auth.loginData != null)
					{
						Auth.loginData.bonuses.Add(BonusResponse.GetAsBonusResponse(new OneTimeBonus("vgBannerGiven" + packageName, new Reward(RewardType.RUBIES, The.config.rubiesPerGameBonus))));
						Integration.ShowGiftsAndBonusesPopup();
					}
				}

			yield return new WaitForSeconds(1f);
			// Requests the next banner index after one second, so installed apps are skipped until
			// an uninstalled one or "zero" comes back.
			StartCoroutine(LoadBanner(start+1));
		}
		}
	}

		
	
}
