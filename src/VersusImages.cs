using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The monsters' versus pictures, one list per size, each sprite named after its MonsterKind. It
/// registers itself while it exists.
/// </summary>
public class VersusImages : MonoBehaviour
{
	private static VersusImages instance;

	public List<Sprite> small = new List<Sprite>();

	public List<Sprite> big = new List<Sprite>();

	private void Awake()
	{
		VersusImages.instance = this;
	}

	private void OnDestroy()
	{
		if (VersusImages.instance == this)
		{
			VersusImages.instance = null;
		}
	}

	/// <summary>
	/// Shows the monster's picture of that size. A monster without one (None included) gets the
	/// list's first picture; monsterKind is set to the monster shown, or None when there is none.
	/// </summary>
	public static void SetTexture(UI2DSprite sprite, ref MonsterKind monsterKind, VersusImageKind kind = VersusImageKind.Big)
	{
		List<Sprite> images = new List<Sprite>();
		if (VersusImages.instance != null)
		{
			images = kind == VersusImageKind.Small ? VersusImages.instance.small : VersusImages.instance.big;
		}
		Sprite image = images.Count > 0 ? images[0] : null;
		foreach (Sprite candidate in images)
		{
			if (candidate.name == monsterKind.ToString())
			{
				image = candidate;
			}
		}
		sprite.sprite2D = image;
		monsterKind = image == null ? MonsterKind.None : (MonsterKind)Enum.Parse(typeof(MonsterKind), image.name);
	}
}
