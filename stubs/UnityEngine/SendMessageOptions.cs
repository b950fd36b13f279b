// Stand-in for UnityEngine.SendMessageOptions (Unity engine): whether a message must find a receiver.
namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}
}
