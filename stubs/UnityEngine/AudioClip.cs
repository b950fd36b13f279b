// Stand-in for UnityEngine.AudioClip (Unity engine): a named sound (nothing is played).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
	}
}
