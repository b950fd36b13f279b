// Stand-in for UnityEngine.KeyCode (Unity engine): the keys the game reads (values as in Unity).
namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27
	}
}
