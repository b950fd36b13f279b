// Stand-in for UnityEngine.RuntimePlatform (Unity engine): the platforms the game compares (Unity's values).
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		WindowsPlayer = 2,
		OSXWebPlayer = 3,
		WindowsWebPlayer = 5,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		FlashPlayer = 15
	}
}
