// Builder of the race (Loopscene1) and of the race with the tutorial: the player car, camera,
// intro, race screen, missions, cops, and the track pieces that Loopmanager lays and reuses.
// The road runs along +z from z = 0; lanes are 4 units apart, lane 1 on the left.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Build;

public static partial class Scenes
{
	/// <summary>
	/// The car, the intro and the camera points are placed from StartZ, 30 units before the road
	/// starts at z = 0. For example, the intro cops start at StartZ - 40 = -70.
	/// </summary>
	public const float LaneWidth = 4, StartZ = -30;

	static void Race(bool tutorial)
	{
		// The fixed seed makes UnityEngine.Random give the same numbers on every build of the
		// race, so the same commands give the same screens.
		Random.InitState(1);
		Ads();
		Obj("Store").AddComponent<StoreManager>();
		Obj("Purchases").AddComponent<InAppPurchaseManager>();
		var skid = Obj("Skidmarks");
		skid.AddComponent<MeshFilter>();
		var skidmarks = skid.AddComponent<Skidmarks>();

		var player = PlayerCar(skidmarks);
		PlayerCamera();
		Intro(player);
		RaceScreen();
		Missions();
		Cops();
		Track();
		Pool();
		ChaseScene();
		// Placed at x = -500, far to the side of the road at x near 0 and of the chase set at x =
		// 500.
		var bomb = Obj("Bombthrower", null, new Vector3(-500, 0, 0)).AddComponent<demo>();
		bomb.Bomb = Blank("Bomb", bomb.transform);
		if (tutorial) Tutorialparts();
	}

	static Playercontrols PlayerCar(Skidmarks skidmarks)
	{
		// The holder sits at (0, 0.5, -30); the car is its child at local zero.
		var holder = Obj("Playercar", null, new Vector3(0, 0.5f, StartZ));
		var car = Obj("Player", holder.transform, Vector3.zero, "Player");
		// The intro turns the car by -70 in its own frame, and lets go of the holder before that
		// turn ends, so the car starts turned +70 and leaves the intro facing +z.
		car.transform.localEulerAngles = new Vector3(0, 70, 0);
		var body = car.AddComponent<Rigidbody>();
		body.mass = 1000;
		// This AudioSource gets its own 12-second Intro clip, a separate object from the one given
		// to vehicle.Introsound below.
		Sound(car, "Intro", 12);
		car.AddComponent<BoxCollider>().size = new Vector3(2, 1.4f, 4.4f);
		car.AddComponent<Collisionchecker>();
		var vehicle = car.AddComponent<VehicleControl>();
		var ai = car.AddComponent<AIcontrol>();
		// The AI component is added disabled, so only Playercontrols and VehicleControl act at
		// start.
		ai.enabled = false;
		var controls = car.AddComponent<Playercontrols>();
		var t = car.transform;

		// The trigger reaches 1.5 ahead of the solid box, more than a fixed step's move at booster speed,
		// so Playercollisions meets an obstacle (and lets an invisible car through) before the body does.
		var collisions = Box("Playerbody", t, Vector3.zero, new Vector3(2.4f, 2, 7.4f), true).AddComponent<Playercollisions>();
		collisions.BoosterEffectPosi = Obj("Boosterposition", t, new Vector3(0, 1, 2));
		// The wheel colliders sit 0.9 to each side and 1.4 fore and aft, at y -0.3, the same
		// offsets used for the wheel holders and for the traffic cars.
		foreach (var (name, x, z) in new[] { ("FrontLeft", -0.9f, 1.4f), ("FrontRight", 0.9f, 1.4f), ("BackLeft", -0.9f, -1.4f), ("BackRight", 0.9f, -1.4f) })
			Obj(name + "WheelCollider", t, new Vector3(x, -0.3f, z)).AddComponent<WheelCollider>();
		// One material is shared by the four Enablewheels components and by vehicle.Invisiblemat.
		var invisible = new Material { name = "Invisible" };
		Transform Wheel(string name, float x, float z)
		{
			var w = Obj(name, t, new Vector3(x, -0.3f, z));
			var enable = w.AddComponent<Enablewheels>();
			enable.Invisiblemat = invisible;
			// There are twenty wheel models per holder, matching the twenty car bodies built
			// below.
			for (int i = 1; i <= 20; i++) Blank("Wheel" + i, w.transform);
			return w.transform;
		}
		vehicle.carWheels.wheels.frontLeft = Wheel("FL", -0.9f, 1.4f);
		vehicle.carWheels.wheels.frontRight = Wheel("FR", 0.9f, 1.4f);
		vehicle.carWheels.wheels.backLeft = Wheel("BL", -0.9f, -1.4f);
		vehicle.carWheels.wheels.backRight = Wheel("BR", 0.9f, -1.4f);

		vehicle.Bodyobj = Obj("Body", t);
		controls.Originalbody = Obj("Originalbody", vehicle.Bodyobj.transform);
		vehicle.Totalcars = Enumerable.Range(1, 20).Select(i => Blank("Car" + i, controls.Originalbody.transform)).ToArray();
		// Both fields hold the same array, so they share each body.
		vehicle.Totalcarbodies = vehicle.Totalcars;
		// The damaged body starts inactive.
		controls.Damagedcar = Blank("Damagedcar", vehicle.Bodyobj.transform, default, false);
		vehicle.Invisiblemat = invisible;
		vehicle.Shieldmat = new Material { name = "Shield" };
		vehicle.Introsound = Clip("Intro", 12);
		vehicle.Enginesound = Clip("Engine", 5);
		vehicle.Skidmarksobj = skidmarks;
		vehicle.Campos1 = Obj("Campos1", t, new Vector3(0, 2, -6));
		vehicle.Wheelparticles = Enumerable.Range(1, 4).Select(i => Blank("Smoke" + i, t)).ToArray();

		controls.Campos = Obj("Campos", t, new Vector3(0, 3, -8));
		// This point is not parented to the car, so it stays at the start point (0, 0.5, -30)
		// while the car moves.
		controls.Initialpos = Obj("Initialpos", null, new Vector3(0, 0.5f, StartZ));
		// The magnet trigger reaches 7 units to each side. That covers both side lanes, at 4 units
		// from the middle, when the car is in the middle lane.
		var magnet = Box("Magnetfield", t, Vector3.zero, new Vector3(14, 4, 14), true);
		magnet.AddComponent<Checkmagnet>();
		// Deactivated only after Checkmagnet is added, so the field exists but reacts to nothing
		// until it is switched on.
		magnet.SetActive(false);
		controls.Magnetobj = magnet;
		controls.Shieldobj = Blank("Shield", t, default, false);
		controls.ShieldEffect = Blank("ShieldEffect", t, default, false);
		controls.Gunobject = Blank("Gun", t, default, false);
		controls.Glasseffect = Blank("Glasseffect", t, default, false);
		controls.Shadowobj = Blank("Shadow", t);
		controls.Boosterlines = Blank("Boosterlines", t, default, false);
		controls.Explosionpos = Obj("Explosionpos", t, new Vector3(0, -1, 3));
		controls.Coinsoundobj = SoundObj("Coinsound", t);
		controls.Coinsoundobj1 = SoundObj("Coinsound1", t);
		// Each effect is an inactive object at the world origin with no parent.
		controls.Shieldcollecteffect = Effect("Collecteffect");
		controls.Hiteffect = Effect("Hiteffect");

		ai.Powersoundobj = SoundObj("Powersound", t);
		ai.Boostersoundobj = SoundObj("Boostersound", t);
		ai.Jumpsoundobj = SoundObj("Jumpsound", t);
		ai.Swipeobj = SoundObj("Swipesound", t);
		ai.Crashsoundobj = SoundObj("Crashsound", t);
		ai.Drifts = new[] { SoundObj("Driftsound", t) };
		// The clip counts are five power clips, one booster clip and two each for jump and swipe;
		// Clips names them Power1 to Power5, and so on.
		ai.Powersounds = Clips("Power", 5);
		ai.Boostersounds = Clips("Boost", 1);
		ai.Jumpsounds = Clips("Jump", 2);
		ai.Swipesounds = Clips("Swipe", 2);
		// The shortcut point is at z = 40, 40 units into the road.
		ai.Path2 = Obj("Shortcut", null, new Vector3(0, 0, 40));
		return controls;
	}

	/// <summary>A particle effect that removes itself when it has played.</summary>
	static GameObject Effect(string name)
	{
		// Starts inactive, so the particle system and its destroyer do nothing until the object is
		// activated.
		var e = Obj(name, null, Vector3.zero, null, false);
		e.AddComponent<ParticleSystem>();
		e.AddComponent<WFX_AutoDestructShuriken>();
		return e;
	}

	static void PlayerCamera()
	{
		// The camera starts at (0, 8, -44). Its mask leaves out layer 5, so the race screen is
		// seen only through UIcam.
		var cam = Camera("Playercam", new Vector3(0, 8, StartZ - 14));
		cam.cullingMask = ~(1 << UILayer);
		var follow = cam.gameObject.AddComponent<Playercam>();
		follow.Height = 6;
		follow.Distance = 12;
		// These points are at z -36, -24 and -42: ahead of, behind and far behind the start.
		follow.Campos1 = Obj("Campos1", null, new Vector3(6, 3, StartZ - 6));
		follow.Campos2 = Obj("Campos2", null, new Vector3(-6, 3, StartZ + 6));
		follow.Campos3 = Obj("Campos3", null, new Vector3(0, 6, StartZ - 12));
	}

	static void Intro(Playercontrols player)
	{
		var intro = Obj("Intromanager").AddComponent<Intromanager>();
		// The array holds four empty slots.
		intro.Wheelparticles = new GameObject[4];
		intro.Campos = Obj("Introcampos", null, new Vector3(4, 3, StartZ + 8));
		intro.Pathset1 = Obj("Pathset1");
		intro.Pathset2 = Obj("Pathset2");
		// The points are at z -25, -15 and -5: Pathset1 runs at x = 2 and Pathset2 runs along the
		// middle at x = 0.
		foreach (var z in new[] { StartZ + 5, StartZ + 15, StartZ + 25 })
		{
			Obj("Point", intro.Pathset1.transform, new Vector3(2, 0.5f, z));
			Obj("Point", intro.Pathset2.transform, new Vector3(0, 0.5f, z));
		}
		for (int i = 0; i < 2; i++)
		{
			// The first intro cop is at x = -6 and the second at x = 6, both at z = -70.
			var cop = Car("Introcop" + (i + 1), null, new Vector3(i == 0 ? -6 : 6, 0.5f, StartZ - 40), "Untagged");
			var sirens = cop.AddComponent<Introcop>();
			Wheels(cop, out sirens.FrontLeftWheel, out sirens.FrontRightWheel, out sirens.RearLeftWheel, out sirens.RearRightWheel);
			sirens.Sirensounds = Clips("Siren", 2);
			sirens.Lights = Blank("Siren lights", cop.transform, new Vector3(0, 1, 0));
			// The delays are 1 and 2 seconds.
			sirens.delay = 1 + i;
			sirens.Speedofvehicle = 20;
			var way = Obj("Introway" + (i + 1));
			// Each cop's waypoints run through z -40, -20, -10 and -5, straight along its own x.
			foreach (var z in new[] { StartZ - 10, StartZ + 10, StartZ + 20, StartZ + 25 })
				Obj("Point", way.transform, new Vector3(i == 0 ? -6 : 6, 0.5f, z));
			sirens.waypointContainer = new[] { way };
		}
	}

	/// <summary>The race screen, in front of its own camera far from the road.</summary>
	static void RaceScreen()
	{
		// The race screen is built at x = 1000, with its camera 10 units in front, away from the
		// road and its cameras.
		var origin = new Vector3(1000, 0, 0);
		var uicam = Camera("UIcam", origin + new Vector3(0, 0, -10), false);
		uicam.cullingMask = 1 << UILayer;
		// With depth 1 it is above the player camera, which has the default depth. Program's Click
		// tries cameras in descending depth, so this camera is tried first.
		uicam.depth = 1;
		var ui = Obj("UI", null, origin).AddComponent<UIcontrol>();
		Sound(ui.gameObject);
		ui.Levelfailsound = Clip("Levelfail");
		ui.Repairsound = Clip("Repair");
		var t = ui.transform;
		Button("Pause", t, 7, 4);
		// The texts sit in panels across the top at y = 4: coins at x = -7, distance in the
		// middle.
		ui.Coins = Text("Coins", Obj("Coinpanel", t, new Vector3(-7, 4, 0)).transform);
		ui.Distance = Text("Distance", Obj("Distancepanel", t, new Vector3(0, 4, 0)).transform);
		ui.Boosterset = Obj("Boosterset", t, new Vector3(7, -3, 0));
		ui.Boostertext = Text("Boosters", ui.Boosterset.transform);
		ui.Missionset = Obj("Missionset", t, new Vector3(0, 2, 0));
		ui.Missiontext = Text("Missiontext", ui.Missionset.transform, 0, 0.3f);
		ui.Missiontypetext = Text("Missiontype", ui.Missionset.transform, 0, -0.3f);
		// The power bars stack at x = -8, at y 3, 2, 1, 0 and -1 for the timer, magnet, shield,
		// invisible and double bars.
		ui.Missiontimerbar = PowerBar("Missiontimer", t, 3);
		ui.Starimg = Blank("Star", t);
		ui.Starparticle = Blank("Starparticle", t);
		ui.Blackimg = Blank("Black", t);
		ui.Boostereffect = Text("Boostereffect", t, 0, -2, "BOOST").gameObject;
		ui.Driftbtn = Button("Drift", t, 0, -3);
		ui.Leftside = Text("Leftarrow", t, -3, 0, "<< turn left").gameObject;
		ui.Rightside = Text("Rightarrow", t, 3, 0, "turn right >>").gameObject;
		Text("Drifttext", ui.Driftbtn.transform, 0, 0, "Drift");
		ui.Magnetpowerbar = PowerBar("Magnetbar", t, 2);
		ui.Shieldpowerbar = PowerBar("Shieldbar", t, 1);
		ui.Invisiblepowerbar = PowerBar("Invisiblebar", t, 0);
		ui.Doublepowerbar = PowerBar("Doublebar", t, -1);
		ui.Pausepage = Obj("Pausepage", t, new Vector3(0, 0, -1));
		Text("Pausetitle", ui.Pausepage.transform, 0, 3, "Paused");
		Button("Pauseclose", ui.Pausepage.transform, 6, 3);
		Button("Resume", ui.Pausepage.transform, 0, 1);
		Button("Restart", ui.Pausepage.transform, 0, -1);
		Button("Home", ui.Pausepage.transform, 0, -3);

		// The repair page is at z = -2, nearer UIcam than the pause page at z = -1.
		var repair = Obj("Repairpage", t, new Vector3(0, 0, -2)).AddComponent<RepairCar>();
		repair.CountText = Text("Count", repair.transform, 0, 1);
		repair.RepairCostTxt = Text("Repaircost", repair.transform, 0, 0);
		Button("Repair", repair.transform, -1, -1);
		Button("Close_Repair", repair.transform, 1, -1);

		var busted = Obj("Bustedpage", t).AddComponent<LevelBusted>();
		busted.Tint = Blank("BustedTint", busted.transform);
		busted.ReplayBtn = Blank("Replay", busted.transform);
		busted.LB = Blank("BustedLB", busted.transform);
		busted.Ach = Blank("BustedAch", busted.transform);
		busted.Tittle = Blank("Busted", busted.transform);
		busted.Coinsbonustext = Text("Coinsbonus", busted.transform, 0, 1);
		busted.Missionbonustext = Text("Missionbonus", busted.transform, 0, 0);
		busted.Distancetext = Text("Distancebonus", busted.transform, 0, -1);
		// Two objects are named Home. This one is moved to z = -3, in front of the pause page's
		// Home at z = -1 and the Drift button at z = 0, all at the same x and y of -3. A ray from
		// UIcam meets this one first.
		Button("Home", busted.transform, 0, -3).transform.localPosition = new Vector3(0, -3, -3);

		// The store must be built before OnUILayer, so its parts get layer 5 as well and are
		// clicked through UIcam.
		StoreScreen(t);
		OnUILayer(t);
	}

	/// <summary>The race screen is seen and clicked through its own camera only.</summary>
	static void OnUILayer(Transform ui)
	{
		// Passing true includes inactive children, so pages that start hidden still get the layer.
		// The root itself is part of the result and gets it too.
		foreach (var part in ui.GetComponentsInChildren<Transform>(true)) part.gameObject.layer = UILayer;
	}

	/// <summary>
	/// Layer 5 is the UI layer in Unity's built-in layer list.
	/// </summary>
	public const int UILayer = 5;

	static void Missions()
	{
		var missions = Obj("Missions").AddComponent<Missiondata>();
		// The three arrays line up by index. For example, Coin asks for 5 coins within 30 seconds,
		// and Distance asks for 500 within 40 seconds.
		missions.Missionnames = new[] { "Coin", "Distance", "Jump", "Stunt", "Booster", "Shield", "Magnet", "Double", "Invisible", "Carhits", "Cophits" };
		missions.Missionvalues = new[] { 5, 500, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
		missions.Missiontimevalues = new[] { 30, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40 };
	}

	/// <summary>Two cops far behind the start; they catch up as the intro ends and keep up.</summary>
	static void Cops()
	{
		for (int i = 0; i < 2; i++)
		{
			// The cops start 600 units behind the start, at z = -630. They sit at x = -4 and 4,
			// the left and right lane lines.
			var cop = Car("Cop" + (i + 1), null, new Vector3(i == 0 ? -4 : 4, 0.5f, StartZ - 600), "Untagged");
			var control = cop.AddComponent<AIcopcontrol>();
			Wheels(cop, out control.FrontLeftWheel, out control.FrontRightWheel, out control.RearLeftWheel, out control.RearRightWheel);
			// The side triggers sit 1.2 units out, just past the 1.6-wide body trigger.
			control.Lefthit = Box("Cop_Lefthit", cop.transform, new Vector3(-1.2f, 0, 0), new Vector3(0.4f, 1, 3), true);
			control.Righthit = Box("Cop_Righthit", cop.transform, new Vector3(1.2f, 0, 0), new Vector3(0.4f, 1, 3), true);
			control.Bodyhit = Box("Cop_Bodyhit", cop.transform, Vector3.zero, new Vector3(1.6f, 1, 4.8f), true);
			control.Bodyhit.AddComponent<AIcarcollisions>();
			control.Iscop = true;
			control.Ismoving = true;
			control.Speedofvehicle = 20;
			// Each cop gets its own secondary target at z = 200 on the middle line.
			control.Secondarytarget = Obj("Copsecondarytarget", null, new Vector3(0, 0.5f, 200));
			var lights = Obj("Coplights", cop.transform, new Vector3(0, 1, 0)).AddComponent<coplight>();
			lights.L1 = Blank("L1", lights.transform);
			lights.L2 = Blank("L2", lights.transform);
			lights.L3 = Blank("L3", lights.transform);
		}
	}

	/// <summary>A blank car body: a rigidbody with a solid box and its engine sound.</summary>
	static GameObject Car(string name, Transform parent, Vector3 position, string tag)
	{
		var car = Obj(name, parent, position, tag);
		// Every car built here weighs 1000, the same as the player car.
		car.AddComponent<Rigidbody>().mass = 1000;
		Sound(car, "Engine", 5);
		return car;
	}

	static void Wheels(GameObject car, out WheelCollider fl, out WheelCollider fr, out WheelCollider rl, out WheelCollider rr)
	{
		// The wheel colliders use the same offsets as the player car's wheel colliders.
		WheelCollider W(string n, float x, float z) => Obj(n, car.transform, new Vector3(x, -0.3f, z)).AddComponent<WheelCollider>();
		fl = W("WheelFL", -0.9f, 1.4f); fr = W("WheelFR", 0.9f, 1.4f); rl = W("WheelRL", -0.9f, -1.4f); rr = W("WheelRR", 0.9f, -1.4f);
	}

	static void Pool()
	{
		// The pool is parked 100 units below the road, with its five coins at x 3, 6, 9, 12 and
		// 15.
		var pool = Obj("Pool", null, new Vector3(0, -100, 0)).AddComponent<Poolmanager>();
		pool.Coins = Enumerable.Range(1, 5).Select(i => Coin("Poolcoin" + i, pool.transform, new Vector3(3 * i, 0, 0))).ToArray();
	}

	static GameObject Coin(string name, Transform parent, Vector3 position)
	{
		// Each coin is a trigger box tagged Coin.
		var coin = Box(name, parent, position, Vector3.one, true, "Coin");
		coin.AddComponent<Disableit>();
		return coin;
	}

	/// <summary>The chase cut-scene, far from the road, with its own cars and camera.</summary>
	static void ChaseScene()
	{
		// The chase set is built at x = 500, beside the road, so its cars never meet the race
		// traffic.
		var origin = new Vector3(500, 0, 0);
		var chase = Obj("Chase", null, origin);
		var anim = chase.AddComponent<Chaseanim>();
		var t = chase.transform;
		anim.Playercar = Car("Chasecar", t, Vector3.zero, "Untagged");
		// Kinematic, so physics does not move this body.
		anim.Playercar.GetComponent<Rigidbody>().isKinematic = true;
		anim.Cop1 = Blank("Chasecop1", t, new Vector3(-4, 0, -20));
		anim.Cop2 = Blank("Chasecop2", t, new Vector3(4, 0, -20));
		anim.Playerpos = Obj("Playerpos", t, new Vector3(0, 0, 30));
		anim.Cop1pos = Obj("Cop1pos", t);
		anim.Cop2pos = Obj("Cop2pos", t);
		anim.Campos = Obj("Chasecampos", t);
		// Each cop path has points at local z 0, 15 and 28. Their camera points follow 10 units
		// behind, at z -10, 5 and 18, 8 units to the side and 4 up.
		foreach (var z in new[] { 0f, 15, 28 })
		{
			Obj("Point", anim.Cop1pos.transform, new Vector3(-3, 0, z));
			Obj("Point", anim.Cop2pos.transform, new Vector3(3, 0, z));
			Obj("Point", anim.Campos.transform, new Vector3(8, 4, z - 10));
		}
		anim.Explosionpos = Obj("Explosionpos", t, new Vector3(0, 0, 26));
		// This child is 10 units ahead of the explosion point, at world (500, 0, 36).
		Obj("Explosionforward", anim.Explosionpos.transform, new Vector3(0, 0, 10));
		anim.Maincam = Obj("Chasecam", t, new Vector3(10, 5, -10));
		// The camera is added disabled, so it stays out of Camera.allCameras, which the host
		// clicks and shows through, until it is enabled.
		anim.Maincam.AddComponent<Camera>().enabled = false;
	}
}
