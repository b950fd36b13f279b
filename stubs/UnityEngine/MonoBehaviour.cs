// Stand-in for UnityEngine.MonoBehaviour (Unity engine): script messages (Awake, OnEnable, Start, ...) and coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool enableSent;
		internal bool started;

		// In edit mode (Application.isPlaying false) only [ExecuteInEditMode] scripts get messages.
		internal bool Runs
		{
			get { return Application.isPlaying || this.GetType().IsDefined(typeof(ExecuteInEditMode), true); }
		}

		// The object became active (or the script enabled): Awake once, then OnEnable when enabled.
		internal void Wake()
		{
			if (!this.Runs || this.destroyed)
			{
				return;
			}
			if (!this.awoken)
			{
				this.awoken = true;
				Messages.Send(this, "Awake", null, false);
			}
			if (this.enabled && !this.enableSent && !this.destroyed && this.gameObject.activeInHierarchy)
			{
				this.enableSent = true;
				Messages.Send(this, "OnEnable", null, false);
			}
		}

		// OnDisable when OnEnable was sent; a deactivated object also loses its coroutines.
		internal void Sleep(bool deactivated)
		{
			if (deactivated)
			{
				this.StopAllCoroutines();
			}
			if (this.enableSent)
			{
				this.enableSent = false;
				Messages.Send(this, "OnDisable", null, false);
			}
		}

		internal void Dispose()
		{
			this.StopAllCoroutines();
			if (this.awoken && !this.destroyed)
			{
				this.destroyed = true;
				Messages.Send(this, "OnDestroy", null, false);
			}
			this.destroyed = true;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!this.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + this.name + "' is inactive!", this);
				return null;
			}
			Coroutine coroutine = new Coroutine(this, routine);
			PlayerLoop.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine coroutine in PlayerLoop.coroutines)
			{
				if (object.ReferenceEquals(coroutine.owner, this))
				{
					coroutine.done = true;
				}
			}
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
