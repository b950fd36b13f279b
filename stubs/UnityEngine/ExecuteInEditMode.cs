// Stand-in for UnityEngine.ExecuteInEditMode (Unity engine): the script also gets its messages in edit mode.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}
