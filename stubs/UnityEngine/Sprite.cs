// Stand-in for UnityEngine.Sprite (Unity engine): a named image (nothing is drawn).
namespace UnityEngine
{
	public sealed class Sprite : Object
	{
	}
}
