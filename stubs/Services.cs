// Stand-ins for the outside services the game calls: Google Play games services
// (Prime31.PlayGameServices, PlusButtonsAPIExample, GSConfig), Facebook (FB, FBResult) and the
// ads and settings wrappers (gameConfigs, GameConfigs2015). Each prints its calls; sign-in,
// scores and achievements are recorded so a caller can see them.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class PlayGameServices
	{
		static bool signedIn;
		public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
		public static readonly List<string> Achievements = new List<string>();

		public static bool isSignedIn() => signedIn;
		public static void authenticate() { signedIn = true; Debug.Log("[PlayGameServices] signed in"); }
		public static void signOut() { signedIn = false; Debug.Log("[PlayGameServices] signed out"); }
		public static void showAchievements() => Debug.Log("[PlayGameServices] showAchievements: " + string.Join(", ", Achievements));
		public static void showLeaderboard(string id) => Debug.Log("[PlayGameServices] showLeaderboard " + id + ": " + (Scores.TryGetValue(id, out var s) ? s : 0));
		public static void submitScore(string id, long score, string tag)
		{
			// Keeps only the higher of the stored and submitted score for each id and ignores the
			// tag, while the real service sends the score to Google Play.
			Scores[id] = Scores.TryGetValue(id, out var best) && best > score ? best : score;
			Debug.Log("[PlayGameServices] submitScore " + id + " " + score);
		}
		public static void unlockAchievement(string id, bool showsCompletion)
		{
			if (!Achievements.Contains(id)) Achievements.Add(id);
			Debug.Log("[PlayGameServices] unlockAchievement " + id);
		}
	}
}

/// <summary>Holds the sign-in buttons of the menu and hides them.</summary>
public class PlusButtonsAPIExample : MonoBehaviour
{
	public static PlusButtonsAPIExample mee;
	public GameObject[] Buttons = new GameObject[0];
	void Awake() { mee = this; }
	public void HideButtons()
	{
		Debug.Log("[PlusButtons] HideButtons");
		foreach (var b in Buttons) b.SetActive(false);
	}
}

public static class GSConfig
{
	public static string LeaderBoardID = "leaderboard_distance";
	public static void ShowLeaderBoard() { if (!Prime31.PlayGameServices.isSignedIn()) Prime31.PlayGameServices.authenticate(); Prime31.PlayGameServices.showLeaderboard(LeaderBoardID); }
	public static void ShowAchievements() { if (!Prime31.PlayGameServices.isSignedIn()) Prime31.PlayGameServices.authenticate(); Prime31.PlayGameServices.showAchievements(); }
	public static void CheckAchievments(int number) => Prime31.PlayGameServices.unlockAchievement("achievement_" + number, true);
}

public class FBResult
{
	public string Error, Text = string.Empty;
}

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);
public delegate void FacebookDelegate(FBResult result);

public static class FB
{
	public static bool IsLoggedIn { get; private set; }
	public static string UserId => IsLoggedIn ? "stand-in-user" : string.Empty;
	/// <summary>
	/// Calls onInit at once and never uses onHideUnity, while the Facebook SDK first sets itself up
	/// and calls back later.
	/// </summary>
	public static void Init(InitDelegate onInit, HideUnityDelegate onHideUnity) { Debug.Log("[FB] Init"); onInit(); }
	/// <summary>
	/// Login here always succeeds at once, with no dialog, and the result has no error and empty
	/// text.
	/// </summary>
	public static void Login(string scope, FacebookDelegate callback) { IsLoggedIn = true; Debug.Log("[FB] Login " + scope); callback(new FBResult()); }
	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "",
		string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "", FacebookDelegate callback = null)
	{
		Debug.Log("[FB] Feed " + linkName + ": " + linkDescription);
		callback?.Invoke(new FBResult());
	}
}

/// <summary>The ads and settings wrapper: prints each ad it is asked for.</summary>
public class gameConfigs : MonoBehaviour
{
	public static gameConfigs mee;
	public static string NoAdsDone = "NoAdsDone", shareDynamicLink = "https://example.invalid/share";
	public static int MENU_page = 1, INGAME_page = 2, LEVELCOMPLETE_page = 3, LEVELFAIL_page = 4, currentLevelNumberU5 = 1001;
	public static float LcAdDelay = 1, LfAdDelay = 1;
	public string shareText = "Playing the endless chase.", rateText = "Rate the game?", unlockAllBikeText = "Unlock all cars?";
	void Awake() { mee = this; }
	public void runActions(int page, int level, int kind) => Debug.Log($"[Ads] runActions page {page} level {level}");
	public void loadAdmobForMenu() => Debug.Log("[Ads] loadAdmobForMenu");
	public void showCustomPopup(string text, string yes, string no) => Debug.Log($"[Ads] popup {text} [{yes}] [{no}]");
}

public static class GameConfigs2015
{
	public static bool ShowAchievementsOnSignIn, ShowLeaderBoardsOnSignIn;
	public static void myClicksfun(string name) => Debug.Log("[GameConfigs2015] " + name);
}
