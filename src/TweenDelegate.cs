using System;
using UnityEngine;

/// <summary>
/// A tween that tweens nothing itself: it hands the factor to a callback each frame, with finished
/// true on the last call.
/// </summary>
public class TweenDelegate : UITweener
{
	public Action<float, bool> onUpdate;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (this.onUpdate != null)
		{
			this.onUpdate(factor, isFinished);
		}
	}

	public static TweenDelegate Begin(GameObject go, float duration, Action<float, bool> onUpdate)
	{
		TweenDelegate tweenDelegate = UITweener.Begin<TweenDelegate>(go, duration);
		tweenDelegate.onUpdate = onUpdate;
		return tweenDelegate;
	}
}
