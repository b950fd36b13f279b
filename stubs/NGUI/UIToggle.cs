// Stand-in for NGUI's UIToggle: a checkbox whose value flips on click and raises onChange with UIToggle.current set.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	private bool mValue;

	public bool value
	{
		get
		{
			return this.mValue;
		}
		set
		{
			if (this.mValue != value)
			{
				this.mValue = value;
				UIToggle previous = UIToggle.current;
				UIToggle.current = this;
				EventDelegate.Execute(this.onChange);
				UIToggle.current = previous;
			}
		}
	}

	private void OnClick()
	{
		if (base.enabled)
		{
			this.value = !this.value;
		}
	}
}
