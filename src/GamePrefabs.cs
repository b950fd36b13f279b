using UnityEngine;

/// <summary>
/// Holds the prefabs that game code instantiates. Without one set, the tutorial screen prefab is
/// built in its plainest form: a TutorialScreen with a PanelBorder child.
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
