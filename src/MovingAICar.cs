/*
 * Drives an AI traffic car along a lane of waypoints, then reacts to obstacles, triggers and hits
 * from the player. While Starttriggerobj is active, LateUpdateMe waits until the player comes
 * within 100 units. It then calls MoveAIenemyCar, which turns the wheels on, loads the lane's
 * waypoints and starts the boost, horn and player-distance timers. Each later LateUpdateMe call
 * steers and pushes the car through NavigateTowardsWaypoint. ChangeTrack moves the car from lane
 * Startindex to lane EndIndex. Applyforce throws the car aside when it is hit, and Resetcar with
 * Resetnow rebuilds the rigidbody and restores the values saved in Start.
 */
using UnityEngine;
using System.Collections;

public class MovingAICar : MonoBehaviour 
{
	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider RearLeftWheel;
	public WheelCollider RearRightWheel;
	public Transform FrontwheelL;
	public Transform FrontwheelR;
	public Transform RearwheelL;
	public Transform RearwheelR;
	/// <summary>
	/// Only the y of the rigidbody's center of mass is set from this, in Start and again in
	/// Resetnow; x and z keep their computed values.
	/// </summary>
	public float vehicleCenterOfMass;
	private float BrakePower;
	private float EngineRPM;
	/// <summary>
	/// Indexed by Startindex; the children of each entry, in hierarchy order, become the waypoint
	/// list.
	/// </summary>
	public GameObject[] waypointContainer;
	public float delay;
	public GameObject[] waypoints;
	private int currentWaypoint;
	private float inputSteer;
	private float inputTorque;
	private Rigidbody Myrigidbody;
	public bool Ismoving;
	public bool Iscop;
	public bool Istwoway;
	/// <summary>
	/// Dragvalue and Initialmass are saved in Start so that Resetnow can restore them on a new
	/// rigidbody.
	/// </summary>
	private float Dragvalue,Velocityofplayer,Distanceofplayer,Initialmass;
	private Vector3 Initialpos,Initialrot;
	public float steeringSharpness = 12.0f;
	public float Speedofvehicle = 10.0f;
	private float EngineTorque = 600.0f;
	private float MaxEngineRPM = 3000.0f;
	private float MinEngineRPM = 1000.0f;
	public GameObject Lefthit,Righthit,Bodyhit,Bodyobj;
	private Playercontrols _Playerref;
	/// <summary>
	/// Current lane index into waypointContainer; checkPlayerDistance also compares it with the
	/// lane number parsed from the player's container name.
	/// </summary>
	public int Startindex;
	/// <summary>
	/// Lane to move to; ChangeTrack caps it at 2 before using it.
	/// </summary>
	public int EndIndex = 1;
	public float ChangeTrackTime = 2.0f;
	public GameObject R_Light,L_Light;
	public float Maxspeed = 350;
	/// <summary>
	/// Defaults only; Forwardforce overwrites both from the player's speed, and Applyforce and
	/// foreceapply read them.
	/// </summary>
	private float Forwardvalue = 8;
	private float Forwarddirforce = 4500;
	public GameObject Starttriggerobj;
	public GameObject CheckAIobj;
	public GameObject CarBody;
	public Material[] CarBodyMaterial;
	public int Lengthofray = 80;
	private float Playerdistance;
	private float Initialspeed;
	private float Frontrot,Rearrot;
	private float Frontleftrot,Frontrightrot,Rearleftrot,Rearrightrot;
	public AudioClip[] Vehiclesound;
	private AudioSource Thisaudio;
	/// <summary>
	/// True from MoveAIenemyCar until Makenormalspeed; while set, LateUpdateMe adds the extra push
	/// along the car's down direction.
	/// </summary>
	private bool Isstarted;
	private bool RightIndication,LeftIndication;
	/// <summary>
	/// While Isslowdown is true, LateUpdateMe leaves drag alone so the drag of 50 from
	/// Slowdownvehicle holds.
	/// </summary>
	public bool Isslowdown,Isgrounded;
	private RaycastHit hit;
	private Vector3 pos;

	void Awake()
	{
		R_Light.SetActive(false);
		L_Light.SetActive(false);
		// LateUpdateMe, checkPlayerDistance, Applyforce and Forwardforce reach the player through
		// this reference.
		_Playerref = Playercontrols.Mee;
	}
	void OnBecameInvisible() 
	{
	}

	void OnBecameVisible()
	{
	}

	void Start()
	{
		// The renderer keeps its own material instance and only takes the main texture of a random
		// CarBodyMaterial entry; integer Random.Range excludes its upper bound, so any index from
		// 0 to Length-1 can come up.
		if(CarBodyMaterial.Length>0 && CarBody!=null)
		{
			if(CarBody.GetComponent<Renderer>())
			{
				Material DetectedMaterial = CarBody.GetComponent<Renderer>().material;
				DetectedMaterial = CarBodyMaterial[Random.Range(0,CarBodyMaterial.Length)] as Material;
				CarBody.GetComponent<Renderer>().material.mainTexture = DetectedMaterial.mainTexture;
			}
		}
		Myrigidbody = GetComponent<Rigidbody>();
		Vector3 Centertemp = GetComponent<Rigidbody>().centerOfMass;
		Centertemp.y = vehicleCenterOfMass;
		GetComponent<Rigidbody>().centerOfMass = Centertemp;
		// Resetnow restores this snapshot after it replaces the rigidbody.
		Dragvalue = Myrigidbody.drag;
		Initialmass = Myrigidbody.mass;
		Initialpos = Myrigidbody.transform.localPosition;
		Initialrot = Myrigidbody.transform.localEulerAngles;
		Initialspeed = Speedofvehicle;
		// Only the renderers of the hit helpers are switched off here; Applyforce and Resetnow
		// switch the objects themselves off and on.
		if(Lefthit.GetComponent<Renderer>())
		{
			Lefthit.GetComponent<Renderer>().enabled = false;
		}
		if(Righthit.GetComponent<Renderer>())
		{
			Righthit.GetComponent<Renderer>().enabled = false;
		}
		if(Bodyhit.GetComponent<Renderer>())
		{
			Bodyhit.GetComponent<Renderer>().enabled = false;
		}
		if(Starttriggerobj && Starttriggerobj.GetComponent<Renderer>())
		{
			Starttriggerobj.GetComponent<Renderer>().enabled = false;
			Starttriggerobj.gameObject.layer = 16;
		}
		
		// Wheels stay off, with radius 0, until MoveAIenemyCar turns them on.
		Setwheelstatus(false);
		if(transform.GetComponentInChildren<CheckAIplayers>())
		{
			CheckAIobj = transform.GetComponentInChildren<CheckAIplayers>().gameObject as GameObject;
		}
		Bodyobj.gameObject.layer = 8;
		// IgnoreLayerCollision is global, so this re-enables collisions between layers 8 and 13
		// for every object; Applyforce moves a hit body onto layer 13.
		Physics.IgnoreLayerCollision(8,13,false);
		Frontleftrot = FrontwheelL.transform.eulerAngles.y;
		Frontrightrot = FrontwheelR.transform.eulerAngles.y;
		Rearleftrot = RearwheelL.transform.eulerAngles.y;
		Rearrightrot = RearwheelR.transform.eulerAngles.y;
		if(GetComponent<AudioSource>())
		{
			Thisaudio = GetComponent<AudioSource>();
			Thisaudio.dopplerLevel = 0;
			Thisaudio.volume = 0.75f;
			Thisaudio.maxDistance = 8;
			Thisaudio.minDistance = 6;
		}
	}
	public void LateUpdateMe () 
	{
		// Nothing is steered or pushed while the car is stopped or has no rigidbody, or while
		// Time.timeScale is below 1, as in a pause or slow motion.
		if(Ismoving && Isgrounded && Myrigidbody && Time.timeScale>=1)
		{
			if(!Isslowdown)
			{
				// Drag grows with speed: at a speed of 25 the drag is 0.5.
				Myrigidbody.drag = Myrigidbody.velocity.magnitude / 50;
			}
			NavigateTowardsWaypoint();
			// inputSteer lies between -1 and 1, so with the default sharpness of 12 the steer
			// angle stays within ±12 degrees.
			FrontLeftWheel.steerAngle = steeringSharpness * inputSteer;
			FrontRightWheel.steerAngle = steeringSharpness * inputSteer;
			if(Isstarted)
			{
				// A force of mass × -7 along the car's up axis gives a downward acceleration of 7
				// relative to the car during the boost.
				Myrigidbody.AddForce(Myrigidbody.mass * transform.up * -7);
			}
		}
		// Starttriggerobj is deactivated once the start fires, so this start runs once until
		// Resetnow reactivates it.
		if(Starttriggerobj && Starttriggerobj.activeSelf && !_Playerref.Isstop)
		{
			Playerdistance = Vector3.Distance(transform.position,_Playerref.transform.position);
			if(Playerdistance < 100)
			{
				MoveAIenemyCar();
				Starttriggerobj.SetActive(false);
				// Begins 1 s after the start and repeats every 0.5 s until Resetcar or Applyforce
				// cancels it.
				InvokeRepeating("checkPlayerDistance",1,0.5f);
			}
		}
	}

	void checkPlayerDistance()
	{
		Playerdistance = Vector3.Distance(transform.position,_Playerref.transform.position);
		// The lane number is read from the characters that follow index 4 of the player's
		// container name. Hazard lights come on only when the player is within 30 units and in
		// this car's lane; int.Parse throws if those characters are not an integer.
		if(Playerdistance < 30 && Startindex == int.Parse(_Playerref._AIcar.Waypointcontainer.name.Substring(4)))
		{
			ShowLightIndication();
		}
		else
		{
			StopAllIndicators();
		}
	}

	/// <summary>
	/// Sleep clears the rigidbody's motion before the wheels come on. Speed gets +30 for 3 s, and
	/// Makenormalspeed then takes 35 off, so each start leaves the car 5 slower. Resetnow sets it
	/// back to its starting value.
	/// </summary>
	public void MoveAIenemyCar()
	{
		Myrigidbody.Sleep();
		Setwheelstatus(true);
		Ismoving = true;
		GetWaypointsAI();
		Speedofvehicle += 30;
		Maxspeed = 450;
		Invoke("Makenormalspeed",3);
		Bodyobj.layer = 8;
		Invoke("StopAllIndicators",0.5f);
		// Any pending lane change is cancelled first so that restarts don't stack them.
		CancelInvoke("ChangeTrack");
		if(Startindex != EndIndex)
		{
			Invoke("ChangeTrack",1f);
		}
		Checksound(0,true);
		// The horn interval is drawn once per start from the integers 6 to 9, because the upper
		// bound is excluded.
		InvokeRepeating("Harnnow",0,Random.Range(6,10));
		if(Thisaudio)
		{
			Thisaudio.volume = 0.75f;
		}
		// Sets the wheel collider mass to 1500 during the boost; Makenormalspeed sets it back to
		// 1000.
		Setmass(1500);
		Isstarted = true;
	}

	void Downforce()
	{
		// Levels the car's local x rotation to 0 over 0.5 s; Makenormalspeed cancels any pending
		// call.
		iTween.RotateTo(gameObject,iTween.Hash("x",0,"time",0.5,"easetype","Linear","islocal",true));
	}

	void Makenormalspeed()
	{
		CancelInvoke("Downforce");
		Maxspeed = 600;
		Speedofvehicle -= 35;
		Setmass(1000);
		Isstarted = false;
	}

	public void GetWaypointsAI()
	{
		int i = 0;
		// One-way lanes keep the child order, while two-way lanes reverse it, so four children A,
		// B, C, D become D, C, B, A and the car drives the path backwards.
		if(!Istwoway)
		{
			waypoints = new GameObject[waypointContainer[Startindex].transform.childCount];
			foreach (Transform T in waypointContainer[Startindex].transform)
			{
				waypoints[i] = T.gameObject as GameObject;
				i++;	
			}
		}
		else
		{
			waypoints = new GameObject[waypointContainer[Startindex].transform.childCount];
			i = waypoints.Length-1;
			foreach (Transform T in waypointContainer[Startindex].transform)
			{
				waypoints[i] = T.gameObject as GameObject;
				i--;	
			}
		}
		// The last index within 55 units wins, so the car resumes from the farthest nearby point
		// in the list; if none is that close, currentWaypoint keeps its old value.
		for(i = 0;i < waypoints.Length;i++)
		{
			if(Vector3.Distance(transform.position,waypoints[i].transform.position) < 55)
			{
				currentWaypoint = i;
			}
		}
	}

	void ShowRightIndication()
	{
		iTween.Stop(L_Light);
		L_Light.SetActive(false);
		R_Light.SetActive(true);
		// Alpha snaps to 1 with time 0, then a looping fade from 0 over 0.5 s makes the light
		// blink.
		iTween.FadeTo(R_Light,iTween.Hash("alpha",1,"time",0,"islocal",true));
		iTween.FadeFrom(R_Light,iTween.Hash("alpha",0,"time",0.5,"islocal",true,"looptype",iTween.LoopType.loop));
	}
	void ShowLifetIndication()
	{
		iTween.Stop(R_Light);
		R_Light.SetActive(false);
		L_Light.SetActive(true);
		iTween.FadeTo(L_Light,iTween.Hash("alpha",1,"time",0,"islocal",true));
		iTween.FadeFrom(L_Light,iTween.Hash("alpha",0,"time",0.5,"islocal",true,"looptype",iTween.LoopType.loop));
	}

	public void ShowLightIndication()
	{
		// Both lights are stopped first so they restart their blink in step.
		StopAllIndicators();
		R_Light.SetActive(true);
		L_Light.SetActive(true);
		iTween.FadeTo(R_Light,iTween.Hash("alpha",1,"time",0,"islocal",true));
		iTween.FadeFrom(R_Light,iTween.Hash("alpha",0,"time",0.5,"islocal",true,"looptype",iTween.LoopType.loop));
		iTween.FadeTo(L_Light,iTween.Hash("alpha",1,"time",0,"islocal",true));
		iTween.FadeFrom(L_Light,iTween.Hash("alpha",0,"time",0.5,"islocal",true,"looptype",iTween.LoopType.loop));
	}

	public void StopAllIndicators()
	{
		iTween.Stop(R_Light);
		iTween.Stop(L_Light);
		R_Light.SetActive(false);
		L_Light.SetActive(false);
	}

	void ChangeTrack()
	{
		if(waypointContainer[Startindex] != null)
		{
			// Lanes past index 2 can't be reached. Moving to a lower index blinks left, to a
			// higher one blinks right, and an equal index shows no light.
			if(EndIndex >2)
			{
				EndIndex = 2;
			}
			if(Startindex > EndIndex)
			{
				ShowLifetIndication();
			}
			else if(Startindex < EndIndex)
			{
				ShowRightIndication();
			}
			Startindex = EndIndex;
			// The car keeps steering along the old list until the new lane loads after
			// ChangeTrackTime. The drag of 0 lasts only until the next moving LateUpdateMe resets
			// it from the speed.
			Invoke("GetWaypointsAI",ChangeTrackTime);
			Myrigidbody.drag = 0;
		}
	}
	//collision detection
	void OnTriggerEnter(Collider col)
	{
		// Only a trigger with this exact name stops the car. Drag 10 brakes it, and the blink
		// tweens stop while the light objects stay active.
		if(col.name == "AI_TRIGGER")
		{
			CancelInvoke("ChangeTrack");
			Ismoving = false;
			Myrigidbody.drag = 10;
			iTween.Stop(R_Light);
			iTween.Stop(L_Light);
			Debug.Log("AI_TRIGGER...HIT..");
		}
	}

	void OnCollisionEnter(Collision col)
	{
		if(col.transform.tag == "Obstacle")
		{
			Ismoving = false;
			Setwheelstatus(false);
		}
	}
	/// <summary>
	/// The drag of 50 is not reset when the 3 s end; LateUpdateMe resumes speed-based drag only
	/// when Isslowdown becomes false.
	/// </summary>
	IEnumerator Slowdownvehicle()
	{
		Isslowdown = true;
		Myrigidbody.drag = 50;
		yield return new WaitForSeconds(3);
		Isslowdown = false;
	}
	///AI movement
	void NavigateTowardsWaypoint() 
	{
		// Thrust is added only below a speed of 60; a force of mass × Speedofvehicle gives an
		// acceleration equal to Speedofvehicle.
		if(Myrigidbody.velocity.magnitude < 60)
		{
			Myrigidbody.AddForce(Myrigidbody.transform.forward * Myrigidbody.mass * Speedofvehicle);
		}
		// The relative vector of the next waypoint in local space:
		Vector3 relativeWaypointPosition = transform.InverseTransformPoint(new Vector3(waypoints[currentWaypoint].transform.position.x,transform.position.y,waypoints[currentWaypoint].transform.position.z));
		// The waypoint takes the car's own height, so only the horizontal offset counts. A
		// waypoint 10 to the right and 10 ahead gives 10/14.14 ≈ 0.71, so the steer angle is about
		// 8.5 degrees at sharpness 12.
		inputSteer = relativeWaypointPosition.x / relativeWaypointPosition.magnitude;
		// A waypoint counts as reached within 30 units.
		if(relativeWaypointPosition.magnitude < 30)
		{
			currentWaypoint++;
			
			// The car stops two waypoints before the end of the list, not at the last one. A list
			// of 5 waypoints stops on reaching index 3, or at once when a lane change resumed it
			// past that index or the list has 2 or fewer entries.
			if(currentWaypoint >= waypoints.Length-2)
			{
				Ismoving = false;
				Myrigidbody.drag = 10;
				Myrigidbody.velocity = Vector3.zero;
				CancelInvoke("Checkobstacles");
				Setwheelstatus(false);
			}
		}
	}
	public void Resetcar()
	{
		// A start's pending speed revert, horn and distance check end with the reset.
		CancelInvoke("Makenormalspeed");
		CancelInvoke("Harnnow");
		CancelInvoke("checkPlayerDistance");
		// Wheels are turned off before the rigidbody goes, because Setwheelstatus does nothing
		// without one.
		Setwheelstatus(false);
		if(GetComponent<Rigidbody>())
		{
			Destroy(GetComponent<Rigidbody>());
		}
		// Destroy takes effect after the current update, so Resetnow runs 0.05 s later and then
		// adds a fresh rigidbody.
		Invoke("Resetnow",0.05f);
	}

	void Resetnow()
	{
		Lefthit.SetActive(true);
		Righthit.SetActive(true);
		Bodyhit.SetActive(true);
		
		// A new rigidbody starts with default values, so center of mass, drag and mass are
		// restored from the Start snapshot.
		if(!GetComponent<Rigidbody>())
		{
			gameObject.AddComponent<Rigidbody>();
		}
		Myrigidbody = GetComponent<Rigidbody>();
		Vector3 Centertemp = Myrigidbody.centerOfMass;
		Centertemp.y = vehicleCenterOfMass;
		Myrigidbody.centerOfMass = Centertemp;
		Myrigidbody.velocity = Vector3.zero;
		Myrigidbody.angularVelocity = Vector3.zero;
		Ismoving = false;
		Myrigidbody.transform.localPosition = Initialpos;
		Myrigidbody.transform.localEulerAngles = Initialrot;
		Myrigidbody.drag = Dragvalue;
		Myrigidbody.mass = Initialmass;
		Speedofvehicle = Initialspeed;
		Bodyobj.gameObject.layer = 8;
		// Reactivating the trigger re-arms the proximity start in LateUpdateMe.
		Starttriggerobj.SetActive(true);
		Bodyobj.transform.localEulerAngles = Vector3.zero;
		Setwheelstatus(false);
		if(CarBodyMaterial.Length>0 && CarBody!=null)
		{
			if(CarBody.GetComponent<Renderer>())
			{
				Material DetectedMaterial = CarBody.GetComponent<Renderer>().material;
				DetectedMaterial = CarBodyMaterial[Random.Range(0,CarBodyMaterial.Length)] as Material;
				CarBody.GetComponent<Renderer>().material.mainTexture = DetectedMaterial.mainTexture;
			}
		}
	}

	/// <summary>
	/// Direction chooses the reaction: 0 runs the timed foreceapply sequence with Dir picking the
	/// side, while positive and negative values launch the car and tilt its body in opposite
	/// directions. When Lefthit is tagged HeavyVehicle, only a sideways push is applied, with the
	/// opposite sign and a larger size.
	/// </summary>
	public void Applyforce(float Direction,float Dir)
	{
		Setmass(1000);
		Lefthit.SetActive(false);
		Righthit.SetActive(false);
		Bodyhit.SetActive(false);
		Ismoving = false;
		// The body moves to layer 13, which Start set to collide with layer 8.
		Bodyobj.gameObject.layer = 13;
		if(Bodyobj && _Playerref.Collisionobj)
		{
			Setwheelstatus(false);
		}
		if(Direction == 0 && Myrigidbody)
		{
			StartCoroutine(foreceapply(0,Dir));
			Checksound(1,false);
		}
		else if(Direction > 0)
		{
			if(Lefthit.transform.tag != "HeavyVehicle")
			{
				Myrigidbody.velocity = Vector3.zero;
				Myrigidbody.velocity.Normalize();
				
				Myrigidbody.AddForce(Myrigidbody.mass * 8 * Myrigidbody.transform.localPosition);
				Myrigidbody.AddForce(Myrigidbody.mass * Forwardvalue * Myrigidbody.transform.forward);
				Myrigidbody.AddForce(Myrigidbody.mass * 600 * Myrigidbody.transform.up);
				StartCoroutine(Sideforce(-500));
				iTween.RotateTo(Bodyobj.gameObject,iTween.Hash("y",30,"z",30,"time",0.25,"easetype","Linear"));
				Checkmission();
				Checksound(2,false);
			}
			else
			{
				StartCoroutine(Sideforce(700));
			}
		}
		else
		{
			if(Lefthit.transform.tag != "HeavyVehicle")
			{
				Myrigidbody.velocity = Vector3.zero;
				Myrigidbody.velocity.Normalize();
				
				Myrigidbody.AddForce(Myrigidbody.mass * 8 * Myrigidbody.transform.localPosition);
				Myrigidbody.AddForce(Myrigidbody.mass * Forwardvalue * Myrigidbody.transform.forward);
				Myrigidbody.AddForce(Myrigidbody.mass * 600 * Myrigidbody.transform.up);
				StartCoroutine(Sideforce(500));
				iTween.RotateTo(Bodyobj.gameObject,iTween.Hash("y",-30,"z",-30,"time",0.25,"easetype","Linear"));
				Checkmission();
				Checksound(2,false);
			}
			else
			{
				StartCoroutine(Sideforce(-700));
			}
		}
		if(CheckAIobj)
		{
			// Stops every pending invoke on the CheckAIplayers component.
			CheckAIobj.GetComponent<CheckAIplayers>().CancelInvoke();
		}
		CancelInvoke("Harnnow");
		CancelInvoke("checkPlayerDistance");
	}
	void Forwardforce()
	{
		float Velocityofplayernew = _Playerref.Vehicle.GetComponent<Rigidbody>().velocity.magnitude;
		// A player speed of 40 gives Forwardvalue 10 and Forwarddirforce 2000.
		Forwardvalue = Velocityofplayernew / 4;
		Forwarddirforce = Velocityofplayernew * 50;
	}

	IEnumerator foreceapply(float Direction,float Dirnew)
	{
		// The sequence cuts the speed to unit length and pushes the car up. After 0.01 s it adds a
		// forward push, and after 0.1 s a sideways push with a body roll. After another 0.25 s it
		// cuts the speed to unit length again, and 0.25 s later it stops the car.
		Myrigidbody.velocity = Myrigidbody.velocity.normalized;
		Myrigidbody.AddForce(Myrigidbody.mass * 100 * Myrigidbody.transform.up);
		yield return new WaitForSeconds(0.01f);
		Myrigidbody.AddForce(Myrigidbody.mass * Forwarddirforce * Myrigidbody.transform.forward);
		yield return new WaitForSeconds(0.1f);
		if(Dirnew > 0)
		{
			Myrigidbody.AddForce(Myrigidbody.mass * 1100 * Myrigidbody.transform.right);
			iTween.RotateTo(Bodyobj.gameObject,iTween.Hash("z",-70,"y",-60,"time",0.5,"delay",0.1,"easetype","Linear","islocal",true));
		}
		else
		{
			Myrigidbody.AddForce(Myrigidbody.mass * -1100 * Myrigidbody.transform.right);
			iTween.RotateTo(Bodyobj.gameObject,iTween.Hash("z",70,"y",60,"time",0.5,"delay",0.1,"easetype","Linear","islocal",true));
		}
		yield return new WaitForSeconds(0.25f);
		Myrigidbody.velocity = Myrigidbody.velocity.normalized;
		yield return new WaitForSeconds(0.25f);
		Myrigidbody.velocity = Vector3.zero;
	}
	IEnumerator Sideforce(float Direction)
	{
		yield return new WaitForSeconds(0.01f);
		// A positive Direction pushes the car toward its own right.
		Myrigidbody.AddForce(Myrigidbody.mass * Direction * Myrigidbody.transform.right);
	}

	void Checkobstacles()
	{
		pos = transform.position;
		// The ray starts 1 unit above the pivot and reaches 100 units forward; a stopped car of
		// either AI type ahead stops this one.
		pos.y += 1;
		if (Physics.Raycast (pos, transform.forward, out hit,100))
		{		
			if(hit.transform.GetComponent<AIenemycarcontrol>())
			{
				if(!hit.transform.GetComponent<AIenemycarcontrol>().Ismoving)
				{				
					Ismoving = false;
					Setwheelstatus(false);
				}
			}
			else if(hit.transform.GetComponent<MovingAICar>())
			{
				if(!hit.transform.GetComponent<MovingAICar>().Ismoving)
				{				
					Ismoving = false;
					Setwheelstatus(false);
				}
			}
		}
	}

	void Safetrack()
	{
	}
	public void Setwheelstatus(bool Enablestatus)
	{
		if(GetComponent<Rigidbody>())
		{
			// Isgrounded becomes true whenever a rigidbody exists, whether the wheels are being
			// turned on or off.
			Isgrounded = true;
			FrontLeftWheel.GetComponent<WheelCollider>().enabled = Enablestatus;
			FrontRightWheel.GetComponent<WheelCollider>().enabled = Enablestatus;
			RearLeftWheel.GetComponent<WheelCollider>().enabled = Enablestatus;
			RearRightWheel.GetComponent<WheelCollider>().enabled = Enablestatus;
			// Turned-off wheels also get radius 0; turned-on wheels get radius 0.75.
			float Radiustemp = 0;
			if(Enablestatus)
			{
				Radiustemp = 0.75f;
			}
			FrontLeftWheel.GetComponent<WheelCollider>().radius = Radiustemp;
			FrontRightWheel.GetComponent<WheelCollider>().radius = Radiustemp;
			RearLeftWheel.GetComponent<WheelCollider>().radius = Radiustemp;
			RearRightWheel.GetComponent<WheelCollider>().radius = Radiustemp;
			FrontLeftWheel.gameObject.layer = 14;
			FrontRightWheel.gameObject.layer = 14;
			RearLeftWheel.gameObject.layer = 14;
			RearRightWheel.gameObject.layer = 14;
			// This global setting stops layer 8 bodies from colliding with the layer 14 wheel
			// objects.
			Physics.IgnoreLayerCollision(8,14,true);
		}
	}

	/// <summary>
	/// Changes only the wheel collider masses; the rigidbody mass is left as it is.
	/// </summary>
	void Setmass(int Massvalue)
	{
		if(GetComponent<Rigidbody>())
		{
			FrontLeftWheel.GetComponent<WheelCollider>().mass = Massvalue;
			FrontRightWheel.GetComponent<WheelCollider>().mass = Massvalue;
			RearLeftWheel.GetComponent<WheelCollider>().mass = Massvalue;
			RearRightWheel.GetComponent<WheelCollider>().mass = Massvalue;
		}
	}

	void Checkmission()
	{
		// A parent whose name contains "Cop" counts as a cop hit, and any other parent counts as a
		// car hit; the car must have a parent.
		if(transform.parent.name.Contains("Cop"))
		{
			if(Missiondata.Obj)
			{
				Missiondata.Obj.Totalcophits += 1;
				Missiondata.Obj.Checkmissionstatus("Cophits");
			}
		}
		else 
		{
			if(Missiondata.Obj)
			{
				Missiondata.Obj.Totalcarhits += 1;
				Missiondata.Obj.Checkmissionstatus("Carhits");
			}
		}
	}

	void Checksound(int Clipnumber,bool Looptype)
	{
		if(Thisaudio)
		{
			Thisaudio.clip = Vehiclesound[Clipnumber] as AudioClip;
			if(!Thisaudio.isPlaying)
			{
				Thisaudio.Play();
			}
			// Looping is set after Play, and a clip that is already playing is not restarted.
			Thisaudio.loop = Looptype;
		}
	}

	public void Checkpassobjsounds(int Clipnumber)
	{
		if(CheckAIobj && CheckAIobj.GetComponent<AudioSource>() && !_Playerref.Iscrashed)
		{
			CheckAIobj.GetComponent<AudioSource>().clip = Vehiclesound[Clipnumber] as AudioClip;
			CheckAIobj.GetComponent<AudioSource>().loop = false;
			if(!CheckAIobj.GetComponent<AudioSource>().isPlaying)
			{
				CheckAIobj.GetComponent<AudioSource>().Play();
			}
		}
	}

	void Harnnow()
	{
		// Uses clip index 3, while Checksound uses 0 to 2, so Vehiclesound needs at least four
		// entries.
		Checkpassobjsounds(3);
	}

	public void Muteaudio()
	{
		iTween.AudioTo(gameObject,iTween.Hash("volume",0,"time",0.05));
	}

	public void Unmuteaudio()
	{
		// Fades the volume back to 0.75, the level Start and MoveAIenemyCar set.
		iTween.AudioTo(gameObject,iTween.Hash("volume",0.75,"time",0.25));
	}
}
