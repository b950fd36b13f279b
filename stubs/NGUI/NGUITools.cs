// Stand-in for NGUI's NGUITools: activating, adding and destroying children, and a clipboard kept as a string.
using UnityEngine;

public static class NGUITools
{
	public static string clipboard;

	public static void SetActiveSelf(GameObject go, bool state)
	{
		if (go.activeSelf != state)
		{
			go.SetActive(state);
		}
	}

	public static void SetActiveChildren(GameObject go, bool state)
	{
		for (int i = 0; i < go.transform.childCount; i++)
		{
			NGUITools.SetActiveSelf(go.transform.GetChild(i).gameObject, state);
		}
	}

	public static GameObject AddChild(GameObject parent)
	{
		GameObject go = new GameObject();
		NGUITools.Attach(parent, go);
		return go;
	}

	// A copy of the prefab, placed at the parent's origin on the parent's layer.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab) as GameObject;
		NGUITools.Attach(parent, go);
		return go;
	}

	private static void Attach(GameObject parent, GameObject go)
	{
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
	}

	// A game object leaves its parent at once, so it is no longer found among the children.
	public static void Destroy(Object obj)
	{
		if (obj != null)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				go.transform.parent = null;
			}
			Object.Destroy(obj);
		}
	}
}
