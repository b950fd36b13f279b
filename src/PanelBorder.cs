using UnityEngine;

/// <summary>
/// The border of a panel: its sprite is drawn the way GuiSettings sets for panel borders.
/// </summary>
[ExecuteInEditMode]
public class PanelBorder : MonoBehaviour
{
	private void Awake()
	{
		UISprite sprite = base.GetComponent<UISprite>();
		if (sprite != null && GuiSettings.GetInstance() != null)
		{
			sprite.type = GuiSettings.GetInstance().PanelBorderType;
			sprite.centerType = GuiSettings.GetInstance().PanelBorderCenter;
		}
	}
}
