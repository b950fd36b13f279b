using System;
using UnityEngine;

/// <summary>
/// The loading screen's entry: loads a scene by index (or by name when one is given), reporting
/// the progress to setProgress, on the coroutines of the given behaviour.
/// </summary>
public class PreloadScreen : MonoBehaviour
{
	public static void Load(int sceneIndex, string sceneName, Action<float> setProgress, MonoBehaviour behaviour)
	{
		Debug.Log("Loading scene " + ((sceneName != null) ? sceneName : sceneIndex.ToString()));
		ScenesLogic.LoadScene(setProgress, behaviour, sceneName, sceneIndex);
	}
}
