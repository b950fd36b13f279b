using UnityEngine;

/// <summary>
/// Holds the prefabs that game code instantiates. Without one set, the tutorial screen prefab is
/// built in its plainest form: the game's TutorialScreenNGUI with a PanelBorder child that holds
/// the step's label, at the top or the bottom of the screen.
/// </summary>
public class GamePrefabs : MonoBehaviour
{
	public static GamePrefabs instance;

	public TutorialScreen tutorialScreen;

	private void Awake()
	{
		GamePrefabs.instance = this;
		if (this.tutorialScreen == null)
		{
			// The prefab itself is active, so its copies are, but it lies under an inactive holder
			// and so takes no part in the scene.
			GameObject holder = new GameObject("Prefabs");
			holder.SetActive(false);
			holder.transform.parent = base.transform;
			GameObject prefab = new GameObject("TutorialScreen");
			prefab.transform.parent = holder.transform;
			GameObject border = new GameObject("PanelBorder");
			border.AddComponent<PanelBorder>().transform.parent = prefab.transform;
			TutorialScreenNGUI screen = prefab.AddComponent<TutorialScreenNGUI>();
			screen.text = new GameObject("Text").AddComponent<UILabel>();
			screen.text.transform.parent = border.transform;
			screen.topPosition = new Vector2(0f, 300f);
			screen.bottomPosition = new Vector2(0f, -300f);
			this.tutorialScreen = screen;
		}
	}

	private void OnDestroy()
	{
		if (GamePrefabs.instance == this)
		{
			GamePrefabs.instance = null;
		}
	}
}
