// Stand-in for UnityEngine.BoxCollider (Unity engine): a box-shaped collider.
namespace UnityEngine
{
	public sealed class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}
}
