// Stand-in for UnityEngine.Debug (Unity engine): log lines on standard output, prefixed by their level.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		// What was logged as an error, kept as Unity's console keeps it; PlayerLoop.Reset clears it.
		public static readonly List<string> errors = new List<string>();

		public static void Log(object message)
		{
			Debug.Write("Log", message, null);
		}

		public static void Log(object message, Object context)
		{
			Debug.Write("Log", message, context);
		}

		public static void LogWarning(object message)
		{
			Debug.Write("Warning", message, null);
		}

		public static void LogError(object message)
		{
			Debug.Write("Error", message, null);
		}

		public static void LogError(object message, Object context)
		{
			Debug.Write("Error", message, context);
		}

		public static void LogException(Exception exception)
		{
			Debug.Write("Exception", exception, null);
		}

		private static void Write(string level, object message, Object context)
		{
			string text = message == null ? "Null" : message.ToString();
			if (level == "Error")
			{
				Debug.errors.Add(text);
			}
			Console.WriteLine(level + ": " + text + ((object)context != null ? " [" + context.name + "]" : ""));
		}
	}
}
