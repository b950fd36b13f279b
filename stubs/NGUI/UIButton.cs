// Stand-in for NGUI's UIButton: on the object's OnClick message runs its onClick delegates with UIButton.current set.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	protected virtual void OnClick()
	{
		// A disabled button takes no clicks.
		if (base.enabled)
		{
			UIButton previous = UIButton.current;
			UIButton.current = this;
			EventDelegate.Execute(this.onClick);
			UIButton.current = previous;
		}
	}
}
