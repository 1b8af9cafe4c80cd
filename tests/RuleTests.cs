using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests
{
	[Fact]
	public void CoinsStartAtTenARefusedDeductionLeavesThemAndAnExactOneLeavesZero()
	{
		PlayerPrefs.DeleteAll();
		StoreManager.AddCoins(5);
		Assert.Equal(15, StoreManager.SHOWCOINS());
		Assert.False(StoreManager.CHECK_COINS_AND_DEDUCT(16));
		Assert.Equal(15, StoreManager.SHOWCOINS());
		Assert.True(StoreManager.CHECK_COINS_AND_DEDUCT(15));
		Assert.Equal(0, StoreManager.SHOWCOINS());
	}

	[Fact]
	public void UpgradesStopAtTheirCapsAndShowFull()
	{
		Load("Upgradecar", coins: 100000);
		var levels = Enumerable.Repeat(0, 20).ToArray();
		levels[0] = 9;
		PlayerPrefsX.SetIntArray(StoreManager.BOOSTERVAL, levels);
		PlayerPrefsX.SetIntArray(StoreManager.SHIELDPOWER, levels);
		Click("UpgradeBtn");
		Wait(1.5f);
		Assert.Equal("275", Text("BoosterCost"));
		Assert.Equal("Full", Text("ShieldCost"));
		Click("Shield_Plus");
		Assert.Equal(100000, Coins);
		Click("Booster_Plus");
		Assert.Equal(100000 - 275, Coins);
		Assert.Equal("Full", Text("BoosterCost"));
		Click("Booster_Plus");
		Assert.Equal(100000 - 275, Coins);
		Assert.Equal(10, PlayerPrefsX.GetIntArray(StoreManager.BOOSTERVAL, 0, 20)[0]);
		Assert.True(Shown("Boosterbar10"));
	}

	[Fact]
	public void OnlyTheFirstCarIsUnlockedAtFirstAndPricesFollowTheList()
	{
		Load("Upgradecar");
		var unlocked = PlayerPrefsX.GetStringArray(StoreManager.UnlockCars, "0", 20);
		Assert.Equal(new[] { "Unlock" }.Concat(Enumerable.Repeat("0", 19)), unlocked);
		for (int i = 0; i < 19; i++) Click("Rightbutton");
		Assert.Equal("Motor Blade", Text("CarName"));
		Assert.Equal("$ 200000", Text("CarCost"));
		Click("Rightbutton");
		Assert.Equal("Motor Blade", Text("CarName"));
	}

	[Fact]
	public void LoopStringLaysItsPiecesInOrderTurnedAndChained()
	{
		Load("Loopscene1");
		var loop = Loopmanager.Mee;
		Assert.Equal(new[] { "T1S1", "T1L1", "T1S1", "T1R1" }, loop.Substrings);
		Assert.Equal(new[] { "S1", "L1", "S1", "R1" }, loop.Pathcreated.Select(p => p.name));
		Assert.Equal(270, loop.Pathcreated[1].transform.eulerAngles.y, 1);
		Assert.Equal(90, loop.Pathcreated[3].transform.eulerAngles.y, 1);
		Assert.Equal(new Vector3(0, 0, 400), loop.Pathcreated[1].transform.position);
		Assert.Equal(new Vector3(-100, 0, 600), loop.Pathcreated[2].transform.position);
		Assert.True(loop.Pathcreated[0].activeSelf);
		Assert.False(loop.Pathcreated[2].activeSelf);
	}

	[Fact]
	public void LoopStringOfOnePieceAndNumbersPastAnArrayTakeThatArraysLastPiece()
	{
		Load("Loopscene1");
		var straight = Loopmanager.Mee.BeachStraight[0];
		foreach (var (loopstring, straights) in new[] { ("T1S1", 1), ("T1L2", 1), ("T1R2", 2) })
		{
			var copy = (GameObject)Object.Instantiate(Loopmanager.Mee.gameObject, Vector3.zero, Quaternion.identity);
			var loop = copy.GetComponent<Loopmanager>();
			(loop.Loopstring, loop.Pathcreated) = (loopstring, new System.Collections.Generic.List<GameObject>());
			loop.BeachStraight = Enumerable.Repeat(straight, straights).ToArray();
			Wait(0.02f);
			NoErrors();
			Assert.Equal(loopstring.Substring(2), Assert.Single(loop.Pathcreated).name);
		}
	}

	[Fact]
	public void MissionCompletesOnlyAtItsTarget()
	{
		Load("Loopscene1");
		var missions = Missiondata.Obj;
		// Coins taken before a mission starts do not count toward it.
		missions.Totalcoins = 50;
		missions.Checkmissiondata();
		Assert.Equal("Coin", missions.Missiontype);
		missions.Checkmissionstatus("Coin");
		Assert.Equal("Coin", missions.Missiontype);
		missions.Timervalue = 30;
		missions.Totalcoins = 4;
		missions.Checkmissionstatus("Coin");
		Assert.Equal("Coin", missions.Missiontype);
		missions.Totalcoins = 5;
		missions.Checkmissionstatus("Coin");
		Assert.Equal(string.Empty, missions.Missiontype);
		Assert.Equal(2, PlayerPrefs.GetInt(Missiondata.Missioncompleted));
		PlayerPrefs.SetInt(Missiondata.Missioncompleted, 99);
		missions.Checkmissiondata();
		Assert.Equal(string.Empty, missions.Missiontype);
	}

	[Fact]
	public void RepairCostsMoreForEachCrashOfTheRun()
	{
		Race();
		PlayerPrefs.SetInt("totalcoins", 1000);
		var repair = RepairCar.obj;
		repair.ShowRepairPage();
		Assert.Equal("100", Text("Repaircost"));
		Assert.Equal("5", Text("Count"));
		Wait(1.1f);
		Assert.Equal("4", Text("Count"));
		repair.ShowRepairPage();
		Assert.Equal("500", Text("Repaircost"));
		repair.ShowRepairPage();
		Assert.Equal("1000", Text("Repaircost"));
		Assert.Equal(3, RepairCar.RepairCount);
		// Past the eighth repair of a run the price stays at the last one.
		for (int i = 0; i < 6; i++) repair.ShowRepairPage();
		Assert.Equal("10000", Text("Repaircost"));
		NoErrors();
	}

	[Fact]
	public void BestDistanceIsKeptAndSentOnlyWhenBeatenAndAchievementsUnlockOnce()
	{
		Race();
		PlayGameServices.Scores.Clear();
		PlayGameServices.Achievements.Clear();
		PlayerPrefs.SetInt(StoreManager.MAXDISTANCE, 100);
		PlayerPrefs.SetInt(Missiondata.Missioncompleted, 2);
		UIcontrol.Mee.Distance.text = "50";
		LevelBusted.obj.ShowBustedPage();
		Assert.Equal(100, PlayerPrefs.GetInt(StoreManager.MAXDISTANCE));
		Assert.Empty(PlayGameServices.Scores);
		Assert.Equal(new[] { "achievement_10" }, PlayGameServices.Achievements.Where(a => a != "achievement_1"));
		UIcontrol.Mee.Distance.text = "5200";
		LevelBusted.obj.ShowBustedPage();
		Assert.Equal(5200, PlayerPrefs.GetInt(StoreManager.MAXDISTANCE));
		Assert.Equal(5200, PlayGameServices.Scores[GSConfig.LeaderBoardID]);
		Assert.Contains("achievement_2", PlayGameServices.Achievements);
		int unlocked = PlayGameServices.Achievements.Count;
		PlayGameServices.Achievements.Clear();
		LevelBusted.obj.ShowBustedPage();
		Assert.DoesNotContain("achievement_2", PlayGameServices.Achievements);
		Assert.DoesNotContain("achievement_10", PlayGameServices.Achievements);
	}

	[Fact]
	public void CoinPacksAddTheirCoinsOnlyWhenPaid()
	{
		Load("Upgradecar");
		Wait(5.5f);
		Click("AddCoins");
		Wait(1.5f);
		Click("Buy2");
		Assert.Equal(10, Coins);
		GoogleIAB.AnswerPaidForTests(true);
		Click("Buy2");
		Assert.Equal(12010, Coins);
		Assert.Equal("12010", Text("Cointext"));
		Assert.Equal("true", PlayerPrefs.GetString(gameConfigs.NoAdsDone));
		Click("Buy7");
		Assert.All(PlayerPrefsX.GetStringArray(StoreManager.UnlockCars, "0", 20), u => Assert.Equal("Unlock", u));
		GoogleIAB.AnswerPaidForTests(false);
	}
}
