// Stand-in for UnityEngine.MeshRenderer (Unity engine): a renderer of a mesh.
namespace UnityEngine
{
	public sealed class MeshRenderer : Renderer
	{
	}
}
