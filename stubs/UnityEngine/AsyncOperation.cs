// Stand-in for UnityEngine.AsyncOperation (Unity engine): a scene load whose progress climbs over frames.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal static readonly List<AsyncOperation> running = new List<AsyncOperation>();

		private readonly Action onActivate;

		public float progress { get; private set; }
		public bool isDone { get; private set; }
		public bool allowSceneActivation = true;

		internal AsyncOperation(Action onActivate)
		{
			this.onActivate = onActivate;
			AsyncOperation.running.Add(this);
		}

		internal override bool Finished
		{
			get { return this.isDone; }
		}

		// Each frame: progress climbs to 0.9 over three frames, then waits for allowSceneActivation.
		internal static void Tick()
		{
			foreach (AsyncOperation operation in AsyncOperation.running.ToArray())
			{
				if (operation.progress < 0.9f)
				{
					operation.progress = Math.Min(0.9f, operation.progress + 0.3f);
				}
				else if (operation.allowSceneActivation)
				{
					operation.onActivate();
					operation.progress = 1f;
					operation.isDone = true;
					AsyncOperation.running.Remove(operation);
				}
			}
		}
	}
}
