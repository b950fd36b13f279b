// Stand-in for NGUI's UIAtlas: a component holding the list of its sprites, found by name.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			return null;
		}
		foreach (UISpriteData sprite in this.spriteList)
		{
			if (sprite.name == name)
			{
				return sprite;
			}
		}
		return null;
	}
}
