using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Small platform helpers: links, the back key, fullscreen and text lines.
/// </summary>
public static class Utils
{
	public static readonly DateTime UnixStartTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public static void OpenURL(string url)
	{
		Application.OpenURL(url);
	}

	/// <summary>
	/// Adds the text as its own line; empty text adds nothing.
	/// </summary>
	public static void AppendLine(StringBuilder builder, string text)
	{
		if (!string.IsNullOrEmpty(text))
		{
			builder.Append(text).Append('\n');
		}
	}

	/// <summary>
	/// Android's back key arrives as Escape.
	/// </summary>
	public static bool BackButtonWasPressed()
	{
		return Input.GetKeyDown(KeyCode.Escape);
	}

	public static bool IsFullscreen()
	{
		return Screen.fullScreen;
	}

	public static void ToggleFullscreen()
	{
		Screen.fullScreen = !Screen.fullScreen;
	}

	public static bool IsWebPlayer()
	{
		return Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer;
	}
}
