// Stand-in for UnityEngine.AndroidJavaException (Unity engine): a Java exception thrown by a plugin call.
using System;

namespace UnityEngine
{
	public sealed class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message)
		{
		}
	}
}
