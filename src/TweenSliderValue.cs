using System;
using UnityEngine;

/// <summary>
/// Tweens the value of the progress bar (slider) on the object.
/// </summary>
public class TweenSliderValue : UITweener
{
	public float from;

	public float to;

	// Without a progress bar on the object the tweened value is only kept here.
	private float mValue;

	public float value
	{
		get
		{
			UIProgressBar bar = base.GetComponent<UIProgressBar>();
			return (bar != null) ? bar.value : this.mValue;
		}
		set
		{
			this.mValue = value;
			UIProgressBar bar = base.GetComponent<UIProgressBar>();
			if (bar != null)
			{
				bar.value = value;
			}
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		this.value = Mathf.Lerp(this.from, this.to, factor);
	}

	/// <summary>
	/// onFinished runs once at the end; a curve, when given, replaces the linear one.
	/// </summary>
	public static TweenSliderValue Begin(GameObject go, float duration, float value, Action onFinished, AnimationCurve animationCurve)
	{
		TweenSliderValue tween = UITweener.Begin<TweenSliderValue>(go, duration);
		tween.from = tween.value;
		tween.to = value;
		if (onFinished != null)
		{
			EventDelegate.Set(tween.onFinished, new EventDelegate.Callback(onFinished.Invoke), true);
		}
		if (animationCurve != null)
		{
			tween.animationCurve = animationCurve;
		}
		return tween;
	}
}
