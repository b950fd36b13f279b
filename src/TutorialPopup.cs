using System;
using UnityEngine;

/// <summary>
/// The help: one page of text per tutorial kind, paged round in both directions.
/// </summary>
public class TutorialPopup : IngamePopup
{
	public UILabel tutorialText;

	private int page;

	public static bool PopupExists()
	{
		return PrefabLibrary.PopupExists(typeof(TutorialPopup));
	}

	public static void ShowPopup(Action onClose = null)
	{
		TutorialPopup popup = PrefabLibrary.GetPreloadedPopup(typeof(TutorialPopup)) as TutorialPopup;
		popup.onClose = onClose;
		popup.ShowPage(0);
		popup.StartAnimation();
	}

	public void NextPage()
	{
		this.ShowPage(this.page + 1);
	}

	public void PreviousPage()
	{
		this.ShowPage(this.page - 1);
	}

	/// <summary>
	/// The page's key is "Tutorial" and the kind's name, e.g. TutorialMoves.
	/// </summary>
	private void ShowPage(int newPage)
	{
		int count = Enum.GetValues(typeof(TutorialKind)).Length;
		this.page = (newPage + count) % count;
		UIUtils.Localize(this.tutorialText, "Tutorial" + (TutorialKind)this.page);
	}
}
