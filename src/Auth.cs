using System;
using UnityEngine;

/// <summary>
/// The login state: ready once the sign-in has ended (or failed), the server's answer to the auth
/// request, and when gifts may be sent to friends.
/// </summary>
public static class Auth
{
	/// <summary>
	/// Gifts can be sent again this long after the last ones.
	/// </summary>
	public const int GiftsIntervalSeconds = 86400;

	private const string GiftsSentKey = "gifts_sent";

	private static bool ready;

	/// <summary>
	/// The server's answer to the auth request; null until then.
	/// </summary>
	public static AuthResponse currentAuth;

	/// <summary>
	/// What the login brought (its bonuses); the same answer as currentAuth.
	/// </summary>
	public static AuthResponse loginData
	{
		get { return Auth.currentAuth; }
	}

	public static void SetReady()
	{
		Auth.ready = true;
	}

	/// <summary>
	/// Server logins need a game server address.
	/// </summary>
	public static bool IsAuthEnabled()
	{
		return !string.IsNullOrEmpty(GlobalSetup.serverUrl);
	}

	public static bool CanPlay()
	{
		return Auth.ready;
	}

	public static bool CanLoginWithGoogle()
	{
		return The.paymentService != null && The.paymentService.CanLoginWithGoogle();
	}

	/// <summary>
	/// Gifts need a server login and a service with friends.
	/// </summary>
	public static bool CanGiftsBeSentInGeneral()
	{
		return Auth.currentAuth != null && The.paymentService != null && The.paymentService.IsFriendsSupported();
	}

	public static bool CanGiftsBeSentNow()
	{
		return Auth.CanGiftsBeSentInGeneral() && Auth.GetGiftsTimeLeft() == TimeSpan.Zero;
	}

	public static TimeSpan GetGiftsTimeLeft()
	{
		long sent;
		long.TryParse(PlayerPrefs.GetString(Auth.GiftsSentKey), out sent);
		return TimeSpan.FromSeconds(Math.Max(0, sent + Auth.GiftsIntervalSeconds - Wealth.UnixNow()));
	}

	/// <summary>
	/// Starts the wait until gifts can be sent again.
	/// </summary>
	public static void GiftsSent()
	{
		PlayerPrefs.SetString(Auth.GiftsSentKey, Wealth.UnixNow().ToString());
		PlayerPrefs.Save();
	}
}
