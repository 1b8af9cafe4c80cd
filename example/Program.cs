// The start: a console host that does the engine's part. It registers the scene builders, loads the
// scene named on the command line (menu when none is), runs frames, and plays the commands typed on
// standard input, one a line: click NAME, swipe left|right|up|down, key NAME, wait SECONDS (a long wait
// shows the screen every 5 seconds on the way). After each it prints the scene's name, every active
// TextMesh with a text as "name: text" (marked when no camera sees it), the buttons on screen and,
// in a race, the car's lane, heading and speed.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.Register();
		string scene = args.Length > 0 ? args[0] : "menu";
		if (!Engine.HasScene(scene)) { Console.WriteLine("No scene " + scene + "; scenes: menu, Upgradecar, Loading, Loopscene1, " + Scenes.Tutorial); return 1; }
		Engine.LoadScene(scene);
		// A second of game time first, as when the scene is reached from another: the garage counts a
		// tap within 0.75 s of time 0 as the second of a double tap.
		Engine.Run(1);
		Show();
		string line;
		while ((line = Console.ReadLine()) != null && !Application.quitRequested)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			string error = Play(line);
			if (error != null) Console.WriteLine(error);
			Show();
		}
		return 0;
	}

	/// <summary>Plays one command; returns what went wrong, or null.</summary>
	public static string Play(string line)
	{
		var parts = line.Split(new[] { ' ' }, 2);
		string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
		switch (parts[0])
		{
			case "click": return Click(arg);
			case "swipe": return Swipe(arg);
			case "key":
				if (!Enum.TryParse(arg, true, out KeyCode key)) return "No key " + arg;
				Input.PressKey(key);
				Engine.Frame();
				return null;
			case "wait":
				if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds)) return "Not seconds: " + arg;
				// A long wait shows the screen every 5 seconds on the way.
				for (; seconds > 5 && !Application.quitRequested; seconds -= 5) { Engine.Run(5); Show(); }
				Engine.Run(seconds);
				return null;
			default: return "Commands: click NAME, swipe left|right|up|down, key NAME, wait SECONDS";
		}
	}

	/// <summary>Presses and releases the mouse over the object, through the first camera that sees it.</summary>
	public static string Click(string name)
	{
		var target = GameObject.Find(name);
		if (!target) return "No active object " + name;
		var collider = target.GetComponent<Collider>();
		foreach (var cam in Camera.allCameras.OrderByDescending(c => c.depth))
		{
			Vector3 point = cam.WorldToScreenPoint(target.transform.position);
			if (point.z <= 0 || point.x < 0 || point.y < 0 || point.x > Camera.Width || point.y > Camera.Height) continue;
			if ((cam.cullingMask & (1 << target.layer)) == 0) continue;
			if (collider && !(Physics.Raycast(cam.ScreenPointToRay(point), out RaycastHit hit, cam.farClipPlane, cam.cullingMask & ~4) && hit.collider == collider)) continue;
			Input.Press(point);
			Engine.Frame();
			Input.Release();
			Engine.Run(0.3f);
			return null;
		}
		return name + " is not on screen";
	}

	public static string Swipe(string way)
	{
		var move = way == "left" ? new Vector3(-200, 0, 0) : way == "right" ? new Vector3(200, 0, 0) : way == "up" ? new Vector3(0, 200, 0) : way == "down" ? new Vector3(0, -200, 0) : Vector3.zero;
		if (move == Vector3.zero) return "Swipe left, right, up or down";
		// Pressed left of the middle, where no button of the race screen is.
		var start = new Vector3(Camera.Width * 0.3f, Camera.Height * 0.6f, 0);
		Input.Press(start);
		Engine.Frame();
		for (int i = 1; i <= 3; i++) { Input.mousePosition = start + move * (i / 3f); Engine.Frame(); }
		Input.Release();
		Engine.Run(0.1f);
		return null;
	}

	public static void Show()
	{
		Console.WriteLine("[" + Application.loadedLevelName + "]");
		foreach (var text in UnityEngine.Object.FindObjectsOfType<TextMesh>().Where(t => t.text.Length > 0))
			Console.WriteLine("  " + text.name + ": " + text.text + (OnScreen(text.gameObject) ? "" : "   (off screen)"));
		Build.Buttons.RemoveAll(b => !b);
		var buttons = Build.Buttons.Where(b => b.activeInHierarchy && OnScreen(b)).Select(b => b.name).ToArray();
		if (buttons.Length > 0) Console.WriteLine("  buttons: " + string.Join(", ", buttons));
		var player = Playercontrols.Mee;
		if (player) Console.WriteLine("  car: lane " + (player._AIcar.Playerindex + 1) + ", heading " + player.Direction + ", " + Math.Round(player.Vehicle.speed) + " km/h");
	}

	/// <summary>Seen by a camera that shows its layer, and not scaled to nothing.</summary>
	static bool OnScreen(GameObject g) => g.transform.lossyScale.sqrMagnitude > 1e-6f && Camera.allCameras.Where(c => (c.cullingMask & (1 << g.layer)) != 0)
		.Select(c => c.WorldToScreenPoint(g.transform.position)).Any(p => p.z > 0 && p.x >= 0 && p.y >= 0 && p.x <= Camera.Width && p.y <= Camera.Height);
}
