// Stand-in for UnityEngine.Screen (Unity engine): the screen's size, orientation and full-screen state (settable).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static ScreenOrientation orientation = ScreenOrientation.Landscape;
		public static bool fullScreen = true;

		internal static void Reset()
		{
			Screen.width = 1280;
			Screen.height = 720;
			Screen.orientation = ScreenOrientation.Landscape;
			Screen.fullScreen = true;
		}
	}
}
