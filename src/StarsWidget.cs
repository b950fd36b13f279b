using UnityEngine;

/// <summary>
/// Shows a level's stars as one sprite, named after the count: stars-0 to stars-4.
/// </summary>
public class StarsWidget : MonoBehaviour
{
	public static void SetStarCount(LevelConfig level, UISprite sprite)
	{
		sprite.spriteName = "stars-" + ProgressLogic.GetStars(level);
	}
}
