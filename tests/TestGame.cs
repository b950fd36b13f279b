using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a clean slate: every object gone, the engine's and the game's statics back
/// to their first values, a fresh game server registered. Start also builds the menu scene the way
/// the host does.
/// </summary>
public static class TestGame
{
	private static Dictionary<FieldInfo, object> statics;

	public static GameServer Reset()
	{
		PlayerLoop.Reset();
		WWW.ClearServers();
		if (TestGame.statics == null)
		{
			TestGame.statics = new Dictionary<FieldInfo, object>();
			foreach (Assembly assembly in new[] { typeof(The).Assembly, typeof(UIButton).Assembly })
			{
				foreach (Type type in assembly.GetTypes())
				{
					if (type.ContainsGenericParameters || type.Namespace == "UnityEngine")
					{
						continue;
					}
					foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					{
						if (!field.IsLiteral && !field.IsInitOnly)
						{
							TestGame.statics[field] = TestGame.Copy(field.GetValue(null));
						}
					}
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> pair in TestGame.statics)
		{
			pair.Key.SetValue(null, TestGame.Copy(pair.Value));
		}
		GameServer server = new GameServer();
		server.Register();
		return server;
	}

	// Collections are copied, so that what a test adds to one does not reach the next test.
	private static object Copy(object value)
	{
		if (value is IDictionary dictionary)
		{
			IDictionary copy = (IDictionary)Activator.CreateInstance(value.GetType());
			foreach (DictionaryEntry entry in dictionary)
			{
				copy.Add(entry.Key, entry.Value);
			}
			return copy;
		}
		if (value is IEnumerable && value.GetType().IsGenericType)
		{
			return Activator.CreateInstance(value.GetType(), value);
		}
		return value;
	}

	public static ConfigPanel Start()
	{
		TestGame.Reset();
		ConfigPanel panel = MenuScene.Build();
		PlayerLoop.Frame();
		return panel;
	}

	public static void Click(string name)
	{
		GameObject.Find(name).SendMessage("OnClick");
		PlayerLoop.Frame();
	}

	// Only the errors named, those of the test's own error path, may have been logged.
	public static void NoErrors(params string[] expected)
	{
		Assert.Empty(PlayerLoop.exceptions);
		Assert.Equal(expected, Debug.errors);
	}
}
