using UnityEngine;

/// <summary>
/// The main menu's interface; shows the loading progress on its progress bar.
/// </summary>
public class MainMenuUi : MonoBehaviour
{
	private static MainMenuUi instance;

	public UIProgressBar progressBar;

	private void Awake()
	{
		MainMenuUi.instance = this;
	}

	private void OnDestroy()
	{
		if (MainMenuUi.instance == this)
		{
			MainMenuUi.instance = null;
		}
	}

	public static void SetProgress(float progress)
	{
		if (MainMenuUi.instance != null && MainMenuUi.instance.progressBar != null)
		{
			MainMenuUi.instance.progressBar.value = progress;
		}
	}
}
