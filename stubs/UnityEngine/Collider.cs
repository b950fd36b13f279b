// Stand-in for UnityEngine.Collider (Unity engine): whether the object takes touches.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}
}
