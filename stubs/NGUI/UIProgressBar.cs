// Stand-in for NGUI's UIProgressBar: a 0..1 value that raises onChange with UIProgressBar.current set when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	private float mValue = 1f;

	public float value
	{
		get
		{
			return this.mValue;
		}
		set
		{
			float v = Mathf.Clamp01(value);
			if (this.mValue != v)
			{
				this.mValue = v;
				UIProgressBar previous = UIProgressBar.current;
				UIProgressBar.current = this;
				EventDelegate.Execute(this.onChange);
				UIProgressBar.current = previous;
			}
		}
	}
}
