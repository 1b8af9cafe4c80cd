// The track of the race: Loopmanager lays straight, left and right pieces from its loop string and
// moves each one ahead as the car nears its end. A piece is built as an inactive prefab whose parts
// are placed along its centre line (as offsets in the world at yaw 0, turned into the piece's own
// frame), so a left or right piece that Loopmanager turns by -90 or 90 still runs as drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Build;

public static partial class Scenes
{
	/// <summary>A piece's centre line as world offsets from its entry, with its yaw in the loop.</summary>
	class Piece
	{
		public GameObject Root;
		public float Yaw;
		public Vector3[] Line;
		public GameObject[] Lanes;
		public AIreferences Traffic;

		public float Length => Enumerable.Range(1, Line.Length - 1).Sum(i => Vector3.Distance(Line[i - 1], Line[i]));

		/// <summary>The point at distance s along the line, moved sideways to the lane (1 to 3), and the heading there.</summary>
		public (Vector3 position, float heading) At(float s, float lane = 2)
		{
			for (int i = 1; i < Line.Length; i++)
			{
				float d = Vector3.Distance(Line[i - 1], Line[i]);
				if (s <= d || i == Line.Length - 1)
				{
					Vector3 dir = (Line[i] - Line[i - 1]).normalized;
					var right = new Vector3(dir.z, 0, -dir.x);
					float heading = Mathf.Repeat(Mathf.Rad2Deg * (float)System.Math.Atan2(dir.x, dir.z), 360);
					return (Line[i - 1] + dir * s + right * (lane - 2) * LaneWidth, heading);
				}
				s -= d;
			}
			return (Line[0], 0);
		}

		/// <summary>Puts a child of the piece at distance s in the lane, turned to the road there.</summary>
		public GameObject Place(GameObject g, float s, float lane = 2, float height = 0.5f)
		{
			var (p, heading) = At(s, lane);
			Quaternion toLocal = Quaternion.Inverse(Quaternion.Euler(0, Yaw, 0));
			g.transform.parent = Root.transform;
			g.transform.localPosition = toLocal * (p + Vector3.up * height);
			g.transform.localRotation = toLocal * Quaternion.Euler(0, heading, 0);
			return g;
		}

		/// <summary>A box across the whole road at distance s.</summary>
		public GameObject Across(string name, float s, string tag, float depth = 2, int layer = 0, float height = 2)
		{
			return Place(Box(name, null, Vector3.zero, new Vector3(LaneWidth * 3 + 2, height, depth), true, tag, layer), s);
		}
	}

	static void Track()
	{
		var loop = Obj("Loopmanager").AddComponent<Loopmanager>();
		loop.Loopstring = "T1S1,T1L1,T1S1,T1R1";
		loop.Randomstrings = new string[0];
		loop.Pathcreated = new List<GameObject>();
		var none = new GameObject[0];
		loop.BeachStraight = new[] { Straight() };
		loop.BeachLeft = new[] { Bend("Left", -90, -1) };
		loop.BeachRight = new[] { Bend("Right", 90, 1) };
		loop.BeachStraightjoint = loop.BeachLeftjoint = loop.BeachRightjoint = none;
		loop.CityStraight = loop.CityLeft = loop.CityRight = loop.CityStraightjoint = loop.CityLeftjoint = loop.CityRightjoint = none;
		loop.DesertStraight = loop.DesertLeft = loop.DesertRight = loop.DesertStraightjoint = loop.DesertLeftjoint = loop.DesertRightjoint = none;
		loop.ForestStraight = loop.ForestLeft = loop.ForestRight = loop.ForestStraightjoint = loop.ForestLeftjoint = loop.ForestRightjoint = none;
		loop.SnowStraight = loop.SnowLeft = loop.SnowRight = loop.SnowStraightjoint = loop.SnowLeftjoint = loop.SnowRightjoint = none;
	}

	/// <summary>The parts every piece has: lanes with their Pathmanager, an AIreferences that re-arms
	/// the lane triggers when the piece is laid again, the attach points, a save point, the end of the
	/// lanes and coins in the middle lane.</summary>
	static Piece NewPiece(string name, float yaw, params Vector3[] line)
	{
		var piece = new Piece { Root = Obj(name, null, Vector3.zero, null, false), Yaw = yaw, Line = line };
		var road = piece.Place(Obj("Road"), 0, 2, 0).AddComponent<Pathmanager>();
		road.count = 2;
		piece.Lanes = new GameObject[3];
		for (int lane = 1; lane <= 3; lane++)
		{
			piece.Lanes[lane - 1] = Obj("Lane" + lane, road.transform);
			for (float s = 0; s <= piece.Length; s += 20)
				piece.Place(Obj("Waypoint", null), s, lane, 0.5f).transform.parent = piece.Lanes[lane - 1].transform;
			piece.Place(Box("Path" + lane, null, Vector3.zero, new Vector3(LaneWidth - 0.2f, 3, 2), true, "Path"), 5, lane).transform.parent = road.transform;
		}
		road.Pathsets = piece.Lanes;
		piece.Traffic = Obj("Traffic", piece.Root.transform).AddComponent<AIreferences>();
		piece.Place(Obj("Attachposition", null), piece.Length, 2, 0);
		piece.Place(Box("Attachtrack", null, Vector3.zero, Vector3.one, true), piece.Length - 100, 2, 0);
		piece.Across("Savepoint", 15, "Savepoint");
		// The end of the lanes (AIcontrol stops following 25 units before their last point):
		// Playercollisions sets the car straight there, so a lane change made in the last units ends on
		// the next piece's lanes. 12 units before the end, as a car that leaves a bend a little off its
		// lane drifts back to it by then; set straight sooner, it runs on into the next lane.
		piece.Across("Pathend", piece.Length - 12, "Pathend");
		for (float s = 40; s < piece.Length - 20; s += 12) piece.Place(Coin("Coin", null, Vector3.zero), s);
		return piece;
	}

	static GameObject Straight(float length = 400)
	{
		var p = NewPiece("Straight", 0, Vector3.zero, new Vector3(0, 0, length));
		// Pickups, some in the side lanes; a coin placed by a marker.
		p.Place(Box("Magnet", null, Vector3.zero, Vector3.one, true, "Magnet"), 120, 1);
		p.Place(Box("Shield", null, Vector3.zero, Vector3.one, true, "Shield"), 140, 3);
		p.Place(Box("Invisible", null, Vector3.zero, Vector3.one, true, "Invisible"), 160, 1);
		p.Place(Box("Doublecoins", null, Vector3.zero, Vector3.one, true, "Doublecoins"), 180, 3);
		p.Place(Box("Booster", null, Vector3.zero, Vector3.one, true, "Booster"), 235, 2);
		p.Place(Box("Gun", null, Vector3.zero, Vector3.one, true, "Gun"), 250, 1);
		var marker = p.Place(Blank("Coinmarker", null), 60, 3).AddComponent<CoinInstance>();
		marker.Coinprefab = Coin("Coinprefab", null, new Vector3(0, -200, 0));
		// A drift point, a jump with the ground after it, an obstacle and a rolling barrel.
		// Long enough that a drift started in it ends before the car leaves it.
		var drift = p.Across("Driftpoint", 200, "Forwardtrigger", 80).AddComponent<Driftvalue>();
		drift.Timetofinish = 0.5f;
		drift.Rotationvalue = 30;
		p.Across("Jump", 300, "Jump", 4);
		p.Across("Ground", 330, "Ground", 20);
		p.Place(Box("Wall", null, Vector3.zero, new Vector3(3, 2, 1), false, "Obstacle"), 360, 1);
		var barrel = p.Place(Box("Barrel", null, Vector3.zero, Vector3.one, false, "Obstacle"), 385, 3);
		var roll = barrel.AddComponent<Rigidbody>();
		roll.mass = 100;
		roll.drag = 1;
		barrel.AddComponent<Roller>().Myobj = roll;
		p.Across("Passzone", 280, "Untagged", 10).AddComponent<Checkpassobjects>();
		Traffic(p);
		return p.Root;
	}

	/// <summary>An S-bend: a quarter turn to the side (side -1 left, 1 right) and back, with the turn
	/// triggers at the corners.</summary>
	static GameObject Bend(string name, float yaw, int side)
	{
		var p = NewPiece(name, yaw, Vector3.zero, new Vector3(0, 0, 100), new Vector3(100 * side, 0, 100), new Vector3(100 * side, 0, 200));
		string first = side < 0 ? "Lefttrigger" : "Righttrigger", second = side < 0 ? "Righttrigger" : "Lefttrigger";
		p.Across(first, 80, first, 40);
		p.Across(second, 180, second, 40);
		return p.Root;
	}

	/// <summary>AI traffic under the piece's AIreferences: a light van that changes lanes with its indicators, a
	/// heavy lorry, a cop car, and an EnemyCar started by its layer-16 start trigger.</summary>
	static void Traffic(Piece p)
	{
		var traffic = p.Traffic;
		var van = AICar(p, traffic.transform, "Van", 270, 1, "AI", true).GetComponent<MovingAICar>();
		van.Startindex = 0;
		van.EndIndex = 1;
		var lorry = AICar(p, traffic.transform, "Lorry", 330, 3, "HeavyVehicle", false).GetComponent<AIenemycarcontrol>();
		lorry.index = 2;
		var copcars = Obj("Copcars", traffic.transform);
		AICar(p, copcars.transform, "Copcar", 290, 3, "AI", true).GetComponent<MovingAICar>().Startindex = 2;

		var group = Obj("EnemyGroup", p.Root.transform);
		p.Place(Box("Starttrigger", null, Vector3.zero, new Vector3(LaneWidth * 3, 12, 2), true, null, 16), 150, 2, 5).transform.parent = group.transform;
		var truck = p.Place(Obj("Truck", null, default, "LightVehicle"), 260, 3);
		truck.transform.parent = group.transform;
		var enemy = truck.AddComponent<EnemyCar>();
		enemy.isMoving = true;
		enemy.time = 10;
		enemy.Starttriggerobj = group.transform.Find("Starttrigger").gameObject;
		enemy.pathPoints = new[] { 300f, 350, 400 }.Select(s => p.Place(Obj("Point", null), s, 3).transform).ToArray();
		foreach (var point in enemy.pathPoints) point.parent = group.transform;
		enemy.Triggers = new[]
		{
			Box("Front", truck.transform, new Vector3(0, 0, 2.5f), new Vector3(1.8f, 1, 0.6f), true),
			Box("Back", truck.transform, new Vector3(0, 0, -2.5f), new Vector3(1.8f, 1, 0.6f), true),
			Box("Left", truck.transform, new Vector3(-1.1f, 0, 0), new Vector3(0.4f, 1, 4), true),
			Box("Right", truck.transform, new Vector3(1.1f, 0, 0), new Vector3(0.4f, 1, 4), true),
		};
		enemy.ExplosionEffect = Blank("Explosion", truck.transform);
		enemy.BackLight_Left = Obj("Backlight_L", truck.transform).AddComponent<Light>();
		enemy.BackLight_Right = Obj("Backlight_R", truck.transform).AddComponent<Light>();
	}

	/// <summary>A traffic car: wheels, its hit triggers (AI_Lefthit, AI_Righthit, AI_Bodyhit), a body on
	/// layer 8, indicators, a CheckAIplayers sensor and its start trigger, driving the piece's lanes.</summary>
	static GameObject AICar(Piece p, Transform parent, string name, float s, int lane, string hitTag, bool moving)
	{
		var car = p.Place(Car(name, null, Vector3.zero, "Untagged"), s, lane);
		car.transform.parent = parent;
		var t = car.transform;
		GameObject lefthit = Box("AI_Lefthit", t, new Vector3(-1.2f, 0, 0), new Vector3(0.4f, 1, 3), true, hitTag);
		GameObject righthit = Box("AI_Righthit", t, new Vector3(1.2f, 0, 0), new Vector3(0.4f, 1, 3), true, hitTag);
		GameObject bodyhit = Box("AI_Bodyhit", t, Vector3.zero, new Vector3(1.6f, 1, 4.8f), true, hitTag);
		GameObject body = Box("AI_Body", t, Vector3.zero, new Vector3(1.8f, 1.2f, 4.2f), false, null, 8);
		GameObject paint = Blank("Paint", body.transform);
		GameObject left = Blank("Indicator_L", t, new Vector3(-1, 0.5f, -2)), right = Blank("Indicator_R", t, new Vector3(1, 0.5f, -2));
		var sensor = Box("Sensor", t, new Vector3(0, 0, 5), new Vector3(1.5f, 1, 4), true);
		sensor.AddComponent<CheckAIplayers>();
		Sound(sensor, "Horn");
		GameObject start = Box("Start", t, new Vector3(0, 5, 0), new Vector3(2, 12, 1), true);
		Transform W(string n, float x, float z) => Blank(n, t, new Vector3(x, -0.3f, z)).transform;
		var sounds = Clips(name + "sound", 5);
		var materials = new[] { new Material { name = "Red" }, new Material { name = "Blue" } };
		if (moving)
		{
			var ai = car.AddComponent<MovingAICar>();
			Wheels(car, out ai.FrontLeftWheel, out ai.FrontRightWheel, out ai.RearLeftWheel, out ai.RearRightWheel);
			(ai.FrontwheelL, ai.FrontwheelR, ai.RearwheelL, ai.RearwheelR) = (W("FL", -0.9f, 1.4f), W("FR", 0.9f, 1.4f), W("RL", -0.9f, -1.4f), W("RR", 0.9f, -1.4f));
			(ai.Lefthit, ai.Righthit, ai.Bodyhit, ai.Bodyobj, ai.CarBody, ai.L_Light, ai.R_Light, ai.Starttriggerobj) = (lefthit, righthit, bodyhit, body, paint, left, right, start);
			(ai.waypointContainer, ai.Vehiclesound, ai.CarBodyMaterial, ai.Speedofvehicle) = (p.Lanes, sounds, materials, 30);
		}
		else
		{
			var ai = car.AddComponent<AIenemycarcontrol>();
			Wheels(car, out ai.FrontLeftWheel, out ai.FrontRightWheel, out ai.RearLeftWheel, out ai.RearRightWheel);
			(ai.FrontwheelL, ai.FrontwheelR, ai.RearwheelL, ai.RearwheelR) = (W("FL", -0.9f, 1.4f), W("FR", 0.9f, 1.4f), W("RL", -0.9f, -1.4f), W("RR", 0.9f, -1.4f));
			(ai.Lefthit, ai.Righthit, ai.Bodyhit, ai.Bodyobj, ai.CarBody, ai.L_Light, ai.R_Light, ai.Starttriggerobj) = (lefthit, righthit, bodyhit, body, paint, left, right, start);
			(ai.waypointContainer, ai.Vehiclesound, ai.CarBodyMaterial, ai.Speedofvehicle) = (p.Lanes, sounds, materials, 30);
		}
		return car;
	}
}
