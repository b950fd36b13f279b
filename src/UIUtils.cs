using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Interface helpers. An instance of this component on a hidden object named after a timeout
/// runs that timeout.
/// </summary>
public class UIUtils : MonoBehaviour
{
	private static Dictionary<UILabel, string> localizedLabels;

	/// <summary>
	/// Shows the key's text on the label and shows it again in each new language.
	/// </summary>
	public static void Localize(UILabel label, string key)
	{
		if (UIUtils.localizedLabels == null)
		{
			UIUtils.localizedLabels = new Dictionary<UILabel, string>();
			LanguageUtils.onLanguageChange += UIUtils.Relocalize;
		}
		UIUtils.localizedLabels[label] = key;
		label.text = Localization.Get(key);
	}

	private static void Relocalize()
	{
		foreach (UILabel label in new List<UILabel>(UIUtils.localizedLabels.Keys))
		{
			if (label == null)
			{
				UIUtils.localizedLabels.Remove(label);
			}
			else
			{
				label.text = Localization.Get(UIUtils.localizedLabels[label]);
			}
		}
	}

	/// <summary>
	/// Runs the action once after the given milliseconds of game time. Destroying the object
	/// named after the timeout cancels it.
	/// </summary>
	public static void SetTimeout(Action action, int milliseconds, string name)
	{
		UIUtils runner = new GameObject(name).AddComponent<UIUtils>();
		runner.StartCoroutine(runner.RunLater(action, milliseconds));
	}

	private IEnumerator RunLater(Action action, int milliseconds)
	{
		yield return new WaitForSeconds(milliseconds / 1000f);
		UnityEngine.Object.Destroy(base.gameObject);
		action();
	}

	/// <summary>
	/// Draws attention to an object: a copy of it (its ghost) grows to the given scale while
	/// fading out over the duration, then goes away and onFinished runs. The ghost sits beside
	/// the object, or under parent when given.
	/// </summary>
	public static void AnimateGhost(GameObject go, float scale, float duration, Transform parent, Action onFinished)
	{
		GameObject ghost = NGUITools.AddChild((parent != null) ? parent.gameObject : go.transform.parent.gameObject, go);
		ghost.transform.localPosition = go.transform.localPosition;
		ghost.transform.localScale = go.transform.localScale;
		TweenScale.Begin(ghost, duration, go.transform.localScale * scale);
		TweenAlpha tween = TweenAlpha.Begin(ghost, duration, 0f);
		EventDelegate.Add(tween.onFinished, delegate
		{
			NGUITools.Destroy(ghost);
			if (onFinished != null)
			{
				onFinished();
			}
		}, true);
	}

	/// <summary>
	/// The main camera's view in world units.
	/// </summary>
	public static float GetCameraWidth()
	{
		return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0f, 0f)).x - Camera.main.ScreenToWorldPoint(Vector3.zero).x;
	}

	public static float GetCameraHeight()
	{
		return Camera.main.ScreenToWorldPoint(new Vector3(0f, Screen.height, 0f)).y - Camera.main.ScreenToWorldPoint(Vector3.zero).y;
	}
}
