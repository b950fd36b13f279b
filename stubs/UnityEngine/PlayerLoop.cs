// Stand-in for Unity's player loop (Unity engine): the one entry that runs frames, for tests and the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		// The time one frame advances (real time; game time is this times Time.timeScale).
		public static float step = 1f / 30f;

		// Exceptions thrown by scripts (messages, coroutines): logged and kept here, as Unity logs them.
		public static readonly List<Exception> exceptions = new List<Exception>();

		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

		// One frame: Start (once, before the first Update), Update, coroutines, LateUpdate.
		public static void Frame()
		{
			Time.Advance(PlayerLoop.step);
			Input.BeginFrame();
			AsyncOperation.Tick();
			foreach (MonoBehaviour behaviour in PlayerLoop.Live())
			{
				if (!behaviour.started && PlayerLoop.IsLive(behaviour))
				{
					behaviour.started = true;
					Messages.Send(behaviour, "Start", null, false);
				}
			}
			PlayerLoop.Send("Update");
			foreach (Coroutine coroutine in PlayerLoop.coroutines.ToArray())
			{
				if (coroutine.owner.destroyed)
				{
					coroutine.done = true;
				}
				else if (coroutine.Ready)
				{
					coroutine.Step();
				}
			}
			PlayerLoop.coroutines.RemoveAll(c => c.done);
			PlayerLoop.Send("LateUpdate");
			Input.EndFrame();
		}

		// Runs frames until this much real (unscaled) time has passed.
		public static void Run(float seconds)
		{
			double end = Time.realTime + seconds - 1E-06;
			while (Time.realTime < end)
			{
				PlayerLoop.Frame();
			}
		}

		// For tests: every object goes (without messages); time, input, prefs, application, social, Java-call and
		// sound records start over. The WWW servers stay (WWW.ClearServers).
		public static void Reset()
		{
			foreach (GameObject go in GameObject.all)
			{
				go.destroyed = true;
				foreach (Component component in go.components)
				{
					component.destroyed = true;
				}
			}
			GameObject.all.Clear();
			PlayerLoop.coroutines.Clear();
			PlayerLoop.exceptions.Clear();
			Debug.errors.Clear();
			Time.Reset();
			Input.Reset();
			PlayerPrefs.DeleteAll();
			Application.Reset();
			Social.Reset();
			AndroidJavaObject.Reset();
			AudioSource.played.Clear();
			Random.generator = new System.Random(0);
		}

		internal static void Report(Exception e)
		{
			PlayerLoop.exceptions.Add(e);
			Debug.LogException(e);
		}

		private static void Send(string message)
		{
			foreach (MonoBehaviour behaviour in PlayerLoop.Live())
			{
				if (behaviour.started && PlayerLoop.IsLive(behaviour))
				{
					Messages.Send(behaviour, message, null, false);
				}
			}
		}

		private static bool IsLive(MonoBehaviour behaviour)
		{
			return !behaviour.destroyed && behaviour.enabled && behaviour.awoken && behaviour.gameObject.activeInHierarchy && behaviour.Runs;
		}

		private static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in GameObject.all)
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component component in go.components)
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour != null && PlayerLoop.IsLive(behaviour))
					{
						live.Add(behaviour);
					}
				}
			}
			return live;
		}
	}
}
