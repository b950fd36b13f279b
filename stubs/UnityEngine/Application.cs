// Stand-in for UnityEngine.Application (Unity engine): play state, platform, scene loading by number, and
// the requests (URLs, quit, screenshots) that it logs and records for tests.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static bool isPlaying = true;
		public static bool isEditor;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int loadedLevel;

		// The scene names in build order (index = scene number). While it is empty, a name that is a
		// number loads that scene number and any scene number loads.
		public static readonly List<string> sceneNames = new List<string>();

		public static readonly List<string> openedUrls = new List<string>();
		public static bool quitRequested;

		public static bool CanStreamedLevelBeLoaded(int levelIndex)
		{
			return levelIndex >= 0 && (Application.sceneNames.Count == 0 || levelIndex < Application.sceneNames.Count);
		}

		public static bool CanStreamedLevelBeLoaded(string levelName)
		{
			return Application.CanStreamedLevelBeLoaded(Application.SceneNumber(levelName));
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			if (!Application.CanStreamedLevelBeLoaded(index))
			{
				Debug.LogError("Scene " + index + " couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			Debug.Log("Loading scene " + index);
			return new AsyncOperation(() => Application.loadedLevel = index);
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			return Application.LoadLevelAsync(Application.SceneNumber(levelName));
		}

		private static int SceneNumber(string levelName)
		{
			int number;
			if (levelName == null)
			{
				return -1;
			}
			if (Application.sceneNames.Count > 0)
			{
				return Application.sceneNames.IndexOf(levelName);
			}
			return int.TryParse(levelName, out number) ? number : -1;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
			Application.openedUrls.Add(url);
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Application.quitRequested = true;
		}

		// The renderer is not rebuilt: the screenshot is a blank PNG of the screen's size.
		public static void CaptureScreenshot(string filename)
		{
			File.WriteAllBytes(filename, Png.Blank(Screen.width, Screen.height));
			Debug.Log("Application.CaptureScreenshot: " + filename);
		}

		internal static void Reset()
		{
			Application.isPlaying = true;
			Application.isEditor = false;
			Application.platform = RuntimePlatform.Android;
			Application.loadedLevel = 0;
			Application.sceneNames.Clear();
			Application.openedUrls.Clear();
			Application.quitRequested = false;
			AsyncOperation.running.Clear();
			Screen.Reset();
		}
	}
}
