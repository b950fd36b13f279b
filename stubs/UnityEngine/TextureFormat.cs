// Stand-in for UnityEngine.TextureFormat (Unity engine): pixel formats (Unity's values).
namespace UnityEngine
{
	public enum TextureFormat
	{
		ARGB32 = 5
	}
}
