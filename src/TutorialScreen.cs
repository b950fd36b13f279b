/*
 * Keeps one tutorial popup at a time in the static popup field. ShowPopup closes any current
 * popup, instantiates the prefab under the popup parent, lets the subclass fill it for the kind,
 * places its border by pivot and arms the entry animation, which Update starts a few frames later.
 * Close tweens it out, then runs onClose and destroys it.
 */
using System;
using UnityEngine;

public class TutorialScreen : MonoBehaviour
{
	public static TutorialScreen popup;

	public Action onClose;

	public Vector2 topPosition;

	public Vector2 bottomPosition;

	public Vector2 leftPosition;

	public Vector2 rightPosition;

	private bool popupShown = true;

	private bool popupInHidingProcess;

	private bool tickPassed;

	private bool tickEnabled;

	private int tickCount;

	protected virtual void CloseAll()
	{
	}

	public static bool ShowPopup(TutorialKind tutorialKind, Vector3 offset, Action onClose = null)
	{
		UIWidget.Pivot pivot = NGUIMath.GetPivot(Camera.main.WorldToScreenPoint(offset));
		return TutorialScreen.ShowPopup(tutorialKind, pivot, onClose);
	}

	/// <summary>
	/// If the prefab is missing or the kind is not supported, onClose runs at once and false is
	/// returned, so callers that wait on it still continue.
	/// </summary>
	public static bool ShowPopup(TutorialKind tutorialKind, UIWidget.Pivot pivot = UIWidget.Pivot.Center, Action onClose = null)
	{
		if (GamePrefabs.instance == null || GamePrefabs.instance.tutorialScreen == null)
		{
			Debug.LogError("Tutorial popup is missing");
			if (onClose != null)
			{
				onClose();
			}
			return false;
		}
		// Runs before the kind check, so an open popup is closed even when no new one opens.
		TutorialScreen.CloseTutorialPopup();
		if (!GamePrefabs.instance.tutorialScreen.HasTutorialKind(tutorialKind))
		{
			if (onClose != null)
			{
				onClose();
			}
			return false;
		}
		Debug.Log("Show tutorial popup!");
		TutorialScreen.popup = NGUITools.AddChild(GuiBase.GetPopupParent(), GamePrefabs.instance.tutorialScreen.gameObject).GetComponent<TutorialScreen>();
		TutorialScreen.popup.SetTutorialKind(tutorialKind);
		TutorialScreen.popup.SetOffset(pivot);
		TutorialScreen.popup.onClose = onClose;
		TutorialScreen.popup.StartAnimation();
		NGUITools.SetActiveSelf(TutorialScreen.popup.gameObject, true);
		return true;
	}

	public static void CloseTutorialPopup()
	{
		if (TutorialScreen.popup != null)
		{
			Debug.Log("Closing tutorial popup!");
			TutorialScreen.popup.Close();
		}
	}

	/// <summary>
	/// Only the vertical pivot counts: an offset y above 0.5 (top pivots) puts the border at
	/// topPosition, and anything else, including Center at 0.5, at bottomPosition.
	/// </summary>
	private void SetOffset(UIWidget.Pivot pivot)
	{
		Vector2 pivotOffset = NGUIMath.GetPivotOffset(pivot);
		float y = pivotOffset.y;
		Transform panelBorderTransform = base.transform.GetComponentInChildren<PanelBorder>().transform;
		if (y > 0.5f)
		{
			panelBorderTransform.localPosition = topPosition;
		}
		else
		{
			panelBorderTransform.localPosition = bottomPosition;
		}
	}

	public virtual bool HasTutorialKind(TutorialKind tutorialKind)
	{
		return true;
	}

	public virtual void SetTutorialKind(TutorialKind tutorialKind)
	{
		this.CloseAll();
		Debug.LogError("Not implemented");
	}

	public void Close()
	{
		// Unity's equality reports a destroyed object as null, so a call on a destroyed popup only
		// logs.
		if (this == null)
		{
			Debug.LogWarning("Popup already terminated! Cannot slowHide");
			return;
		}
		// popupShown starts true, so the first Close animates; a call during a running hide
		// restarts it, and any other call destroys the object at once.
		if (this.popupShown || this.popupInHidingProcess)
		{
			this.popupShown = false;
			this.popupInHidingProcess = true;
			if (GuiSettings.AlphaAnimationsPopups())
			{
				TweenAlpha tweenAlpha = TweenAlpha.Begin(base.gameObject, GuiSettings.ShowHideTime, 0f);
				tweenAlpha.from = 1f;
			}
			// Moves by the close offsets, clamped so neither coordinate passes the UI root's width
			// or height.
			Vector3 endPosition = new Vector3(Mathf.Min(base.transform.localPosition.x + GuiSettings.ShowHidePositionCloseX(), GuiBase.GetUIRootWidth()), Mathf.Min(base.transform.localPosition.y + GuiSettings.ShowHidePositionCloseY(), GuiBase.GetUIRootHeight()), base.transform.localPosition.z);
			TweenPosition tweenPosition = TweenPosition.Begin(base.gameObject, GuiSettings.ShowHideTime, endPosition);
			tweenPosition.from = base.transform.localPosition;
			GuiSettings.SetEaseMethod(tweenPosition, UITweener.Method.BubblingOut);
			// onClose runs before the object is deactivated and destroyed.
			EventDelegate.Set(tweenPosition.onFinished, delegate
			{
				if (this.onClose != null)
				{
					this.onClose();
				}
				NGUITools.SetActiveSelf(UITweener.current.gameObject, false);
				this.popupInHidingProcess = false;
				NGUITools.Destroy(UITweener.current.gameObject);
			}, true);
			GuiSettings.PlayClosePopupSound();
		}
		else
		{
			NGUITools.Destroy(base.gameObject);
		}
	}

	/// <summary>
	/// Counts frames after StartAnimation: tickCount reaches 1 and 2 with no effect, and on 3 the
	/// movement starts and tickPassed stops further counting.
	/// </summary>
	private void Update()
	{
		if (!this.tickEnabled || this.tickPassed)
		{
			return;
		}
		this.tickCount++;
		if (this.tickCount <= 2)
		{
			return;
		}
		this.tickPassed = true;
		this.RealStartAnimation();
	}

	/// <summary>
	/// Places the popup at its start position, keeping x and using y 0, and arms the frame counter
	/// that later calls RealStartAnimation.
	/// </summary>
	internal void StartAnimation()
	{
		this.tickEnabled = true;
		this.tickPassed = false;
		float x = base.transform.localPosition.x;
		GuiSettings.SetStartPosition(base.transform, null, new Vector3(x, 0f, 0f));
	}

	internal void RealStartAnimation()
	{
		float x = base.transform.localPosition.x;
		GuiSettings.StartPopupMovement(base.gameObject, new Vector3(x, 0f, 0f), null, null, 0);
	}
}
