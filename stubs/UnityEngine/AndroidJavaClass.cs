// Stand-in for UnityEngine.AndroidJavaClass (Unity engine): a Java class, for static calls and fields.
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
