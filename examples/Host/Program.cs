using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Plays Unity's part for a person at a terminal: builds the menu scene, registers the stand-in
/// servers, runs frames and reads commands (click NAME, back, wait SECONDS, quit). In place of
/// drawing, it prints after each command the objects that appeared on screen or left it.
/// </summary>
public static class Program
{
	private static HashSet<GameObject> shown = new HashSet<GameObject>();

	public static void Main()
	{
		new GameServer().Register();
		new BannerServer().Register();
		MenuScene.Build();
		PlayerLoop.Frame();
		Program.Report();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}
			switch (words[0])
			{
				case "quit":
					return;
				case "click":
					GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
					if (target == null)
					{
						Console.WriteLine("No active object named " + (words.Length > 1 ? words[1] : "?"));
						break;
					}
					target.SendMessage("OnClick");
					PlayerLoop.Frame();
					break;
				case "back":
					Input.PressKey(KeyCode.Escape);
					PlayerLoop.Frame();
					break;
				case "wait":
					PlayerLoop.Run(words.Length > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 1f);
					break;
				default:
					Console.WriteLine("Commands: click NAME, back, wait SECONDS, quit");
					break;
			}
			Program.Report();
		}
	}

	private static void Report()
	{
		HashSet<GameObject> now = new HashSet<GameObject>((GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject)));
		foreach (GameObject go in now)
		{
			Transform parent = go.transform.parent;
			if (!Program.shown.Contains(go) && (parent == null || Program.shown.Contains(parent.gameObject)))
			{
				Console.WriteLine("Shown: " + go.name);
			}
		}
		foreach (GameObject go in Program.shown)
		{
			Transform parent = go.transform.parent;
			if (!now.Contains(go) && (parent == null || now.Contains(parent.gameObject)))
			{
				Console.WriteLine("Hidden: " + go.name);
			}
		}
		Program.shown = now;
	}
}
