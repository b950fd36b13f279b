/*
 * Opens the preloaded game-completed popup if one exists; otherwise shows a ConfirmPopup whose
 * text is the localized completion header and description, separated by a blank line.
 */
using UnityEngine;

public class CompletedGamePopup : IngamePopup
{

	public static bool PopupExists()
	{
		return PrefabLibrary.PopupExists(typeof(CompletedGamePopup));
	}

	public static void ShowPopup()
	{
		if (CompletedGamePopup.PopupExists())
		{
			CompletedGamePopup completedGamePopup = PrefabLibrary.GetPreloadedPopup(typeof(CompletedGamePopup)) as CompletedGamePopup;
			completedGamePopup.StartAnimation();
		}
		else
		{	
			ConfirmPopup.ShowPopup(Localization.Get("GameCompletedHeader") + "\n\n" + Localization.Get("GameCompletedDescr"));
		}
	}
}
