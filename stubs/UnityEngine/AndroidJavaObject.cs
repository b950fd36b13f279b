// Stand-in for UnityEngine.AndroidJavaObject (Unity engine): stands for the Java plugins and the phone. Each call
// is logged and recorded as "Class.method(args)"; the phone answers currentActivity, getPackageManager and
// getLaunchIntentForPackage (non-null only for an installed package); other calls answer nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		// Test records and settings.
		public static readonly List<string> calls = new List<string>();
		public static readonly List<string> installedPackages = new List<string>();
		// "Class.method" or "method": such a call throws an AndroidJavaException.
		public static readonly HashSet<string> failingMethods = new HashSet<string>();

		private readonly string className;

		internal AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return this.Answer<T>(methodName, args);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			this.Answer<object>(methodName, args);
		}

		public T GetStatic<T>(string fieldName)
		{
			return this.Answer<T>(fieldName, null);
		}

		public void Dispose()
		{
		}

		private T Answer<T>(string member, object[] args)
		{
			this.Record(member, args);
			object answer = null;
			if (member == "currentActivity")
			{
				answer = new AndroidJavaObject("android.app.Activity");
			}
			else if (member == "getPackageManager")
			{
				answer = new AndroidJavaObject("android.content.pm.PackageManager");
			}
			else if (member == "getLaunchIntentForPackage" && AndroidJavaObject.installedPackages.Contains((string)args[0]))
			{
				answer = new AndroidJavaObject("android.content.Intent");
			}
			return answer is T ? (T)answer : default(T);
		}

		private void Record(string member, object[] args)
		{
			string call = this.className + "." + member + (args == null ? "" : "(" + string.Join(", ", args) + ")");
			Debug.Log("AndroidJavaObject: " + call);
			AndroidJavaObject.calls.Add(call);
			if (AndroidJavaObject.failingMethods.Contains(this.className + "." + member) || AndroidJavaObject.failingMethods.Contains(member))
			{
				throw new AndroidJavaException("java.lang.RuntimeException: " + call + " failed");
			}
		}

		internal static void Reset()
		{
			AndroidJavaObject.calls.Clear();
			AndroidJavaObject.installedPackages.Clear();
			AndroidJavaObject.failingMethods.Clear();
			AndroidJNIHelper.debug = false;
		}
	}
}
