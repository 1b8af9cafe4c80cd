// The race with the tutorial: the help page and its texts, the help triggers that Playercollisions
// names, laid along the first straight in the order a player meets them, and the tutorial's track.
using UnityEngine;
using static Build;

public static partial class Scenes
{
	static void Tutorialparts()
	{
		var help = Obj("Helppage").AddComponent<Helppage>();
		var sets = Obj("Helpsets", GameObject.Find("UI").transform, new Vector3(0, 1, 0));
		help.Allsets = sets;
		GameObject Hint(string name, string text) => Text(name, sets.transform, 0, 0, text).gameObject;
		help.Leftswipetxt = Hint("Leftswipetxt", "Swipe left to change lane");
		help.Rightswipetxt = Hint("Rightswipetxt", "Swipe right to change lane");
		help.Rightstunttxt = Hint("Rightstunttxt", "Swipe right in the air for a stunt");
		help.Leftstunttxt = Hint("Leftstunttxt", "Swipe left in the air for a stunt");
		help.Drifttxt = Hint("Drifttxt", "Press Drift");
		help.Boostertxt = Hint("Boostertxt", "Collect boosters");
		help.Useboostertxt = Hint("Useboostertxt", "Swipe up to use a booster");
		help.Usemagnettxt = Hint("Usemagnettxt", "A magnet pulls coins in");
		help.Useshieldtxt = Hint("Useshieldtxt", "A shield protects the car");
		help.Usecardamagetxt = Hint("Usecardamagetxt", "Hit cars to slow them down");
		help.Useinvisibletxt = Hint("Useinvisibletxt", "Stealth lets you pass through");
		help.Helplevelitis = Text("Helplevel", GameObject.Find("UI").transform, 0, 3, "Tutorial").gameObject;
		Button("NextBtn", help.Usecardamagetxt.transform, 5, -2);
		help.Hideall();
		OnUILayer(GameObject.Find("UI").transform);
		var finger = Blank("Finger", help.Leftswipetxt.transform);
		finger.AddComponent<Fingeranim>().Movepos = -2;
		var arrow = Blank("Helparrow", null, new Vector3(0, 0, 30));
		arrow.AddComponent<Helparrow>();

		GameObject Trigger(string name, float z) => Box(name, null, new Vector3(0, 0.5f, z), new Vector3(LaneWidth * 3 + 2, 3, 2), true);
		Trigger("Leftswipe", 40);
		Trigger("Rightswipe", 70);
		Trigger("Stuntswipe1", 100);
		Trigger("Stuntswipe2", 115);
		Trigger("Driftswipe", 180);
		Trigger("Acquirebooster", 250);
		Box("Booster", null, new Vector3(0, 0.5f, 256), new Vector3(14, 3, 1), true, "Booster");
		Trigger("Usebooster", 270);
		Trigger("Acquiremagnet", 282);
		Box("Magnet", null, new Vector3(0, 0.5f, 287), new Vector3(14, 3, 1), true, "Magnet");
		Trigger("Acquireshield", 297);
		Box("Shield", null, new Vector3(0, 0.5f, 302), new Vector3(14, 3, 1), true, "Shield");
		Trigger("Acquireinvisible", 314);
		Box("Invisible", null, new Vector3(0, 0.5f, 319), new Vector3(14, 3, 1), true, "Invisible");
		// The tutorial's own track. Playercollisions moves the car to lane 3 8 s after the first lane
		// trigger, near the 360th unit: its straights are 600 long, so the car is in lane 3 before the
		// lanes end, and its first bend turns right, as a car leaves a bend a little off its lane on
		// the side the bend turns to (after a left bend it touches lane 2's trigger too, which wins).
		var loop = GameObject.Find("Loopmanager").GetComponent<Loopmanager>();
		loop.Loopstring = "T1S1,T1R1,T1S1,T1L1";
		Object.Destroy(loop.BeachStraight[0]);
		loop.BeachStraight = new[] { Straight(600) };
		// The car-hit step rides on the heavy traffic car of every straight.
		var lorry = loop.BeachStraight[0].transform.Find("Traffic/Lorry");
		Box("Carhithelp", lorry, new Vector3(0, 0, -8), new Vector3(LaneWidth * 3 + 2, 3, 2), true);
	}
}
