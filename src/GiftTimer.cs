using System;
using UnityEngine;

/// <summary>
/// Counts down the time until gifts can be sent again on the label beside it, and calls
/// onTimerFinish once when it runs out.
/// </summary>
public class GiftTimer : MonoBehaviour
{
	public Action onTimerFinish;

	private void Update()
	{
		TimeSpan timeLeft = Auth.GetGiftsTimeLeft();
		UILabel label = base.GetComponent<UILabel>();
		if (label != null)
		{
			label.text = string.Format("{0:00}:{1:00}:{2:00}", (int)timeLeft.TotalHours, timeLeft.Minutes, timeLeft.Seconds);
		}
		if (timeLeft <= TimeSpan.Zero && this.onTimerFinish != null)
		{
			Action action = this.onTimerFinish;
			this.onTimerFinish = null;
			action();
		}
	}
}
