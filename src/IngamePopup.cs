using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The base of every popup. A popup's object is reused: StartAnimation shows it and moves it in,
/// Close moves it out, hides it and then calls onClose. A popup counts as shown from StartAnimation
/// until it is hidden.
/// </summary>
public class IngamePopup : MonoBehaviour
{
	private static List<IngamePopup> shownPopups = new List<IngamePopup>();

	public Action onClose;

	public UIButton CloseButton;

	private bool started;

	private bool popupShown;

	public static bool PopupsShown()
	{
		// Unity's == reports a destroyed popup as null, so a popup destroyed while shown stops
		// counting.
		IngamePopup.shownPopups.RemoveAll((IngamePopup popup) => popup == null);
		return IngamePopup.shownPopups.Count > 0;
	}

	public static int GetVisiblePopupCount()
	{
		IngamePopup.PopupsShown();
		return IngamePopup.shownPopups.FindAll((IngamePopup popup) => popup.gameObject.activeInHierarchy).Count;
	}

	protected virtual void ManualAwake()
	{
	}

	protected virtual void ManualStart()
	{
	}

	protected virtual void AfterStartAnimation()
	{
	}

	private void Awake()
	{
		if (this.CloseButton != null)
		{
			EventDelegate.Set(this.CloseButton.onClick, this.Close);
		}
		this.ManualAwake();
	}

	private void Update()
	{
		// The back key closes only the popup shown last.
		if (this.popupShown && IngamePopup.shownPopups[IngamePopup.shownPopups.Count - 1] == this && Utils.BackButtonWasPressed())
		{
			this.Close();
		}
	}

	public void StartAnimation()
	{
		// Activating runs Awake (and so ManualAwake) on the first show; ManualStart follows once.
		NGUITools.SetActiveSelf(base.gameObject, true);
		if (!this.started)
		{
			this.started = true;
			this.ManualStart();
		}
		this.popupShown = true;
		IngamePopup.shownPopups.Remove(this);
		IngamePopup.shownPopups.Add(this);
		if (GuiSettings.AlphaAnimationsPopups())
		{
			TweenAlpha.Begin(base.gameObject, GuiSettings.ShowHideTime, 1f).from = 0f;
		}
		float x = base.transform.localPosition.x;
		GuiSettings.SetStartPosition(base.transform, null, new Vector3(x, 0f, 0f));
		GuiSettings.StartPopupMovement(base.gameObject, new Vector3(x, 0f, 0f), this.AfterStartAnimation, null, 0);
	}

	public void Close()
	{
		this.Hide(true);
	}

	/// <summary>
	/// Closes without calling onClose, so the caller may open another popup instead.
	/// </summary>
	public void Cancel()
	{
		this.Hide(false);
	}

	private void Hide(bool callOnClose)
	{
		// A second Close while the popup is already going away does nothing.
		if (!this.popupShown)
		{
			return;
		}
		this.popupShown = false;
		if (GuiSettings.AlphaAnimationsPopups())
		{
			TweenAlpha.Begin(base.gameObject, GuiSettings.ShowHideTime, 0f).from = 1f;
		}
		// The same end point as TutorialScreen.Close: each axis capped at the UI root size.
		Vector3 endPosition = new Vector3(Mathf.Min(base.transform.localPosition.x + GuiSettings.ShowHidePositionCloseX(), GuiBase.GetUIRootWidth()), Mathf.Min(base.transform.localPosition.y + GuiSettings.ShowHidePositionCloseY(), GuiBase.GetUIRootHeight()), base.transform.localPosition.z);
		TweenPosition tweenPosition = TweenPosition.Begin(base.gameObject, GuiSettings.ShowHideTime, endPosition);
		tweenPosition.from = base.transform.localPosition;
		GuiSettings.SetEaseMethod(tweenPosition, GuiSettings.CloseMethod);
		EventDelegate.Set(tweenPosition.onFinished, delegate
		{
			this.Hidden(callOnClose);
		}, true);
		GuiSettings.PlayClosePopupSound();
	}

	private void Hidden(bool callOnClose)
	{
		// onClose is taken before it runs, so it may show this popup again with a new one.
		Action action = this.onClose;
		this.onClose = null;
		NGUITools.SetActiveSelf(base.gameObject, false);
		IngamePopup.shownPopups.Remove(this);
		if (callOnClose && action != null)
		{
			action();
		}
		GuiBase.RunPopupQueue();
	}
}
