// Stand-in for Unity's script-message dispatch (Unity engine): calls a named method, whatever its access.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		private static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

		// Calls the method on the target; an exception is logged and recorded, as Unity does.
		// A method returning IEnumerator starts as a coroutine. False when there is no such method.
		internal static bool Send(MonoBehaviour target, string methodName, object value, bool hasValue)
		{
			MethodInfo method = Messages.Find(target.GetType(), methodName, hasValue);
			if (method == null && hasValue)
			{
				method = Messages.Find(target.GetType(), methodName, false);
			}
			if (method == null)
			{
				return false;
			}
			try
			{
				object result = method.Invoke(target, method.GetParameters().Length == 1 ? new object[] { value } : null);
				if (result is IEnumerator)
				{
					target.StartCoroutine((IEnumerator)result);
				}
			}
			catch (TargetInvocationException e)
			{
				PlayerLoop.Report(e.InnerException);
			}
			catch (ArgumentException e)
			{
				PlayerLoop.Report(e);
			}
			return true;
		}

		private static MethodInfo Find(Type type, string methodName, bool oneArgument)
		{
			string key = type.AssemblyQualifiedName + ":" + methodName + ":" + oneArgument;
			MethodInfo found;
			if (Messages.cache.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name == methodName && !method.IsGenericMethod && method.GetParameters().Length == (oneArgument ? 1 : 0))
					{
						found = method;
						break;
					}
				}
			}
			Messages.cache[key] = found;
			return found;
		}
	}
}
