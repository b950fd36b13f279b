using UnityEngine;

/// <summary>
/// Sprite and button helpers, also callable as extension methods on GameObject and Transform.
/// </summary>
public static class SdUtils
{
	/// <summary>
	/// Sets the sprite of the first UISprite on the object or, failing that, among its children.
	/// </summary>
	public static void SetSpriteName(this GameObject gameObject, string name)
	{
		UISprite[] sprites = gameObject.GetComponentsInChildren<UISprite>(true);
		if (sprites.Length > 0)
		{
			sprites[0].spriteName = name;
		}
	}

	public static void SetSpriteName(this Transform transform, string name)
	{
		SdUtils.SetSpriteName(transform.gameObject, name);
	}

	/// <summary>
	/// Enables or disables the object's button and its collider, so it takes clicks or not.
	/// </summary>
	public static void SetEnabled(this Transform transform, bool enabled)
	{
		UIButton button = transform.GetComponent<UIButton>();
		if (button != null)
		{
			button.enabled = enabled;
		}
		Collider collider = transform.GetComponent<Collider>();
		if (collider != null)
		{
			collider.enabled = enabled;
		}
	}
}
