// Stand-in for UnityEngine.AndroidJNIHelper (Unity engine): the JNI debug switch.
namespace UnityEngine
{
	public static class AndroidJNIHelper
	{
		public static bool debug;
	}
}
