/*
 * An AI traffic car waits with its wheels collapsed until the player comes within 100 units while
 * its start trigger is active, then drives along a chosen waypoint lane. Another script must call
 * LateUpdateMe every frame; that call pushes the body forward, steers toward the current waypoint
 * and starts the car when the player is near. Triggers, collisions and forward raycasts stop or
 * brake the car by clearing Ismoving and disabling the wheel colliders. Applyforce handles being
 * hit: it knocks the car away, reports the hit to Missiondata and cancels its timers. Resetcar
 * destroys the Rigidbody, and Resetnow adds a new one 0.05 s later and restores the spawn state.
 */
using UnityEngine;
using System.Collections;

public class AIenemycarcontrol : MonoBehaviour {
	public WheelCollider FrontLeftWheel,FrontRightWheel,RearLeftWheel,RearRightWheel;
	public Transform FrontwheelL,FrontwheelR,RearwheelL,RearwheelR;
	/// <summary>
	/// inputSteer stays between -1 and 1, so steeringSharpness is the largest front steer angle in
	/// degrees. vehicleCenterOfMass replaces only the y of the Rigidbody's center of mass.
	/// </summary>
	public float steeringSharpness=12f,vehicleCenterOfMass;
	private float BrakePower;
	public float Speedofvehicle=10f;
	private float EngineRPM;
	private float EngineTorque=600f;
	private float MaxEngineRPM=3000f,MinEngineRPM=1000f;
	public float Ischeckraylength=30f;
	private float Maxspeed=350f;
	private float Forwardvalue=8f,Forwarddirforce=4500f;
	/// <summary>
	/// Each entry is a lane whose child transforms are its waypoints in order; index selects the
	/// lane that GetWaypointsAI reads.
	/// </summary>
	public GameObject[] waypointContainer;
	public float delay;
	public GameObject[] waypoints;
	private int currentWaypoint=0;
	private float inputSteer=0,inputTorque=0;
	private Rigidbody Myrigidbody;
	/// <summary>
	/// When Istwoway is set, GetWaypointsAI reverses the child order, so the car drives the lane
	/// backwards.
	/// </summary>
	public bool Ismoving,Iscop,Istwoway;
	private float Dragvalue,Velocityofplayer,Distanceofplayer,Initialmass;
	/// <summary>
	/// These hold the local pose captured in Start, which Resetnow restores.
	/// </summary>
	private Vector3 Initialpos,Initialrot;
	public GameObject Lefthit,Righthit,Bodyhit,Bodyobj;
	private Playercontrols _Playerref;
	public GameObject Starttriggerobj;
	/// <summary>
	/// Length of the two side-offset rays that Safetrack casts.
	/// </summary>
	public int Lengthofray=120;
	public bool Istrackchage;
	public GameObject CheckAIobj;
	public GameObject CarBody;
	public Material[] CarBodyMaterial;
	private float Playerdistance;
	public GameObject L_Light,R_Light;
	private float Initialspeed;
	public bool Ishelpobj;
	private float Frontrot,Rearrot,Frontleftrot,Frontrightrot,Rearleftrot,Rearrightrot;
	public AudioClip[] Vehiclesound;
	private AudioSource Thisaudio;
	private bool Isstarted;
	/// <summary>
	/// Lane index into waypointContainer. checkPlayerDistance also compares it with the player's
	/// lane number.
	/// </summary>
	public int index;
	/// <summary>
	/// Setwheelstatus sets this to true whenever a Rigidbody exists, and driving in LateUpdateMe
	/// needs it.
	/// </summary>
	public bool Isgrounded;
	private bool Isreverse;
	private RaycastHit hit;
	private Vector3 pos;
	/// <summary>
	/// While true, LateUpdateMe leaves the drag set by Slowdownvehicle instead of recomputing it
	/// from speed.
	/// </summary>
	public bool Isslowdown;
	private float Assigndrag;
	private void Awake(){
		if(R_Light!=null && L_Light!=null){
		R_Light.SetActive(false);
		L_Light.SetActive(false);
		}
		// The player reference comes from the static Playercontrols.Mee. Later methods dereference
		// it without a null check.
		_Playerref=Playercontrols.Mee;
	}
	private void OnBecameInvisible(){
	}
	private void OnBecameVisible() {
	}
	void Start () {
		// Picks a random entry of CarBodyMaterial and copies only its mainTexture onto the body's
		// material, so the shader and other material settings stay as they are.
		if(CarBodyMaterial.Length>0 && CarBody!=null){
		if(CarBody.GetComponent<Renderer>()){
		Material _Tempmat=CarBody.GetComponent<Renderer>().material;
		_Tempmat=CarBodyMaterial[Random.Range(0,CarBodyMaterial.Length)];
		CarBody.GetComponent<Renderer>().material.mainTexture=_Tempmat.mainTexture;
		}
		}
		Myrigidbody=GetComponent<Rigidbody>();
		Vector3 Tempvec=GetComponent<Rigidbody>().centerOfMass;
		Tempvec.y=vehicleCenterOfMass;
		GetComponent<Rigidbody>().centerOfMass=Tempvec;
		Dragvalue=(float) Myrigidbody.drag;
		Initialmass=(float) Myrigidbody.mass;
		Initialpos=Myrigidbody.transform.localPosition;
		Initialrot=Myrigidbody.transform.localEulerAngles;
		// The hit zones keep their colliders and only stop rendering. Applyforce deactivates them
		// and Resetnow reactivates them.
		Lefthit.GetComponent<Renderer>().enabled=false;
		Righthit.GetComponent<Renderer>().enabled=false;
		Bodyhit.GetComponent<Renderer>().enabled=false;
		if(Starttriggerobj && Starttriggerobj.GetComponent<Renderer>()){
		Starttriggerobj.GetComponent<Renderer>().enabled=false;
		Starttriggerobj.gameObject.layer=16;
		}
		// The car starts with disabled, zero-radius wheels and rests on its body until
		// MoveAIenemyCar enables them.
		Setwheelstatus(false);
		if(transform.GetComponentInChildren<CheckAIplayers>()){
		CheckAIobj=transform.GetComponentInChildren<CheckAIplayers>().gameObject;
		}
		// Saved for Resetnow, because MoveAIenemyCar and Makenormalspeed change Speedofvehicle.
		Initialspeed=Speedofvehicle;
		Frontleftrot=FrontwheelL.transform.eulerAngles.y;
		Frontrightrot=FrontwheelR.transform.eulerAngles.y;
		Rearleftrot=RearwheelL.transform.eulerAngles.y;
		Rearrightrot=RearwheelR.transform.eulerAngles.y;
		// Doppler is off and the min and max distances are 6 and 8, so the car is audible only
		// close by.
		if(GetComponent<AudioSource>()){
		Thisaudio=GetComponent<AudioSource>();
		Thisaudio.dopplerLevel=0f;
		Thisaudio.volume=0.75f;
		Thisaudio.maxDistance=8f;
		Thisaudio.minDistance=6f;
		}
	}
	public void LightIndication () {
		if (R_Light != null && L_Light != null) {
			R_Light.SetActive(true);
			L_Light.SetActive(true);
			
			// FadeTo with time 0 sets the alpha to 1 at once. The looping FadeFrom that follows
			// fades in from 0 every 0.5 s, which makes the light blink.
			iTween.FadeTo(L_Light, iTween.Hash(
				"alpha", 1, "time", 0, "islocal", true));
			iTween.FadeFrom(L_Light, iTween.Hash(
				"alpha", 0, "time", 0.5, "islocal", true, "looptype", iTween.LoopType.loop));
			
			iTween.FadeTo(R_Light, iTween.Hash(
				"alpha", 1, "time", 0, "islocal", true));
			iTween.FadeFrom(R_Light, iTween.Hash(
				"alpha", 0, "time", 0.5, "islocal", true, "looptype", iTween.LoopType.loop));
		}
	}
	public void StopAllIndicators () {
		if (R_Light != null && L_Light != null) {
			
			// The looping tweens are stopped before the lights are hidden, so that no fade keeps
			// running on them.
			iTween.Stop(R_Light);
			iTween.Stop(L_Light);
			R_Light.SetActive(false);
			L_Light.SetActive(false);
		}
	}
	/// <summary>
	/// Unity does not call this method by name. Another script must call it each frame.
	/// </summary>
	public void LateUpdateMe(){
		if(Ismoving && Isgrounded){
			// Driving is skipped whenever timeScale is below 1, for example while paused or in
			// slow motion.
			if(Myrigidbody && Time.timeScale>=1){
				if(!Isslowdown)
				{
					// Drag grows with speed. For example, 25 m/s gives a drag of 0.5, which limits
					// how fast the forward push can accelerate the car.
					Myrigidbody.drag=Myrigidbody.velocity.magnitude/50;
				}
				NavigateTowardsWaypoint();
				FrontLeftWheel.steerAngle = steeringSharpness * inputSteer;
				FrontRightWheel.steerAngle = steeringSharpness * inputSteer;
				if(Isstarted){
					// During the start boost, an extra downward force of 7 times the mass presses
					// the car onto the road.
					Myrigidbody.AddForce(Myrigidbody.mass * transform.up* -7f);
				}
			}
		}
		// An active start trigger means the car has not started yet. Hiding the trigger makes the
		// start run once per reset, and after 1 s the distance check repeats every 0.5 s.
		if(Starttriggerobj && Starttriggerobj.activeSelf){
			if(!_Playerref.Isstop){
			Playerdistance=Vector3.Distance(transform.position,_Playerref.transform.position);
			if(Playerdistance<100f){
			MoveAIenemyCar();
			Starttriggerobj.SetActive(false);
			InvokeRepeating("checkPlayerDistance", 1f, 0.5f);
			}
			}
		}
	}

	void checkPlayerDistance()
	{
		Playerdistance=Vector3.Distance(transform.position,_Playerref.transform.position);
		// Everything after the first four characters of the player's lane container name is parsed
		// as an integer, minus one. For example, a suffix of 3 matches index 2. A non-numeric
		// suffix throws a FormatException.
		if (Playerdistance < 30f && index == int.Parse(_Playerref._AIcar.Waypointcontainer.name.Substring(4))-1) {
			LightIndication();
		}else{
			StopAllIndicators();
		}
	}
	public void MoveAIenemyCar(){
		// Wakes the car: enables the wheels, loads the lane and applies a speed boost that
		// Makenormalspeed later reverts.
		Myrigidbody.Sleep();
		Setwheelstatus(true);
		Bodyobj.layer=8;
		Ismoving=true;
		Isslowdown=false;
		GetWaypointsAI();
		// The boost adds 30, and Makenormalspeed removes 35 after 3 s. A speed of 10 becomes 40
		// and then 5. Cars marked Ishelpobj keep the boost.
		Speedofvehicle+=30f;
		Maxspeed=450f;
		if(!Ishelpobj){
		Invoke("Makenormalspeed",3f);
		}
		Checksound(0,true);
		// The integer Random.Range has an exclusive upper bound, so the horn repeats every 6 to 9
		// seconds.
		InvokeRepeating("Harnnow",0f,Random.Range(6,10));
		if(Thisaudio){
		Thisaudio.volume=0.75f;
		}
		// Wheel mass is 1500 during the boost and 1000 afterwards.
		Setmass(1500);
		Isstarted=true;
		
	}
	private void Downforce(){
		iTween.RotateTo(gameObject,iTween.Hash("x", 0,"time",0.5,"easetype","Linear","islocal", true));
	}
	private void Makenormalspeed(){
		CancelInvoke("Downforce");
		Maxspeed=600f;
		Speedofvehicle-=35f;
		Setmass(1000);
		Isstarted=false;
	}
	public void GetWaypointsAI(){
		currentWaypoint=0;
		int i=0;
		// A one-way lane copies the children in order. A two-way lane fills the array from the
		// end, so its first waypoint is the last child.
		if(!Istwoway){
			waypoints=new GameObject[waypointContainer[index].transform.childCount];
			foreach (Transform tran in waypointContainer[index].transform) {
				waypoints[i]=tran.gameObject;
				i++;
			}
		}else{
			waypoints=new GameObject[waypointContainer[index].transform.childCount];
			i=waypoints.Length-1;
			foreach (Transform tran in waypointContainer[index].transform) {
				waypoints[i]=tran.gameObject;
				i--;
			}
		}
		// Sets currentWaypoint to the last waypoint, in array order, within 55 units, so the car
		// joins the lane midway. If none is that close, it starts at 0.
		for (int j=0;j<waypoints.Length;j++){
			if(Vector3.Distance(transform.position,waypoints[j].transform.position)<55f){
				currentWaypoint=j;
			}
		}
		Setwheelstatus(true);
		
	}
	private void NextTrack(){
		index++;
		// Moves on to the next lane, reloads its waypoints, resumes driving and clears the braking
		// drag.
		if(waypointContainer[index]!=null){
		GetWaypointsAI();
		Ismoving=true;
		Myrigidbody.drag=0;
		}
	}
	private void ChangeTrack(){
		index=Random.Range(0,waypointContainer.Length);
		// A null lane entry leaves index changed but keeps the old waypoints.
		if(waypointContainer[index]!=null){
		GetWaypointsAI();
		}
	}
	
	void OnTriggerEnter(Collider col){
		// An AI_TRIGGER stops the car and brakes it with a drag of 10. A ramp start also collapses
		// the wheels.
		if(col.name=="AI_TRIGGER"){
		Ismoving=false;
		Myrigidbody.drag=10;
		}
		if(col.transform.tag=="Rampbegin"){
		Ismoving=false;
		Setwheelstatus(false);
		}
	}
	void OnCollisionEnter(Collision col){
		// An obstacle sets reverse for 3 s and stops the car. Reverse pushes only take effect once
		// NavigateTowardsWaypoint runs again.
		if(col.transform.tag=="Obstacle"){
		Isreverse=true; 
		Invoke("Isreversefalse",3f);
		Ismoving=false;
		Setwheelstatus(false);
		}else if(col.transform.name=="AI_Body"|| col.transform.tag=="AI"){
		if(col.transform.GetComponent<AIenemycarcontrol>() && !col.transform.GetComponent<AIenemycarcontrol>().Ismoving){
		Ismoving=false;
		Setwheelstatus(false);
		}else{
			if(col.transform.parent && col.transform.parent.GetComponent<AIenemycarcontrol>() && !col.transform.parent.GetComponent<AIenemycarcontrol>().Ismoving){
				Ismoving=false;
				Setwheelstatus(false);
			}
		}
		}
		// The same rule applies to MovingAICar traffic.
		if(col.transform.name=="AI_Body"|| col.transform.tag=="AI"){
		if(col.transform.GetComponent<MovingAICar>() && !col.transform.GetComponent<MovingAICar>().Ismoving){
		Ismoving=false;
		Setwheelstatus(false);
		}else{
			if(col.transform.parent && col.transform.parent.GetComponent<MovingAICar>() && !col.transform.parent.GetComponent<MovingAICar>().Ismoving){
				Ismoving=false;
				Setwheelstatus(false);
			}
		}
		}
	}
	void OnCollisionExit(Collision col){
	}
	void Checkstop(){
		RaycastHit hit;
		Vector3 pos=transform.position;
		pos.y+=1f;
		// The ray starts 1 unit up. Any AI-tagged car ahead within Ischeckraylength stops this
		// car, and a car that is still moving also triggers the drag brake.
		if(Physics.Raycast(pos,transform.forward,out hit,Ischeckraylength)){
		if(hit.transform!=null && hit.transform.tag=="AI"){
		if(hit.transform.GetComponent<AIenemycarcontrol>() && !hit.transform.GetComponent<AIenemycarcontrol>().Ismoving){ 
			if(Ismoving){
				Ismoving=false;
				Setwheelstatus(false);
			}
		}else if(hit.transform.GetComponent<MovingAICar>() && !hit.transform.GetComponent<MovingAICar>().Ismoving){ 
			if(Ismoving){
			Ismoving=false;
			Setwheelstatus(false);
			}
		}
		if(hit.transform.GetComponent<AIenemycarcontrol>() && hit.transform.GetComponent<AIenemycarcontrol>().Ismoving){
			if(Ismoving){
				Ismoving=false;
				Setwheelstatus(false);
				StopCoroutine("Slowdownvehicle");
				StartCoroutine(Slowdownvehicle());
			}
		}else if(hit.transform.GetComponent<MovingAICar>() && hit.transform.GetComponent<MovingAICar>().Ismoving){ 
			if(Ismoving){
			Ismoving=false;
			Setwheelstatus(false);
			StopCoroutine("Slowdownvehicle");
			StartCoroutine(Slowdownvehicle());
			}
		}
		}
		}
	}
	private void Isreversefalse(){
		Isreverse=false;
	}
	void NavigateTowardsWaypoint(){
		// The car is pushed only below 50 m/s. Reverse uses a sixth of the force; for example,
		// mass 1000 and speed 10 give 10000 forward or about 1667 backward.
		if(Myrigidbody.velocity.magnitude<50f){
		if(Isreverse){
		Myrigidbody.AddForce(-Myrigidbody.transform.forward * Myrigidbody.mass* Speedofvehicle/6);
		}else{
		Myrigidbody.AddForce(Myrigidbody.transform.forward * Myrigidbody.mass* Speedofvehicle);
		}
		}
		// The waypoint is moved to the car's own height, so slopes do not change the steering.
		Vector3 localWaypointPosition = transform.InverseTransformPoint(new Vector3(waypoints[currentWaypoint].transform.position.x, transform.position.y, waypoints[currentWaypoint].transform.position.z));
		// Lateral offset over distance. A waypoint 10 right and 30 ahead gives 10/31.6 ≈ 0.32,
		// which is about 3.8° at sharpness 12.
		inputSteer = localWaypointPosition.x / localWaypointPosition.magnitude;
		// The car advances within 30 units of the waypoint. At the last waypoint it keeps aiming
		// at that one.
		if(localWaypointPosition.magnitude<30f){
		if(currentWaypoint<waypoints.Length-1){
		currentWaypoint++;
		}
		}
		
	}
	public void Resetcar(){
		// A start's pending speed revert, horn and distance check end with the reset.
		CancelInvoke("Makenormalspeed");
		CancelInvoke("Harnnow");
		CancelInvoke("checkPlayerDistance");
		// The wheels are collapsed while the Rigidbody still exists, because Setwheelstatus does
		// nothing without one.
		Setwheelstatus(false);
		if(GetComponent<Rigidbody>()){
		Destroy(GetComponent<Rigidbody>());
		}
		// Destroy takes effect at the end of the frame, so Resetnow runs 0.05 s later, when the
		// old body is gone.
		Invoke("Resetnow",0.05f);
	}
	private void Resetnow(){
		if(!GetComponent<Rigidbody>()){
		gameObject.AddComponent<Rigidbody>();
		Myrigidbody=GetComponent<Rigidbody>();
		}
		// The new body needs the center-of-mass offset applied again.
		Myrigidbody=GetComponent<Rigidbody>();
		Vector3 Tempvec=Myrigidbody.centerOfMass;
		Tempvec.y=vehicleCenterOfMass;
		Myrigidbody.centerOfMass=Tempvec;
		Myrigidbody.velocity=Vector3.zero;
		Myrigidbody.angularVelocity=Vector3.zero;
		Ismoving=false;
		Myrigidbody.transform.localPosition=Initialpos;
		Myrigidbody.transform.localEulerAngles=Initialrot;
		Myrigidbody.drag=0;
		Myrigidbody.mass=Initialmass;
		Speedofvehicle=Initialspeed;
		Lefthit.SetActive(true);
		Righthit.SetActive(true);
		Bodyhit.SetActive(true);
		Bodyobj.gameObject.layer=8;
		// Reactivating the start trigger re-arms the proximity start in LateUpdateMe.
		Starttriggerobj.SetActive(true);
		Bodyobj.transform.localEulerAngles=Vector3.zero;
		FrontLeftWheel.radius=0f;
		FrontRightWheel.radius=0f;
		RearLeftWheel.radius=0f;
		RearRightWheel.radius=0f;
		Setwheelstatus(false);
		// Each reset gives the car a new random body texture.
		if(CarBodyMaterial.Length>0 && CarBody!=null){
		if(CarBody.GetComponent<Renderer>()){
		Material _Tempmat=CarBody.GetComponent<Renderer>().material;
		_Tempmat=CarBodyMaterial[Random.Range(0,CarBodyMaterial.Length)];
		CarBody.GetComponent<Renderer>().material.mainTexture=_Tempmat.mainTexture;
		}
		}
	}
	/// <summary>
	/// A Direction of 0 is a head-on hit, which runs foreceapply with Dir choosing the side. A
	/// positive or negative Direction is a side hit that lifts the car, pushes it sideways and
	/// tilts the body by 30°. If Lefthit is tagged HeavyVehicle, only a 700 side push in the other
	/// direction is applied.
	/// </summary>
	public void Applyforce(float Direction,float Dir){
		Setmass(1000);
		Lefthit.SetActive(false);
		Righthit.SetActive(false);
		Bodyhit.SetActive(false);
		Ismoving=false;
		// Layer 13 takes the wrecked body off the driving layer 8, and Resetnow puts it back.
		Bodyobj.gameObject.layer=13;
		Setwheelstatus(false);
		// Must run before the forces, because it sets Forwardvalue and Forwarddirforce from the
		// player's speed.
		Forwardforce();
		if(Direction==0 && Myrigidbody){
		StartCoroutine(foreceapply(0,Dir));
		Checksound(1,false);
		}else if(Direction>0){
			if(Lefthit.transform.tag!="HeavyVehicle"){
			Myrigidbody.AddForce(Myrigidbody.mass * 8f * (Myrigidbody.transform.localPosition)); 
			Myrigidbody.AddForce(Myrigidbody.mass * Forwardvalue * (Myrigidbody.transform.forward)); 
			Myrigidbody.AddForce(Myrigidbody.mass * 600f * (Myrigidbody.transform.up)); 
			StartCoroutine(Sideforce(-500));
			iTween.RotateTo(Bodyobj.gameObject,iTween.Hash("y",30,"z",30,"time",0.25,"easetype","Linear"));
			// Only side hits on non-heavy vehicles count toward mission totals.
			Checkmission();
			Checksound(2,false);
			}else{
				StartCoroutine(Sideforce(700));
			}
		}else{
			if(Lefthit.transform.tag!="HeavyVehicle"){
			Myrigidbody.AddForce(Myrigidbody.mass * 8f * (Myrigidbody.transform.localPosition));  
			Myrigidbody.AddForce(Myrigidbody.mass * Forwardvalue* (Myrigidbody.transform.forward)); 
			Myrigidbody.AddForce(Myrigidbody.mass * 600f * (Myrigidbody.transform.up)); 
			StartCoroutine(Sideforce(500));
			iTween.RotateTo(Bodyobj.gameObject,iTween.Hash("y",-30,"z",-30,"time",0.25,"easetype","Linear"));
			Checkmission();
			Checksound(2,false);
			}else{
				StartCoroutine(Sideforce(-700));
			}
		}
		// Also cancels every pending Invoke on the child CheckAIplayers.
		if(CheckAIobj){
		CheckAIobj.GetComponent<CheckAIplayers>().CancelInvoke();
		}
		StopAllIndicators();
		CancelInvoke("Harnnow");
		CancelInvoke("checkPlayerDistance");
	}
	private void Forwardforce(){
		// A player speed of 40 gives Forwardvalue 10 and Forwarddirforce 2000.
		float Tempvalue=_Playerref.Vehicle.GetComponent<Rigidbody>().velocity.magnitude;
		Forwardvalue=Tempvalue/4;
		Forwarddirforce=Tempvalue*50;
	}
	/// <summary>
	/// The sequence is a lift, then a forward shove, then a sideways throw with a ±70° roll. After
	/// 0.25 s the speed is cut to 1 m/s, and 0.25 s later the car stops.
	/// </summary>
	private IEnumerator foreceapply(float Direction, float Dirnew){
		Myrigidbody.drag=0;
		Myrigidbody.AddForce(Myrigidbody.mass * 100f * (Myrigidbody.transform.up)); 
		yield return new WaitForSeconds(0.01f);
		Myrigidbody.AddForce(Myrigidbody.mass * Forwarddirforce * (Myrigidbody.transform.forward)); 
		yield return new WaitForSeconds(0.1f);
		if(Dirnew>0){
		Myrigidbody.AddForce(Myrigidbody.mass * 1100f * (Myrigidbody.transform.right)); 
		iTween.RotateTo(Bodyobj.gameObject,iTween.Hash("z",-70,"y",-60,"time",0.5,"delay",0.1,"easetype","Linear","islocal", true));
		}else{
		Myrigidbody.AddForce(Myrigidbody.mass * -1100f * (Myrigidbody.transform.right)); 
		iTween.RotateTo(Bodyobj.gameObject,iTween.Hash("z",70,"y",60,"time",0.5,"delay",0.1,"easetype","Linear","islocal", true));
		}
		yield return new WaitForSeconds(0.25f);
		Myrigidbody.velocity=Myrigidbody.velocity.normalized;
		yield return new WaitForSeconds(0.25f);
		Myrigidbody.velocity=Vector3.zero;
	}
	private IEnumerator Sideforce(float Direction){
		// The short wait applies the push after the forces applied in the same call. The push is
		// skipped if Resetcar has destroyed the Rigidbody.
		yield return new WaitForSeconds(0.01f);
		if(Myrigidbody){
		Myrigidbody.AddForce(Myrigidbody.mass	* Direction * (Myrigidbody.transform.right)); 
		}
	}
	void Checkobstacles(){
		pos=transform.position;
		pos.y+=1f;
		// Any hit that is not Ground within 100 units makes Safetrack try a lane change.
		if(Physics.Raycast(pos,transform.forward,out hit,100)){
				if(hit.transform!=null && hit.transform.tag!="Ground"){
					Safetrack();
				}
			}
		// Within 20 units, the car copies the reversing of a reversing car ahead and restarts its
		// own 3 s timer. It brakes behind a moving car and stops behind a stopped one.
		if(Physics.Raycast(pos,transform.forward,out hit,20)){
		if(hit.transform.GetComponent<AIenemycarcontrol>()){
		if(hit.transform.GetComponent<AIenemycarcontrol>().Ismoving){
		if(hit.transform.GetComponent<AIenemycarcontrol>().Isreverse){
		Isreverse=true;
		CancelInvoke("Isreversefalse");
		Invoke("Isreversefalse",3f);
		}else{
		StartCoroutine(Slowdownvehicle());
		}
		}else if(!hit.transform.GetComponent<AIenemycarcontrol>().Ismoving){
		Ismoving=false;
		Setwheelstatus(false);
		}
		}else if(hit.transform.GetComponent<MovingAICar>()){
		if(hit.transform.GetComponent<MovingAICar>().Ismoving){
		StartCoroutine(Slowdownvehicle());
		}else if(!hit.transform.GetComponent<MovingAICar>().Ismoving){
		Ismoving=false;
		Setwheelstatus(false);
		}
		}
		}
	}
	private void Safetrack(){
	CancelInvoke("ChangeTrack");
	// The two origins are offset 5 units along world x, not the car's right. A hit tagged Ground
	// counts as free road.
	Vector3 Tempvec=pos;
	Tempvec.x=pos.x-5;
	Vector3 Tempvec1=pos;
	Tempvec1.x=pos.x+5;
	// The x-5 ray is tried first unless on lane 0, and the x+5 ray unless on the last lane. For
	// example, with 3 lanes on index 2, a Ground hit on the x-5 ray gives index 1. If no rule
	// matches, index stays the same.
	if(Physics.Raycast(Tempvec,transform.forward,out hit,Lengthofray) && index!=0 ){
		if(index==waypointContainer.Length-1){
			if(hit.transform==null || (hit.transform!=null && hit.transform.tag=="Ground")){
					index--;
			}else{
				index=0;
			}
		}else{
			if(hit.transform==null || (hit.transform!=null && hit.transform.tag=="Ground")){
				index=0;
			}else if(Physics.Raycast(Tempvec1, transform.forward, out hit,Lengthofray)){
					if(hit.transform==null || (hit.transform!=null && hit.transform.tag=="Ground")){
						index=waypointContainer.Length-1;
					}
			}
			}
		}
	else{
		if(Physics.Raycast(Tempvec1, transform.forward, out hit,Lengthofray) && index!=waypointContainer.Length-1){
			if (index == 0) {
				if(hit.transform==null || (hit.transform!=null && hit.transform.tag=="Ground")){
				index++;
				}else{
				index=waypointContainer.Length-1;
				}
			}else{
			if(hit.transform==null || (hit.transform!=null && hit.transform.tag=="Ground")){
				index--;
			}else if(Physics.Raycast(Tempvec,transform.forward,out hit,Lengthofray)){
					if(hit.transform==null || (hit.transform!=null && hit.transform.tag=="Ground")){
					index = 0;
					}
					}
				}
			}
		}
		// The waypoints are reloaded even when index is unchanged, which re-picks the nearest
		// waypoint.
		GetWaypointsAI();
	}
	/// <summary>
	/// A drag of 50 for 3 s. Afterwards, LateUpdateMe goes back to drag based on speed.
	/// </summary>
	private IEnumerator Slowdownvehicle(){
		Isslowdown=true;
		Myrigidbody.drag=50;
		yield return new WaitForSeconds(3);
		Isslowdown=false;
	}
	private void Makeitzero(int newvalue){
		Assigndrag=newvalue;
	}
	/// <summary>
	/// Does nothing without a Rigidbody. Enabled wheels get radius 0.75 and disabled ones get 0.
	/// </summary>
	public void Setwheelstatus(bool Enablestatus){
		if(GetComponent<Rigidbody>()){
			Isgrounded=true;
			FrontLeftWheel.GetComponent<WheelCollider>().enabled=Enablestatus;
			FrontRightWheel.GetComponent<WheelCollider>().enabled=Enablestatus;
			RearLeftWheel.GetComponent<WheelCollider>().enabled=Enablestatus;
			RearRightWheel.GetComponent<WheelCollider>().enabled=Enablestatus;
			float Tempfloat;
			if(Enablestatus){
			Tempfloat=0.75f;
			}else{
			Tempfloat=0f;
			}
			FrontLeftWheel.GetComponent<WheelCollider>().radius=Tempfloat;
			FrontRightWheel.GetComponent<WheelCollider>().radius=Tempfloat;
			RearLeftWheel.GetComponent<WheelCollider>().radius=Tempfloat;
			RearRightWheel.GetComponent<WheelCollider>().radius=Tempfloat;
			FrontLeftWheel.gameObject.layer=14;
			FrontRightWheel.gameObject.layer=14;
			RearLeftWheel.gameObject.layer=14;
			RearRightWheel.gameObject.layer=14;
			// This setting is global, so nothing on layer 8, including the body, collides with
			// anything on wheel layer 14.
			Physics.IgnoreLayerCollision(8,14, true);
		}
	}
	private void Setmass(int Massvalue){
		if(GetComponent<Rigidbody>()){
			FrontLeftWheel.GetComponent<WheelCollider>().mass=Massvalue;
			FrontRightWheel.GetComponent<WheelCollider>().mass=Massvalue;
			RearLeftWheel.GetComponent<WheelCollider>().mass=Massvalue;
			RearRightWheel.GetComponent<WheelCollider>().mass=Massvalue;
		}
	}
	private void Checkmission(){
		// Needs a parent. A parent name containing "Cop" counts as a cop hit, and any other name
		// counts as a car hit.
		if(transform.parent.name.Contains("Cop")){
			if(Missiondata.Obj){
			Missiondata.Obj.Totalcophits+=1;
			Missiondata.Obj.Checkmissionstatus("Cophits");
			}
		}else{
			if(Missiondata.Obj){
			Missiondata.Obj.Totalcarhits+=1;
			Missiondata.Obj.Checkmissionstatus("Carhits");
			}
		}
	}
	private void Checksound(int Clipnumber,bool Looptype){
		if(Thisaudio){
		// Clip 0 loops from the start, 1 plays on a head-on hit and 2 on a side hit. A clip
		// already playing is not restarted.
		Thisaudio.clip=Vehiclesound[Clipnumber];
		if(!Thisaudio.isPlaying){
		Thisaudio.Play();
		}
		Thisaudio.loop=Looptype;
		}
	}
	public void Checkpassobjsounds(int Clipnumber){
		// Plays on the CheckAIplayers child's AudioSource, not this car's own, and is skipped
		// after the player has crashed.
		if(CheckAIobj && CheckAIobj.GetComponent<AudioSource>() && !_Playerref.Iscrashed){
		CheckAIobj.GetComponent<AudioSource>().clip=Vehiclesound[Clipnumber];
		CheckAIobj.GetComponent<AudioSource>().loop=false;
		if(!CheckAIobj.GetComponent<AudioSource>().isPlaying){
		CheckAIobj.GetComponent<AudioSource>().Play();
		}
		}
	}
	/// <summary>
	/// Repeating horn using clip 3, cancelled by Resetcar and Applyforce.
	/// </summary>
	private void Harnnow(){
		Checkpassobjsounds(3);
	}
	public void Muteaudio(){
		// Fades this object's AudioSource to silence over 0.25 s. Unmuteaudio restores the 0.75
		// level set in Start.
		iTween.AudioTo(gameObject, iTween.Hash(
			"volume", 0, "time", .25));
	}
	public void Unmuteaudio(){
		iTween.AudioTo(gameObject, iTween.Hash(
			"volume", 0.75, "time", .25));
	}
}
