// Stand-in for NGUI's UITweener: the base of tweens. A tween is a component advanced by the frame loop's
// Update: it eases its factor from 0 to 1 over duration (real time: NGUI tweens ignore timeScale),
// applies it each frame and at the end disables itself and runs onFinished once with UITweener.current set.
// BubblingIn/BubblingOut are the game's own overshooting curves.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
		BounceIn,
		BounceOut,
		BubblingIn,
		BubblingOut
	}

	public static UITweener current;

	public Method method;

	public AnimationCurve animationCurve = UITweener.LinearCurve();

	public float duration = 1f;

	public List<EventDelegate> onFinished = new List<EventDelegate>();

	private float mFactor;

	private float mDirection = 1f;

	public float tweenFactor
	{
		get
		{
			return this.mFactor;
		}
		set
		{
			this.mFactor = Mathf.Clamp01(value);
		}
	}

	private static AnimationCurve LinearCurve()
	{
		return new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	}

	private void Update()
	{
		this.mFactor += ((this.duration > 0f) ? (1f / this.duration) : 1000f) * Time.unscaledDeltaTime * this.mDirection;
		if (this.mFactor >= 1f || this.mFactor <= 0f)
		{
			this.mFactor = Mathf.Clamp01(this.mFactor);
			this.Sample(this.mFactor, true);
			base.enabled = false;
			// Delegates added while the old ones run belong to the next run; the lasting old ones are kept.
			List<EventDelegate> finished = this.onFinished;
			this.onFinished = new List<EventDelegate>();
			UITweener previous = UITweener.current;
			UITweener.current = this;
			EventDelegate.Execute(finished);
			UITweener.current = previous;
			foreach (EventDelegate del in finished)
			{
				if (!del.oneShot && !this.onFinished.Contains(del))
				{
					this.onFinished.Add(del);
				}
			}
		}
		else
		{
			this.Sample(this.mFactor, false);
		}
	}

	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		switch (this.method)
		{
		case Method.EaseIn:
			val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
			break;
		case Method.EaseOut:
			val = Mathf.Sin(0.5f * Mathf.PI * val);
			break;
		case Method.EaseInOut:
			val = val - Mathf.Sin(2f * Mathf.PI * val) / (2f * Mathf.PI);
			break;
		case Method.BounceIn:
			val = UITweener.Bounce(val);
			break;
		case Method.BounceOut:
			val = 1f - UITweener.Bounce(1f - val);
			break;
		case Method.BubblingIn:
			val = 1f - UITweener.Overshoot(1f - val);
			break;
		case Method.BubblingOut:
			val = UITweener.Overshoot(val);
			break;
		}
		this.OnUpdate((this.animationCurve != null) ? this.animationCurve.Evaluate(val) : val, isFinished);
	}

	// Falls towards 1 in shrinking bounces.
	private static float Bounce(float val)
	{
		if (val < 1f / 2.75f)
		{
			return 7.5625f * val * val;
		}
		if (val < 2f / 2.75f)
		{
			val -= 1.5f / 2.75f;
			return 7.5625f * val * val + 0.75f;
		}
		if (val < 2.5f / 2.75f)
		{
			val -= 2.25f / 2.75f;
			return 7.5625f * val * val + 0.9375f;
		}
		val -= 2.625f / 2.75f;
		return 7.5625f * val * val + 0.984375f;
	}

	// Backs off below 0 first (to about -0.1) and then speeds up to 1.
	private static float Overshoot(float val)
	{
		const float s = 1.70158f;
		return val * val * ((s + 1f) * val - s);
	}

	public void PlayForward()
	{
		this.mDirection = 1f;
		base.enabled = true;
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	// Gets or adds the tween on the object and restarts it from factor 0.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
		{
			comp = go.AddComponent<T>();
		}
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.duration = duration;
		comp.animationCurve = UITweener.LinearCurve();
		comp.enabled = true;
		return comp;
	}
}
