// Stand-in for UnityEngine.Coroutine (Unity engine): a running IEnumerator, stepped by PlayerLoop.Frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal bool done;
		private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		private object waitingOn;
		private double resumeAt;
		private int lastFrame = -1;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.stack.Push(routine);
		}

		internal override bool Finished
		{
			get { return this.done; }
		}

		// Ready in a later frame than its last step, once what it waits on is over.
		internal bool Ready
		{
			get
			{
				if (this.done || this.lastFrame >= Time.frameCount)
				{
					return false;
				}
				if (this.waitingOn is WaitForSeconds)
				{
					return Time.gameTime >= this.resumeAt - 1E-06;
				}
				YieldInstruction instruction = this.waitingOn as YieldInstruction;
				return instruction == null || instruction.Finished;
			}
		}

		// Runs the routine up to its next yield; a yielded IEnumerator runs nested in its place.
		internal void Step()
		{
			this.lastFrame = Time.frameCount;
			while (this.stack.Count > 0 && !this.done)
			{
				IEnumerator routine = this.stack.Peek();
				bool more;
				try
				{
					more = routine.MoveNext();
				}
				catch (Exception e)
				{
					this.done = true;
					PlayerLoop.Report(e);
					return;
				}
				if (!more)
				{
					this.stack.Pop();
					continue;
				}
				this.waitingOn = routine.Current;
				if (this.waitingOn is IEnumerator)
				{
					this.stack.Push((IEnumerator)this.waitingOn);
					continue;
				}
				if (this.waitingOn is WaitForSeconds)
				{
					this.resumeAt = Time.gameTime + ((WaitForSeconds)this.waitingOn).seconds;
				}
				return;
			}
			this.done = true;
		}
	}
}
