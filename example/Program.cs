// The start: loads the Loading scene, then reads the player's commands from standard input, one a
// line, and runs the frames they ask for (see README).
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		int lang = Array.IndexOf(args, "--lang");
		Start(lang >= 0 && lang + 1 < args.Length ? Enum.Parse<SystemLanguage>(args[lang + 1], true) : SystemLanguage.English);
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			Command(line.Trim());
		// As the player does when the program quits.
		PlayerPrefs.Save();
	}

	public static void Start(SystemLanguage language)
	{
		Application.systemLanguage = language;
		Scenes.Register();
		Engine.Load("Loading");
		Engine.Frame();
	}

	public static void Command(string line)
	{
		var words = line.Split(' ', 2);
		var arg = words.Length > 1 ? words[1].Trim() : "";
		if (words[0] == "tap")
		{
			var go = GameObject.Find(arg);
			if (go == null)
			{
				Console.WriteLine("no active object named " + arg);
				return;
			}
			if (Scenes.Buttons.TryGetValue(arg, out var run))
				Guard(run);
			else
				Engine.Tap(Camera.main.WorldToScreenPoint(go.transform.position));
			Engine.Frame();
		}
		else if (words[0] == "push" && (arg == "left" || arg == "right"))
		{
			Input.mousePosition = new Vector3(arg == "left" ? Screen.width / 4 : Screen.width * 3 / 4, Screen.height / 2);
			Guard(() => MxGameMgr.GetInstance().AddForceToLastBox());
		}
		else if (words[0] == "wait" && float.TryParse(arg, System.Globalization.CultureInfo.InvariantCulture, out var seconds))
			Engine.Run(seconds);
		else if (words[0] == "look")
			Look();
		else if (line != "")
			Console.WriteLine("unknown command: " + line);
	}

	// As the engine does with an error thrown by a script method that an input calls: log it and go on.
	static void Guard(Action game)
	{
		try
		{
			game();
		}
		catch (Exception e)
		{
			Debug.Log(e);
		}
	}

	// What the screen shows, in place of a renderer.
	static void Look()
	{
		var camera = Camera.main;
		Console.WriteLine("scene " + Application.loadedLevelName + ", time scale " + Time.timeScale
			+ (camera == null ? "" : $", camera y {camera.transform.position.y:0.00} size {camera.orthographicSize:0.00}"));
		foreach (var go in Engine.Objects.Where(g => g.activeSelf))
		{
			var label = go.GetComponent<UILabel>();
			var sprite = go.GetComponent<UISprite>();
			Console.WriteLine("  " + go.name + (label != null ? " \"" + label.text + "\"" : sprite != null ? " [" + sprite.spriteName + "]" : "")
				+ (sprite != null && sprite.color.a != 1 ? $" alpha {sprite.color.a:0.00}" : "")
				+ (go.transform.localScale.x != 1 ? $" scale {go.transform.localScale.x:0.00}" : "")
				+ (go.GetComponent<SpriteRenderer>() != null ? $" at {go.transform.position.x:0.00}, {go.transform.position.y:0.00}" : ""));
		}
	}
}
