using UnityEngine;

/// <summary>
/// Holds the prefabs that game code instantiates. Where none is set, each is built in its plainest
/// form: the tutorial screen is the game's TutorialScreenNGUI with a PanelBorder child that holds
/// the step's label, at the top or the bottom of the screen; the map's friend avatar is a
/// FriendButtonUnity with its loading sign, photo, online marker and life button.
/// </summary>
public class GamePrefabs : MonoBehaviour
{
	public static GamePrefabs instance;

	public TutorialScreen tutorialScreen;

	public FriendButtonUnity friendButton;

	private void Awake()
	{
		GamePrefabs.instance = this;
		// The prefabs built here are active, so their copies are, but they lie under an inactive
		// holder and so take no part in the scene.
		GameObject holder = PrefabLibrary.AddChild(base.gameObject, "Prefabs");
		holder.SetActive(false);
		if (this.tutorialScreen == null)
		{
			GameObject prefab = PrefabLibrary.AddChild(holder, "TutorialScreen");
			GameObject border = PrefabLibrary.AddChild(prefab, "PanelBorder");
			border.AddComponent<PanelBorder>();
			TutorialScreenNGUI screen = prefab.AddComponent<TutorialScreenNGUI>();
			screen.text = PrefabLibrary.AddChild(border, "Text").AddComponent<UILabel>();
			screen.topPosition = new Vector2(0f, 300f);
			screen.bottomPosition = new Vector2(0f, -300f);
			this.tutorialScreen = screen;
		}
		if (this.friendButton == null)
		{
			// The collider takes the taps that open the friend's profile.
			GameObject prefab = PrefabLibrary.AddChild(holder, "FriendButton");
			prefab.AddComponent<BoxCollider>();
			this.friendButton = prefab.AddComponent<FriendButtonUnity>();
			this.friendButton.Loading = PrefabLibrary.AddChild(prefab, "Loading").AddComponent<SpriteRenderer>();
			this.friendButton.PhotoTexture = PrefabLibrary.AddChild(prefab, "Photo").AddComponent<MeshRenderer>();
			this.friendButton.onlineObject = PrefabLibrary.AddChild(prefab, "Online");
			this.friendButton.lifeButton = PrefabLibrary.AddChild(prefab, "LifeButton");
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
