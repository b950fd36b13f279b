using System;
using UnityEngine;

/// <summary>
/// Counts down the time until gifts can be sent again on its label, and calls
/// onTimerFinish once when it runs out.
/// </summary>
public class GiftTimer : MonoBehaviour
{
	public Action onTimerFinish;

	private UILabel label;

	private void Awake()
	{
		// A view without its own label gets one.
		this.label = base.GetComponent<UILabel>();
		if (this.label == null)
		{
			this.label = base.gameObject.AddComponent<UILabel>();
		}
	}

	private void Update()
	{
		TimeSpan timeLeft = Auth.GetGiftsTimeLeft();
		this.label.text = string.Format("{0:00}:{1:00}:{2:00}", (int)timeLeft.TotalHours, timeLeft.Minutes, timeLeft.Seconds);
		if (timeLeft <= TimeSpan.Zero && this.onTimerFinish != null)
		{
			Action action = this.onTimerFinish;
			this.onTimerFinish = null;
			action();
		}
	}
}
