// Stand-in for UnityEngine.ScreenOrientation (Unity engine): Unity's orientation values.
namespace UnityEngine
{
	public enum ScreenOrientation
	{
		Portrait = 1,
		Landscape = 3
	}
}
