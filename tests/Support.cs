// Helpers for the tests: each loads a scene through the host's builders on a fresh PlayerPrefs file
// and plays it with the host's own click and swipe, as the start does.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	static Game()
	{
		Scenes.Register();
		Debug.Output = TextWriter.Null;
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "speedchase-tests-" + System.Environment.ProcessId + ".txt");
	}

	/// <summary>Clears the saved game and the statics a race leaves, then loads the scene.</summary>
	public static void Load(string scene, int coins = -1)
	{
		PlayerPrefs.DeleteAll();
		if (coins >= 0) PlayerPrefs.SetInt("totalcoins", coins);
		Time.timeScale = 1;
		Playercontrols.Carselected = 1;
		Playercontrols.Boostercount = 0;
		Playercontrols.Mangettime = Playercontrols.Shieldtime = Playercontrols.Inivisibletime = Playercontrols.Doubletime = 5;
		RepairCar.RepairCount = 0;
		GoogleIAB.AnswerPaidForTests(false);
		Reload(scene);
	}

	/// <summary>Loads the scene again, keeping what was saved.</summary>
	public static void Reload(string scene)
	{
		Engine.LoadScene(scene);
		Engine.Errors.Clear();
		Engine.Run(0.1f);
	}

	public static void Click(string name) => Assert.Null(Program.Click(name));
	public static void Swipe(string way) => Assert.Null(Program.Swipe(way));
	public static void Wait(float seconds) => Engine.Run(seconds);
	public static GameObject Find(string name) => GameObject.Find(name);
	public static string Text(string name) => Find(name).GetComponent<TextMesh>().text;
	public static bool Shown(string name) => Find(name);
	public static int Coins => StoreManager.SHOWCOINS();

	/// <summary>Runs until the condition holds, at most the given seconds; true when it held.</summary>
	public static bool Until(System.Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds; t += Engine.FrameTime)
		{
			if (done()) return true;
			Engine.Frame();
		}
		return done();
	}

	public static Playercontrols Player => Playercontrols.Mee;

	/// <summary>An active object of that name whose collider is on, so the car can still take it.</summary>
	public static GameObject Fresh(string name) => Object.FindObjectsOfType<BoxCollider>().First(c => c.name == name && c.enabled).gameObject;

	/// <summary>The race past its intro: the car is driving, swipes are read, and it is past the
	/// lane triggers at the start of the second piece, before its first turn.</summary>
	public static void Race(string scene = "Loopscene1")
	{
		Load(scene);
		Assert.True(Until(() => Player.Isswipe && OnPiece(1), 25));
		Wait(0.8f);
	}

	/// <summary>The car has passed the lane triggers of that piece of the loop (from 0).</summary>
	public static bool OnPiece(int index)
	{
		var road = Player._Collsionref.Pathobj;
		return road && road.transform.root.gameObject == Loopmanager.Mee.Pathcreated[index];
	}

	/// <summary>Moves the object onto the player's body, so the next fixed step finds the contact.</summary>
	public static void Touch(GameObject thing)
	{
		thing.transform.position = Player._Collsionref.transform.position;
		Wait(0.06f);
	}

	/// <summary>What the game and the stand-ins print while the action plays.</summary>
	public static string Logged(System.Action play)
	{
		var log = new StringWriter();
		Debug.Output = log;
		try { play(); }
		finally { Debug.Output = TextWriter.Null; }
		return log.ToString();
	}

	public static void NoErrors() => Assert.Empty(Engine.Errors);
}
