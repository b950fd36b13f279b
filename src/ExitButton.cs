/*
 * Exit button bound to QuitGame, which acts by scene: from the world map it loads the menu, in a
 * running game scene it shows the quit-mission popup, and elsewhere it quits the application.
 * Other code, such as ConfigPanel's back-button handling, calls QuitGame directly.
 */
using UnityEngine;

public class ExitButton : MonoBehaviour
{
	public UIButton exitButton;

	internal void DefaultFill()
	{
		if (this.exitButton == null)
		{
			this.exitButton = base.GetComponent<UIButton>();
		}
	}

	private void Awake()
	{
		this.DefaultFill();
		if (this.exitButton == null)
		{
			Debug.LogError("No exitButton found!");
			return;
		}
		EventDelegate.Set(this.exitButton.onClick, ExitButton.QuitGame);
	}

	/// <summary>
	/// Always shown outside Flash and web player builds; on those it is hidden only on the world
	/// map scene.
	/// </summary>
	private void SyncVisibility()
	{
		if (this.exitButton != null)
		{
			if (Application.platform != RuntimePlatform.FlashPlayer && !Utils.IsWebPlayer())
			{
				NGUITools.SetActiveSelf(this.exitButton.gameObject, true);
			}
			else if (!ScenesLogic.IsWorldMapScene())
			{
				NGUITools.SetActiveSelf(this.exitButton.gameObject, true);
			}
			else
			{
				NGUITools.SetActiveSelf(this.exitButton.gameObject, false);
			}
		}
	}

	private void Start()
	{
		this.Sync();
	}

	public static void QuitGame()
	{
		if (WorldMapLogic.GetInstance() != null)
		{
			Debug.Log("Quitting game: LoadMenu!");
			ScenesLogic.LoadMenu();
		}
		else if (ScenesLogic.IsGameScene() && The.gameLogic != null)
		{
			Debug.Log("Quitting game: QuitMissionPopup!");
			QuitMissionPopup.ShowPopup(The.level);
			ConfigPanel.instance.ToggleSecondLevel();
		}
		else
		{
			// Lives notification is requested before Application.Quit ends the process.
			Debug.Log("Quitting game: NotifyWhenLivesFull and Quit!");
			Integration.NotifyWhenLivesFull(false);
			Application.Quit();
		}
	}

	public void Sync()
	{
		this.SyncVisibility();
	}
}
