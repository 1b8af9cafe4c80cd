using Prime31;
using UnityEngine;
using Xunit;
using static Game;

public class MenuTests
{
	[Fact]
	public void PlayGoesToTheGarageThroughLoading()
	{
		Load("menu");
		Click("MenuPlay");
		Assert.Equal("Upgradecar", Application.loadedLevelName);
		Assert.Equal("Dodger", Text("CarName"));
		NoErrors();
	}

	[Fact]
	public void SettingsPageOpensAndCloses()
	{
		Load("menu");
		Assert.False(Shown("Settingpage"));
		Click("SettingsBtn");
		Assert.True(Shown("Settingpage"));
		Click("HomeBtn_setting");
		Assert.False(Shown("Settingpage"));
	}

	[Fact]
	public void BackKeyShowsQuitPageWhoseButtonsHideItOrQuit()
	{
		Load("menu");
		Program.Play("key Escape");
		Assert.True(Shown("Quitpage"));
		Click("Exit_No");
		Assert.False(Shown("Quitpage"));
		Program.Play("key Escape");
		Application.quitRequested = false;
		Click("Exit_Yes");
		Assert.True(Application.quitRequested);
		Application.quitRequested = false;
	}

	[Fact]
	public void SignOutHidesTheServiceButtonsAndSignInStaysToSignInAgain()
	{
		Load("menu");
		if (PlayGameServices.isSignedIn()) PlayGameServices.signOut();
		Click("g_signin");
		Assert.True(PlayGameServices.isSignedIn());
		Assert.True(Find("ButtonSounds").GetComponent<AudioSource>().clip.name == "Gplus");
		Click("g_signin");
		Assert.False(PlayGameServices.isSignedIn());
		Assert.False(Shown("LB"));
		Click("g_signin");
		Assert.True(PlayGameServices.isSignedIn());
	}

	[Fact]
	public void LeaderboardAndAchievementsShowThroughTheGamesServices()
	{
		Load("menu");
		string log = Logged(() => { Click("LB"); Click("Ach"); });
		Assert.Contains("showLeaderboard " + GSConfig.LeaderBoardID, log);
		Assert.Contains("showAchievements", log);
	}

	[Fact]
	public void ShareSignsInToFacebookAndPostsTheFeed()
	{
		Load("menu");
		string log = Logged(() => Click("FShare"));
		Assert.True(FB.IsLoggedIn);
		Assert.Contains("FBSHAREDone", log);
		Assert.Equal("Click", Find("ButtonSounds").GetComponent<AudioSource>().clip.name);
	}
}
