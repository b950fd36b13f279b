// Stand-in for NGUI's TweenAlpha: fades the alpha of the widget or panel (UIRect) on the object from `from` to `to`.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;

	public float to = 1f;

	// Without a UIRect on the object the tweened alpha is only kept here.
	private float mAlpha = 1f;

	public float value
	{
		get
		{
			UIRect rect = base.GetComponent<UIRect>();
			return (rect != null) ? rect.alpha : this.mAlpha;
		}
		set
		{
			this.mAlpha = value;
			UIRect rect = base.GetComponent<UIRect>();
			if (rect != null)
			{
				rect.alpha = value;
			}
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		this.value = Mathf.Lerp(this.from, this.to, factor);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		return comp;
	}
}
