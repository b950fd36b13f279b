// Stand-in for UnityEngine.Texture (Unity engine): an image's size (nothing is drawn).
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}
}
