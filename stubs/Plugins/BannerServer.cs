// Stand-in for the house-ad banner server (not rebuilt): answers VgInterstitialNGUI's loadbanner.php asks and banner images in memory, reached through the WWW stand-in's server table.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Web;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// /loadbanner.php?load=N&amp;spotid=..&amp;bid=..&amp;deviceid=.. answers banners[N] as
/// &lt;banner&gt; XML (packed, image, spotid, adid, link, showtimeout), or packed "zero" past the
/// end of the list; the install-check, impression and click asks (installcheck=1, impressieok=1,
/// clicked=1) are answered "OK"; /images/ADID.png answers a blank 300x250 PNG.
/// </summary>
public class BannerServer
{
	public class Banner
	{
		public string packageName;

		public string adId;

		public string link;

		/// <summary>Minutes before the next banner may show.</summary>
		public int showTimeout;
	}

	public const string DefaultHost = "banners.example";

	/// <summary>The banners it offers, in order; empty gives the "zero" answer.</summary>
	public List<Banner> banners = new List<Banner>
	{
		new Banner { packageName = "com.example.othergame", adId = "1", link = "market://details?id=com.example.othergame", showTimeout = 60 }
	};

	/// <summary>Every URL asked, in order.</summary>
	public readonly List<string> received = new List<string>();

	public void Register(string host = BannerServer.DefaultHost)
	{
		WWW.RegisterServer(host, this.Answer);
	}

	private byte[] Answer(string url, byte[] postData)
	{
		this.received.Add(url);
		Uri uri = new Uri(url);
		NameValueCollection query = HttpUtility.ParseQueryString(uri.Query);
		if (uri.AbsolutePath.StartsWith("/images/") && uri.AbsolutePath.EndsWith(".png"))
		{
			string adId = uri.AbsolutePath.Substring(8, uri.AbsolutePath.Length - 12);
			return this.banners.Exists((Banner b) => b.adId == adId) ? new Texture2D(300, 250, TextureFormat.ARGB32, false).EncodeToPNG() : null;
		}
		if (uri.AbsolutePath != "/loadbanner.php")
		{
			return null;
		}
		if (query["load"] == null)
		{
			return Encoding.UTF8.GetBytes("OK");
		}
		int index = int.Parse(query["load"]);
		XElement xml = new XElement("banner", new XElement("packed", "zero"));
		if (index < this.banners.Count)
		{
			Banner banner = this.banners[index];
			xml = new XElement("banner",
				new XElement("packed", banner.packageName),
				new XElement("image", uri.GetLeftPart(UriPartial.Authority) + "/images/" + banner.adId + ".png"),
				new XElement("spotid", query["spotid"]),
				new XElement("adid", banner.adId),
				new XElement("link", banner.link),
				new XElement("showtimeout", banner.showTimeout));
		}
		return Encoding.UTF8.GetBytes(xml.ToString());
	}
}
