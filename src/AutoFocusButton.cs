using UnityEngine;

/// <summary>
/// Gives a button the keyboard and controller focus, so the key that clicks goes to it. On a
/// button it takes the focus whenever the button is shown.
/// </summary>
public class AutoFocusButton : MonoBehaviour
{
	private void OnEnable()
	{
		AutoFocusButton.Set(base.gameObject);
	}

	public static void Set(GameObject go)
	{
		UICamera.selectedObject = go;
	}
}
