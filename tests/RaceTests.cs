using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class RaceTests
{
	[Fact]
	public void IntroHandsOverToTheCarOnAnEndlessTrack()
	{
		Load("Loopscene1");
		Assert.True(Player.Isintrosound);
		Assert.Equal("Intro", Player.GetComponent<AudioSource>().clip.name);
		Assert.True(Player.Isstop);
		Wait(9);
		Assert.False(Player.Isstop);
		Assert.Null(Player.transform.parent);
		int distance = int.Parse(Text("Distance"));
		Assert.True(distance > 100, "distance " + distance);
		Assert.InRange(Player.transform.position.z - Playercam.Mee.transform.position.z, 1, 40);
		Wait(31);
		Assert.True(int.Parse(Text("Distance")) > distance + 1000);
		Assert.True(int.Parse(Text("Coins")) > 10);
		// The first pieces were moved ahead of the car and used again.
		var pieces = Loopmanager.Mee.Pathcreated;
		Assert.True(pieces[0].transform.position.z > 1000);
		Assert.Equal("Engine", Player.GetComponent<AudioSource>().clip.name);
		NoErrors();
	}

	[Fact]
	public void SwipesAndArrowKeysChangeLanes()
	{
		Race();
		Assert.True(Until(() => OnPiece(2), 20));
		Wait(0.5f);
		Assert.Equal(2, Lane());
		// Each move is checked by the lane the car settles in; the keys go on from the swiped lane.
		foreach (var (move, lane) in new[] { ("swipe left", 1), ("key LeftArrow", 2), ("key RightArrow", 1), ("key RightArrow", 1), ("swipe right", 2) })
		{
			Assert.Null(Program.Play(move));
			Wait(1.2f);
			Assert.Equal(lane, Lane());
		}
	}

	/// <summary>The lane (1 to 3) of the car's piece that the car is within half a lane's width of, or 0.</summary>
	static int Lane()
	{
		var lanes = Player._AIcar.Waypointset;
		for (int i = 0; i < lanes.Length; i++)
			if (FromLine(lanes[i]) < Scenes.LaneWidth / 2) return i + 1;
		return 0;
	}

	/// <summary>The car's distance from the line through a lane's waypoints.</summary>
	static float FromLine(GameObject lane)
	{
		Vector3 car = Player.transform.position;
		var points = lane.transform.Cast<Transform>().Select(t => t.position).ToArray();
		float best = float.MaxValue;
		for (int i = 1; i < points.Length; i++)
		{
			Vector3 a = points[i - 1], b = points[i];
			float t = Mathf.Clamp01(Vector3.Dot(car - a, b - a) / (b - a).sqrMagnitude);
			best = System.Math.Min(best, Vector3.Distance(car, a + (b - a) * t));
		}
		return best;
	}

	[Fact]
	public void LaneChangeInTheLastUnitsOfAPieceEndsOnTheNextPiecesLanes()
	{
		Load("Loopscene1");
		// 30 units before the end of the first straight, where AIcontrol is about to stop following.
		Assert.True(Until(() => Player.Isswipe && Player.transform.position.z > 370, 20));
		Swipe("left");
		Assert.True(Until(() => Player.transform.position.z > 450, 5));
		Assert.True(OnPiece(1));
		Assert.Equal(1, Lane());
	}

	[Fact]
	public void CarKeepsToItsLanesThroughTheBendsLapAfterLap()
	{
		Race();
		// Two laps of straight, left bend, straight and right bend.
		Wait(72);
		float nearest = Object.FindObjectsOfType<Pathmanager>().SelectMany(road => road.Pathsets).Min(FromLine);
		Assert.True(nearest < Scenes.LaneWidth, "the car is " + nearest + " from a lane");
	}

	[Fact]
	public void SwipeAtATurnTurnsTheCarAndTheDistanceGoesOn()
	{
		Race();
		Assert.True(Until(() => Shown("Leftarrow"), 20));
		float before = Player.Distancetravelled;
		Swipe("left");
		Assert.Equal(Playercontrols.Carstate.Left, Player.Direction);
		Assert.False(Shown("Leftarrow"));
		Wait(1.2f);
		Assert.True(Player.Distancetravelled > before + 10);
		Assert.True(Player.GetComponent<Rigidbody>().velocity.x < -20);
	}

	[Fact]
	public void SwipeInTheAirAfterAJumpIsACountedStunt()
	{
		Race();
		Assert.True(Until(() => Player.Stuntnow, 20));
		int stunts = Missiondata.Obj.Totalstunts;
		Swipe("right");
		Assert.Equal(stunts + 1, Missiondata.Obj.Totalstunts);
		Assert.False(Player.Stuntnow);
		Assert.True(Player.Stuntover);
		Wait(0.6f);
		Assert.False(Player.Stuntover);
	}

	[Fact]
	public void JumpIsCountedOnLanding()
	{
		Race();
		Assert.True(Until(() => Player._Collsionref.Inair, 20));
		int jumps = Missiondata.Obj.Totaljumps;
		Assert.True(Until(() => !Player._Collsionref.Inair, 5));
		Assert.Equal(jumps + 1, Missiondata.Obj.Totaljumps);
	}

	[Fact]
	public void SwipeUpUsesABoosterForAWhile()
	{
		Race();
		Playercontrols.Boostercount = 2;
		Swipe("up");
		Assert.True(Player.Isbooster);
		Assert.Equal(1, Playercontrols.Boostercount);
		Assert.Equal("1", Text("Boosters"));
		Assert.True(Shown("Boostereffect"));
		Wait(1);
		Assert.True(Player.Vehicle.speed > 200);
		Wait(3);
		Assert.False(Player.Isbooster);
		Assert.False(Shown("Boostereffect"));
		// Back down to the top speed once the boost is over.
		Wait(1.5f);
		Assert.InRange(Player.Vehicle.speed, 140, 150);
		Playercontrols.Boostercount = 0;
		Swipe("up");
		Assert.False(Player.Isbooster);
	}

	[Fact]
	public void CoinsCountAndFlyOff()
	{
		Race();
		int coins = UIcontrol.Mee.Coinscollected;
		var coin = Fresh("Coin");
		Touch(coin);
		Assert.Equal(coins + 1, UIcontrol.Mee.Coinscollected);
		Assert.False(coin.GetComponent<BoxCollider>().enabled);
		Wait(1);
		Assert.True(int.Parse(Text("Coins")) >= coins + 1);
	}

	[Fact]
	public void PickupsTurnOnTheirPowersWithBarsAndTimers()
	{
		Race();
		Touch(Find("Magnet"));
		Assert.True(Player.Magnetobj.activeSelf);
		Assert.True(Shown("Magnetbar"));
		var bar = Find("Magnetbar").transform.Find("Bar");
		Touch(Find("Shield"));
		Assert.True(Player.Isshield);
		Assert.True(Player.ShieldEffect.activeSelf);
		Touch(Find("Invisible"));
		Assert.True(Player.Isinvisible);
		Assert.False(Player.Isshield);
		Assert.Equal("Invisible", Player.Vehicle.Totalcarbodies[0].GetComponent<Renderer>().material.name);
		// The invisible car drives through an obstacle.
		Touch(Find("Wall"));
		Assert.False(Player.Iscrashed);
		Assert.True(Find("Wall").GetComponent<Collider>().isTrigger);
		Touch(Find("Doublecoins"));
		Assert.True(Player.Isdouble);
		int coins = UIcontrol.Mee.Coinscollected;
		Player.Magnetobj.SetActive(false);
		Touch(Fresh("Coin"));
		Assert.Equal(coins + 2, UIcontrol.Mee.Coinscollected);
		int boosters = Playercontrols.Boostercount;
		Touch(Find("Booster"));
		Assert.Equal(boosters + 1, Playercontrols.Boostercount);
		Touch(Find("Gun"));
		Assert.True(Player.Gunobject.activeSelf);
		Assert.InRange(bar.localScale.x, 0.1f, 0.95f);
		Wait(5.5f);
		Assert.False(Player.Isinvisible);
		Assert.False(Player.Isdouble);
		Assert.False(Shown("Magnetbar"));
		Assert.True(Player.Gunobject.activeSelf);
		Wait(2);
		Assert.False(Player.Gunobject.activeSelf);
	}

	[Fact]
	public void MagnetCountsTheCoinsItTakesThroughThePool()
	{
		Race();
		Touch(Find("Magnet"));
		int coins = UIcontrol.Mee.Coinscollected;
		var coin = Fresh("Coin");
		coin.transform.position = Player.transform.position + Player.transform.right * 5;
		Wait(0.06f);
		Assert.False(coin.activeSelf);
		Assert.Equal(coins + 1, UIcontrol.Mee.Coinscollected);
	}

	[Fact]
	public void TrafficStartsNearTheCarAndIsKnockedAwayByAHit()
	{
		Race();
		var van = Find("Van").GetComponent<MovingAICar>();
		Assert.True(Until(() => van.Ismoving, 20));
		int hits = Missiondata.Obj.Totalcarhits;
		Touch(van.Lefthit);
		Assert.False(van.Ismoving);
		Assert.False(van.Bodyhit.activeSelf);
		Assert.Equal(hits + 1, Missiondata.Obj.Totalcarhits);
		var cop = Find("Copcar").GetComponent<MovingAICar>();
		int cophits = Missiondata.Obj.Totalcophits;
		Touch(cop.Righthit);
		Assert.Equal(cophits + 1, Missiondata.Obj.Totalcophits);
	}

	[Fact]
	public void EnemyCarStartsByItsStartTriggerAndReactsToAHit()
	{
		Race();
		var truck = Find("Truck").GetComponent<EnemyCar>();
		Assert.True(Until(() => !truck.Starttriggerobj.activeSelf, 20));
		Assert.Equal(1, iTween.Count(truck.gameObject));
		var side = truck.Triggers.First(t => t.name == "Side_Hit");
		Touch(side);
		Assert.False(side.activeSelf);
		Assert.Equal(1, iTween.Count(truck.gameObject));
		Assert.True(truck.BackLight_Left.gameObject.activeSelf);
	}

	[Fact]
	public void CopsKeepUpWithThePlayer()
	{
		Load("Loopscene1");
		Wait(14);
		foreach (var cop in Object.FindObjectsOfType<AIcopcontrol>())
			Assert.True(cop.Distanceofplayer < 60, cop.name + " at " + cop.Distanceofplayer);
		// A cop behind and to the left of the player steers right, however far from the origin.
		var first = Object.FindObjectsOfType<AIcopcontrol>()[0];
		first.transform.position = Player.transform.position - Player.transform.forward * 10 - Player.transform.right * 5;
		Wait(0.02f);
		Assert.True(first.FrontLeftWheel.steerAngle > 2, "steer " + first.FrontLeftWheel.steerAngle);
	}

	[Fact]
	public void TrafficStopsAgainstAStoppedCarAndASensorRaisesACarsDragForASecond()
	{
		Load("Loopscene1");
		var van = Find("Van").GetComponent<MovingAICar>();
		var lorry = Find("Lorry").GetComponent<AIenemycarcontrol>();
		van.transform.position = lorry.GetComponentInChildren<CheckAIplayers>().transform.position;
		Wait(0.06f);
		Assert.Equal(5, van.GetComponent<Rigidbody>().drag);
		Wait(1.1f);
		Assert.Equal(0, van.GetComponent<Rigidbody>().drag);
		Assert.True(Until(() => lorry.Ismoving, 30));
		van.Applyforce(1f, 0f);
		van.transform.position = lorry.transform.position + lorry.transform.right * 1.5f;
		Wait(0.06f);
		Assert.False(lorry.Ismoving);
		NoErrors();
	}

	[Fact]
	public void TrafficResumedPastItsStopPointStops()
	{
		Load("Loopscene1");
		var van = Find("Van").GetComponent<MovingAICar>();
		Assert.True(Until(() => van.Ismoving, 20));
		van.transform.position = van.waypoints[van.waypoints.Length - 2].transform.position;
		van.GetWaypointsAI();
		Assert.True(Until(() => !van.Ismoving, 1));
		NoErrors();
	}

	[Fact]
	public void TrafficCarWithoutSoundStartsAndAResetCarKeepsItsSetUp()
	{
		Load("Loopscene1");
		var prefab = Loopmanager.Mee.BeachStraight[0].transform.Find("Traffic").Find("Lorry").gameObject;
		Object.Destroy(prefab.GetComponent<AudioSource>());
		prefab.GetComponent<AIenemycarcontrol>().vehicleCenterOfMass = -0.5f;
		Wait(0.02f);
		var car = ((GameObject)Object.Instantiate(prefab, new Vector3(500, 0.5f, 0), Quaternion.identity)).GetComponent<AIenemycarcontrol>();
		Wait(0.02f);
		car.MoveAIenemyCar();
		Assert.Equal(1500, car.FrontLeftWheel.mass);
		car.Resetcar();
		Wait(0.1f);
		Assert.Equal(-0.5f, car.GetComponent<Rigidbody>().centerOfMass.y);
		NoErrors();
	}

	[Fact]
	public void CrashStopsTheCarShowsDamageSlowsTimeAndOpensRepair()
	{
		Race();
		Touch(Find("Wall"));
		Assert.True(Player.Iscrashed);
		Assert.True(Player.Damagedcar.activeSelf);
		Assert.False(Player.Originalbody.activeSelf);
		Assert.True(Time.timeScale < 1);
		Assert.True(Until(() => Text("Repaircost") == "100", 5));
		Wait(2);
		Assert.Equal(Vector3.one * 1.5f, Find("Repairpage").transform.localScale);
		Assert.True(Player.GetComponent<Rigidbody>().velocity.magnitude < 1);
	}

	[Fact]
	public void HittingAHeavyVehicleCrashesTheCar()
	{
		Race();
		var lorry = Find("Lorry").GetComponent<AIenemycarcontrol>();
		Touch(lorry.Bodyhit);
		Assert.True(Player.Iscrashed);
		Assert.Null(lorry.GetComponent<Rigidbody>());
	}

	[Fact]
	public void HandBrakeLeavesSkidMarks()
	{
		Load("Loopscene1");
		Wait(10.5f);
		var marks = Object.FindObjectsOfType<Skidmarks>()[0];
		Assert.True(marks.AddSkidMark(Vector3.zero, Vector3.up, 1, -1) > 10);
	}

	[Fact]
	public void ShieldAndHitEffectsShowWherePlayercollisionsAsks()
	{
		Race();
		Touch(Find("Shield"));
		Assert.Contains(Object.FindObjectsOfType<WFX_AutoDestructShuriken>(), e => e.name.StartsWith("Collecteffect"));
		var van = Find("Van").GetComponent<MovingAICar>();
		Touch(van.Bodyhit);
		Assert.Contains(Object.FindObjectsOfType<WFX_AutoDestructShuriken>(), e => e.name.StartsWith("Hiteffect"));
		Wait(2);
		Assert.DoesNotContain(Object.FindObjectsOfType<WFX_AutoDestructShuriken>(), e => e.name.StartsWith("Hiteffect"));
	}
}
