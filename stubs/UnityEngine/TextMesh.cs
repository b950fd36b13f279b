// Stand-in for UnityEngine.TextMesh (Unity engine): 3D text that keeps its string (nothing is drawn).
namespace UnityEngine
{
	public sealed class TextMesh : Component
	{
		public string text;
	}
}
