// Stand-in for NGUI's UIPanel: the container of widgets, with its own alpha; draws nothing.
using UnityEngine;

public class UIPanel : UIRect
{
	private float mAlpha = 1f;

	public override float alpha
	{
		get
		{
			return this.mAlpha;
		}
		set
		{
			this.mAlpha = Mathf.Clamp01(value);
		}
	}
}
