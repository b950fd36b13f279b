// Stand-in for UnityEngine.Input (Unity engine): keys pressed by a test or host, each down for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		private static HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return Input.down.Contains(key);
		}

		// The key reads as down during the next frame only.
		public static void PressKey(KeyCode key)
		{
			Input.pressed.Add(key);
		}

		internal static void BeginFrame()
		{
			Input.down = Input.pressed;
			Input.pressed = new HashSet<KeyCode>();
		}

		internal static void EndFrame()
		{
			Input.down.Clear();
		}

		internal static void Reset()
		{
			Input.pressed.Clear();
			Input.down.Clear();
		}
	}
}
