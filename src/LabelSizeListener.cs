using UnityEngine;

/// <summary>
/// Fits a button's background sprite around its label.
/// </summary>
public class LabelSizeListener : MonoBehaviour
{
	/// <summary>
	/// The sprite takes the label's size plus the padding on each side: a 100 x 30 label with
	/// padding 40 and 16 gives a 180 x 62 sprite.
	/// </summary>
	public static void SetButtonSize(UISprite sprite, UILabel label, int paddingX, int paddingY)
	{
		sprite.width = label.width + 2 * paddingX;
		sprite.height = label.height + 2 * paddingY;
	}
}
