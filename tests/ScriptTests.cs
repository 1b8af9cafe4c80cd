/*
 * Checks each small scene script by loading a scene through the Game helpers, advancing simulated
 * time with Wait or Until, then asserting on the objects the script drives. Load resets
 * PlayerPrefs and the Playercontrols statics before each scene, and tests run one at a time, so no
 * test inherits a previous race's state.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>The small scripts, each in the scene where the builders put it.</summary>
public class ScriptTests
{
	[Fact]
	public void CoplightCyclesItsThreeLights()
	{
		Load("Loopscene1");
		var lights = Find("Coplights").GetComponent<coplight>();
		// At load only L1 is on; each 0.1 s step moves the lit light on by one, and the third step
		// wraps back to L1.
		Assert.Equal(new[] { true, false, false }, new[] { lights.L1, lights.L2, lights.L3 }.Select(l => l.activeSelf));
		Wait(0.1f);
		Assert.Equal(new[] { false, true, false }, new[] { lights.L1, lights.L2, lights.L3 }.Select(l => l.activeSelf));
		Wait(0.1f);
		Assert.Equal(new[] { false, false, true }, new[] { lights.L1, lights.L2, lights.L3 }.Select(l => l.activeSelf));
		Wait(0.1f);
		Assert.True(lights.L1.activeSelf);
	}

	[Fact]
	public void FingerAndArrowMoveWhileTheTutorialHoldsTheGame()
	{
		Load(Scenes.Tutorial);
		// The tutorial stops the game by setting timeScale to 0, which Until waits up to 15 s for.
		Assert.True(Until(() => Time.timeScale == 0, 15));
		var finger = Find("Finger").transform;
		var arrow = Find("Helparrow").GetComponent<Renderer>().material;
		float x = finger.localPosition.x, offset = arrow.mainTextureOffset.x;
		// Both values still change while timeScale is 0, so the finger and arrow must be driven by
		// unscaled time.
		Wait(0.25f);
		Assert.NotEqual(x, finger.localPosition.x);
		Assert.NotEqual(offset, arrow.mainTextureOffset.x);
		// Each 2 s tween slides the arrow on by 5, from where the last one left it.
		Wait(2.5f);
		// After 2.75 s in all at least one 2 s tween has finished, so the offset is at least 5;
		// the upper bound only rules out runaway growth.
		Assert.InRange(arrow.mainTextureOffset.x, 5, 50);
	}

	[Fact]
	public void WheelsShowTheSelectedCarsWheelAndSwapItsMaterial()
	{
		Load("Loopscene1");
		var wheel = Player.Vehicle.carWheels.wheels.frontLeft;
		Assert.True(wheel.Find("Wheel1").gameObject.activeSelf);
		Assert.False(wheel.Find("Wheel2").gameObject.activeSelf);
		var enable = wheel.GetComponent<Enablewheels>();
		// ChangeInvisible moves Wheel1 to layer 4 with Invisiblemat; Resetmat puts back layer 1
		// and Originalmat, and Assert.Same compares the material references.
		enable.ChangeInvisible();
		Assert.Equal(4, wheel.Find("Wheel1").gameObject.layer);
		Assert.Same(enable.Invisiblemat, wheel.Find("Wheel1").GetComponent<Renderer>().material);
		enable.Resetmat();
		Assert.Equal(1, wheel.Find("Wheel1").gameObject.layer);
		Assert.Same(enable.Originalmat, wheel.Find("Wheel1").GetComponent<Renderer>().material);
	}

	[Fact]
	public void CoinInstancePutsACoinAtItsMarker()
	{
		Load("Loopscene1");
		var marker = Find("Coinmarker");
		Assert.False(marker.GetComponent<Renderer>().enabled);
		// The spawned coin is the marker's child, also named Coinmarker, placed at the marker
		// while the marker's own renderer is off.
		var coin = marker.transform.Find("Coinmarker");
		Assert.Equal(marker.transform.position, coin.position);
		Assert.Equal("Coin", coin.tag);
	}

	[Fact]
	public void RollerPushesItsBodyForward()
	{
		Load("Loopscene1");
		var barrel = Find("Barrel").transform;
		float z = barrel.position.z;
		Wait(2);
		Assert.True(barrel.position.z > z);
		// A pause adds no push: only physics steps push it.
		var body = barrel.GetComponent<Rigidbody>();
		// Speed is read before the pause; one 0.02 s step at full speed afterwards must add under
		// 0.01, so the paused second added no push.
		float speed = body.velocity.z;
		Time.timeScale = 0;
		Wait(1);
		Time.timeScale = 1;
		Wait(0.02f);
		Assert.True(body.velocity.z - speed < 0.01f, "gained " + (body.velocity.z - speed));
	}

	[Fact]
	public void EffectRemovesItselfWhenItsParticlesAreDone()
	{
		Load("Loopscene1");
		Player.ShowHitEffect("AI_Bodyhit");
		Wait(0.1f);
		// Exactly one effect exists 0.1 s after the hit, and none is left by 1.7 s.
		Assert.Single(Object.FindObjectsOfType<WFX_AutoDestructShuriken>());
		Wait(1.6f);
		Assert.Empty(Object.FindObjectsOfType<WFX_AutoDestructShuriken>());
	}

	[Fact]
	public void DemoLobsTheBombUpAndBackWhileMovingAhead()
	{
		Load("Loopscene1");
		var thrower = Find("Bombthrower").transform;
		var bomb = Find("Bomb").transform;
		Wait(1.5f);
		// The third argument is decimal places: the bomb is near height 5 at 1.5 s and back near 0
		// at 3.1 s.
		Assert.Equal(5, bomb.localPosition.y, 1);
		Wait(1.6f);
		Assert.Equal(0, bomb.localPosition.y, 1);
		Assert.Equal(new Vector3(0, 0, 5), thrower.position);
	}

	[Fact]
	public void ChaseMovesItsCarsAndBlowsThePlayerCarOffItsPose()
	{
		Load("Loopscene1");
		var chase = Find("Chase").GetComponent<Chaseanim>();
		Wait(1.5f);
		// At 1.5 s the player car sits within 0.1 of Playerpos; 0.2 s later its body is
		// non-kinematic and moving.
		Assert.True(Vector3.Distance(chase.Playerpos.transform.position, chase.Playercar.transform.position) < 0.1f);
		Wait(0.2f);
		Assert.False(chase.Playercar.GetComponent<Rigidbody>().isKinematic);
		Assert.True(chase.Playercar.GetComponent<Rigidbody>().velocity.magnitude > 0);
	}

	[Fact]
	public void IntroCopsDriveAfterTheirDelayWithSirens()
	{
		Load("Loopscene1");
		var cop = Find("Introcop1").GetComponent<Introcop>();
		Assert.True(cop.GetComponent<AudioSource>().isPlaying);
		Assert.False(cop.Ismoving);
		Wait(1.5f);
		Assert.True(cop.Ismoving);
		Assert.True(cop.GetComponent<Rigidbody>().velocity.z > 0);
	}

	[Fact]
	public void CollisioncheckerCrashesTheCarOnAnObstacleContact()
	{
		Race();
		Player._Collsionref.GetComponent<Collider>().enabled = false;
		var wall = Find("Wall");
		// The 0.06 s wait covers the next fixed step, where the wall's contact with the car is
		// found.
		wall.transform.position = Player.transform.position;
		Wait(0.06f);
		Assert.True(Player.Iscrashed);
	}

	[Fact]
	public void CameraEasesToTheHeightAndDistanceItIsGiven()
	{
		Race();
		var cam = Playercam.Mee;
		float height = cam.Height, distance = cam.Distance;
		Playercollisions.Mee.Changecamvalues(height + 1, distance + 1);
		Wait(1);
		// Asking for one more unit of each, a second later the camera has covered between 0.3 and
		// 0.7 of it, so it eases instead of jumping.
		Assert.InRange(cam.Height, height + 0.3f, height + 0.7f);
		Assert.InRange(cam.Distance, distance + 0.3f, distance + 0.7f);
	}

	[Fact]
	public void CopHeadsForTheTurnWhileThePlayerDrifts()
	{
		Race();
		var cop = Object.FindObjectsOfType<AIcopcontrol>()[0];
		var turn = Find("Driftpoint");
		cop.Bodyhit.GetComponent<AIcarcollisions>().DriftAIobject(turn);
		// The target changes within the call, so no Wait is needed.
		Assert.Same(turn, cop.Targetobject);
	}
}
