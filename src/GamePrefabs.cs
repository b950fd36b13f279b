using UnityEngine;

/// <summary>
/// Holds the prefabs that game code instantiates. Without one set, the tutorial screen prefab is
/// built in its plainest form: an inactive TutorialScreen with a PanelBorder child.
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
			GameObject prefab = new GameObject("TutorialScreen");
			prefab.SetActive(false);
			prefab.transform.parent = base.transform;
			new GameObject("PanelBorder").AddComponent<PanelBorder>().transform.parent = prefab.transform;
			this.tutorialScreen = prefab.AddComponent<TutorialScreen>();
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
