using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;
using static Game;

public class ScreenTests
{
	static void Crash()
	{
		var wall = Find("Wall");
		Touch(wall);
		wall.transform.position += new Vector3(0, -50, 0);
		Assert.True(Until(() => Find("Repairpage").transform.localScale.x >= 1.5f, 6));
	}

	[Fact]
	public void DriftAtADriftPointSwingsTheCarAndEndsAfter()
	{
		Race();
		Assert.True(Until(() => Shown("Drift"), 20));
		Click("Drift");
		Assert.True(Player.Isdrifting);
		Assert.False(Shown("Drift"));
		Assert.True(Player._AIcar.Drifts[0].GetComponent<AudioSource>().isPlaying);
		Wait(0.3f);
		Assert.NotEqual(0, Player.Vehicle.Bodyobj.transform.localEulerAngles.y, 0);
		Wait(1.5f);
		Assert.False(Player.Isdrifting);
	}

	[Fact]
	public void DriftEndsWhenTheCarLeavesTheDriftPoint()
	{
		Race();
		Assert.True(Until(() => Shown("Drift"), 20));
		// Late in the drift point, so the drift's time outlasts it.
		Wait(1.6f);
		Click("Drift");
		Assert.True(Player.Isdrifting);
		Assert.True(Until(() => !Player._Collsionref.Turnobj, 2));
		Assert.False(Player.Isdrifting);
	}

	[Fact]
	public void MissionShowsThenCompletesWithABonusAndTheNextFollows()
	{
		Load("Loopscene1");
		Assert.True(Until(() => Shown("Missiontext") && Text("Missiontext") == "Mission Check :", 16));
		Assert.Equal("Collect 5 Coins.", Text("Missiontype"));
		Assert.True(Until(() => Shown("Missiontext") && Text("Missiontext") == "Mission Complete", 30));
		Assert.Equal(100, Missiondata.Missionbonus);
		Assert.True(Shown("Star"));
		Assert.Equal(2, PlayerPrefs.GetInt(Missiondata.Missioncompleted));
		Assert.True(Until(() => Missiondata.Obj.Missiontype == "Distance", 17));
	}

	[Fact]
	public void MissionFailsWhenItsTimeRunsOut()
	{
		Load("Loopscene1");
		PlayerPrefs.SetInt(Missiondata.Missioncompleted, 11);
		Missiondata.Obj.Missiontimevalues[10] = 3;
		Assert.True(Until(() => Missiondata.Obj.Missiontype == "Cophits", 16));
		Assert.True(Until(() => Shown("Missiontext") && Text("Missiontext") == "Mission Fail :", 6));
		Assert.Equal(11, PlayerPrefs.GetInt(Missiondata.Missioncompleted));
	}

	[Fact]
	public void DistanceMissionIsFedByTheDistanceLabel()
	{
		Load("Loopscene1");
		PlayerPrefs.SetInt(Missiondata.Missioncompleted, 2);
		Assert.True(Until(() => Missiondata.Obj.Missiontype == "Distance", 16));
		int label = int.Parse(Text("Distance"));
		Assert.InRange(Missiondata.Obj.Assigndistancetarget, label + 499, label + 501);
		Assert.True(Until(() => Missiondata.Obj.Missiontype == string.Empty, 15));
		Assert.Equal(3, PlayerPrefs.GetInt(Missiondata.Missioncompleted));
	}

	[Fact]
	public void PauseStopsAndMutesTheGameResumeGoesOn()
	{
		Race();
		Click("Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("Pausetitle"));
		Assert.Equal(0, Player.GetComponent<AudioSource>().volume);
		float distance = Player.Distancetravelled;
		Wait(1);
		Assert.Equal(distance, Player.Distancetravelled);
		Playercontrols.Boostercount = 1;
		Swipe("up");
		Assert.False(Player.Isbooster);
		Assert.Equal(1, Playercontrols.Boostercount);
		Click("Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("Pausetitle"));
		Assert.Equal(1, Player.GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void RestartReloadsTheRaceAndHomeGoesToTheGarage()
	{
		Race();
		Click("Pause");
		Click("Restart");
		Assert.Equal("Loopscene1", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Player.Isstop);
		Click("Pause");
		Click("Home");
		Assert.Equal("Upgradecar", Application.loadedLevelName);
	}

	[Fact]
	public void RepairPaysAndPutsTheCarBackAtTheSavePointInvisible()
	{
		Race();
		PlayerPrefs.SetInt("totalcoins", 500);
		Crash();
		Assert.Equal("100", Text("Repaircost"));
		Click("Repair");
		Assert.Equal(400, Coins);
		Assert.False(Player.Iscrashed);
		Assert.True(Player.Isinvisible);
		Assert.True(Player.Isstop);
		Assert.Equal(Player._Collsionref.Savepointobj.transform.position.z, Player.transform.position.z, 0);
		Assert.Equal(1, Player.GetComponent<AudioSource>().volume);
		Wait(10);
		Assert.False(Player.Isinvisible);
		Assert.False(Player.Isstop);
	}

	[Fact]
	public void RepairAfterRunningIntoTheWallDrivesOnFromTheSavePoint()
	{
		Race();
		PlayerPrefs.SetInt("totalcoins", 500);
		// On the next straight, past its invisibility pickup, into the lane of its wall.
		Assert.True(Until(() => OnPiece(2), 20));
		Wait(6.5f);
		Swipe("left");
		Assert.True(Until(() => Player.Iscrashed, 5));
		var wall = Find("Wall").transform.position;
		Assert.True(Until(() => Find("Repairpage").transform.localScale.x >= 1.5f, 6));
		Assert.True(Vector3.Distance(Player.transform.position, wall) < 6);
		Click("Repair");
		Assert.True(Player._Collsionref.Savepointobj.activeInHierarchy);
		int coins = UIcontrol.Mee.Coinscollected;
		Wait(8);
		Assert.True(UIcontrol.Mee.Coinscollected > coins);
	}

	[Fact]
	public void RepairWithTooFewCoinsOpensTheStoreAndClosingGoesToTheBustedPage()
	{
		Race();
		Crash();
		Click("Repair");
		Assert.True(Player.Iscrashed);
		Wait(3);
		Assert.Equal(0, Find("StorePage").transform.localPosition.x, 1);
		Click("Close_Store");
		Wait(1.5f);
		Click("Close_Repair");
		Wait(1.5f);
		Assert.Equal(0, Find("Bustedpage").transform.localPosition.x, 1);
	}

	[Fact]
	public void CountReachingZeroOpensTheBustedPage()
	{
		Race();
		Crash();
		Assert.True(Until(() => Text("Count") == "0", 8));
		Wait(1.5f);
		Assert.Equal(0, Find("Bustedpage").transform.localPosition.x, 1);
	}

	[Fact]
	public void BustedPageCountsUpBanksTheCoinsAndKeepsTheBestDistance()
	{
		Race();
		Crash();
		int collected = UIcontrol.Mee.Coinscollected;
		int distance = int.Parse(Text("Distance"));
		string log = Logged(() => { Click("Close_Repair"); Wait(4); });
		Assert.Equal(collected.ToString(), Text("Coinsbonus"));
		Assert.InRange(int.Parse(Text("Distancebonus")), distance, distance + 5);
		Assert.Equal(10 + collected, Coins);
		Assert.Equal(Text("Distancebonus"), PlayerPrefs.GetInt(StoreManager.MAXDISTANCE).ToString());
		Assert.False(Shown("Distance"));
		Assert.Contains("[Ads] runActions page " + gameConfigs.LEVELFAIL_page, log);
		Click("Home");
		Assert.Equal("Upgradecar", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialHoldsEachStepUntilItsGestureDoesItsWork()
	{
		Load(Scenes.Tutorial);
		bool Held(int step, float seconds = 15) => Until(() => Time.timeScale == 0, seconds) && Helppage.obj.Helpcount == step;
		Assert.True(Held(1));
		Assert.True(Shown("Leftswipetxt"));
		int lane = Player._AIcar.Playerindex;
		Swipe("right");
		Assert.Equal(0, Time.timeScale);
		Swipe("left");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(lane - 1, Player._AIcar.Playerindex);
		Assert.False(Shown("Leftswipetxt"));
		Assert.True(Held(2));
		Swipe("right");
		Assert.True(Held(3));
		int stunts = Missiondata.Obj.Totalstunts;
		Swipe("right");
		Assert.Equal(stunts + 1, Missiondata.Obj.Totalstunts);
		Assert.True(Held(4));
		Swipe("left");
		Assert.True(Held(5));
		Click("Drift");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Player.Isdrifting);
		Assert.True(Until(() => Time.timeScale < 1, 10));
		Assert.Equal(6, Helppage.obj.Helpcount);
		Assert.True(Until(() => Time.timeScale == 1, 3));
		Assert.True(Held(7));
		Swipe("up");
		Assert.True(Player.Isbooster);
		Assert.True(Until(() => Helppage.obj.Helpcount == 9, 10));
		Assert.True(Held(8));
		Click("NextBtn");
		Assert.Equal(1, Time.timeScale);
		// The tutorial's move to lane 3 holds: the car meets the next lorry there, and the crash ends it.
		Assert.True(Held(8, 25));
		Assert.Equal(2, Player._AIcar.Playerindex);
		Click("NextBtn");
		Assert.True(Player.Iscrashed);
		Assert.False(Shown("Distance"));
		Assert.True(Until(() => Application.loadedLevelName == "Upgradecar", 8));
	}

	[Fact]
	public void CrashInTheTutorialFadesToBlackAndGoesToTheGarage()
	{
		Load(Scenes.Tutorial);
		Touch(Find("Wall"));
		Assert.True(Shown("Black"));
		Assert.True(Until(() => Application.loadedLevelName == "Upgradecar", 8));
	}
}
