// Stand-in for NGUI's UITexture: a widget showing a texture through a material and shader; draws nothing.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;

	public Material material;

	public Shader shader;
}
