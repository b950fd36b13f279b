// Stand-in for UnityEngine.SpriteRenderer (Unity engine): a renderer showing a sprite (nothing is drawn).
namespace UnityEngine
{
	public sealed class SpriteRenderer : Renderer
	{
	}
}
