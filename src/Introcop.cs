/*
 * Drives a physics car through waypoints taken from the children of waypointContainer[index].
 * Start sets the centre-of-mass height to vehicleCenterOfMass, disables the wheel colliders, plays
 * a random siren clip and schedules MoveAIenemyCar after delay seconds. That call loads the
 * waypoints, enables the wheels, adds 50 to the speed (Makenormalspeed takes 20 back a second
 * later) and spins Lights. LateUpdate then pushes the car and steers the front wheels toward the
 * current waypoint until NavigateTowardsWaypoint stops it.
 */
using UnityEngine;

public class Introcop : MonoBehaviour
{
    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public WheelCollider RearLeftWheel;
    public WheelCollider RearRightWheel;

    public float Speedofvehicle=10;

	public float steeringSharpness=12;

	public float vehicleCenterOfMass;

    private float EngineTorque = 600.0f;
    private float MaxEngineRPM = 3000.0f;
    private float MinEngineRPM = 1000.0f;
    private float BrakePower;
    private float EngineRPM;
    public GameObject[] waypointContainer;
	public float delay;
    public float Steerdistance=20;
    public GameObject[] waypoints;
    private int currentWaypoint;
    private float inputSteer;
    private float inputTorque;
    private Rigidbody Myrigidbody;
    private float Maxspeed = 350.0f;
    public bool Ismoving;
    private float Dragvalue;
    private float Velocityofplayer;
    private float Distanceofplayer;
    private float Initialmass;
    public GameObject Lights;
	public float Stoppointnumber;
	public AudioClip[] Sirensounds;

    // Use this for initialization
    void Start()
    {
        Myrigidbody = GetComponent<Rigidbody>();
        // adjust center of mass vertically, to help prevent the vehicle from rolling
        Vector3 center = GetComponent<Rigidbody>().centerOfMass;

        center.y = vehicleCenterOfMass;

        GetComponent<Rigidbody>().centerOfMass = center;
        Invoke("MoveAIenemyCar",delay);
        Setwheelstatus(false);
			if (GetComponent<AudioSource> ()) {
			// The integer Random.Range excludes its upper bound, so any clip index from 0 to
			// Length-1 can be chosen.
			GetComponent<AudioSource>().clip=Sirensounds[Random.Range(0,Sirensounds.Length)];
			GetComponent<AudioSource>().Play();
		}
    }

	public int index;

	public bool Isgrounded;
    void LateUpdate()
    {
		if (Ismoving && Isgrounded && Time.timeScale>0.0f) {
            // Drag grows with speed: 40 units/s gives drag 2. Together with the 60 units/s cap on
            // pushing, this limits the top speed.
            Myrigidbody.drag = Myrigidbody.velocity.magnitude / 20;
            NavigateTowardsWaypoint();
            // inputSteer lies in -1..1, so the steer angle stays within plus or minus
            // steeringSharpness degrees, 12 by default.
            FrontLeftWheel.steerAngle = steeringSharpness * inputSteer;
            FrontRightWheel.steerAngle = steeringSharpness * inputSteer;
        }
    }
    public void MoveAIenemyCar()
    {
        Ismoving = true;
        GetWaypointsAI();
        // With the default 10, the speed is 60 for the first second and 40 after Makenormalspeed.
        Speedofvehicle = Speedofvehicle + 50.0f;
        Maxspeed = 350.0f;
        Invoke("Makenormalspeed", 1.0f);
        if (Lights)
        {
            // Rotates Lights around y and restarts every 0.5 s without end.
            iTween.RotateBy(Lights, iTween.Hash("y", 90, "time", 0.5, "delay", 0, "Looptype", iTween.LoopType.loop));
        }
    }
    void Makenormalspeed()
    {
        Maxspeed = 300.0f;
	       
        Speedofvehicle =Speedofvehicle- 20.0f;
    }
	private bool Isreverse;
    public void GetWaypointsAI()
    {
        currentWaypoint = 0;
        int ChildIndex = 0;

		// The child order in the hierarchy sets the order in which waypoints are visited.
		waypoints = new GameObject[waypointContainer [index].transform.childCount];
        foreach (Transform child in waypointContainer[index].transform)
        {
            waypoints[ChildIndex] = child.gameObject;
            ChildIndex++;
        }
        for (int idx = 0; idx < waypoints.Length; idx++)
        {
            // The loop keeps the highest index within 55 units, so the car starts at the
            // furthest-along nearby waypoint. If none is near, it starts at 0.
            if (Vector3.Distance(transform.position, waypoints[idx].transform.position) < 55f)
            {
                currentWaypoint = idx;
            }
        }
        Ismoving = true;
		// index is reset to 0 after loading, so later calls read the first container.
		index = 0;
		Setwheelstatus (true);

    }
    void NavigateTowardsWaypoint()
    {
        // Force is applied only below 60 units/s, and reverse uses one sixth of it. For example,
        // mass 1000 and speed 40 give 40000 forward or about 6667 backward.
        if (Myrigidbody.velocity.magnitude < 60.0f)
        {
			if(Isreverse){
				Myrigidbody.AddForce(-Myrigidbody.transform.forward * Myrigidbody.mass * (Speedofvehicle/6));
			}
			else{
            Myrigidbody.AddForce(Myrigidbody.transform.forward * Myrigidbody.mass * (Speedofvehicle));
			}
        }

        // The waypoint height is replaced by the car's own, so only the horizontal offset steers.
        // A local point of (5,0,5) gives inputSteer of about 0.71, to the right.
        Vector3 relativePosi = transform.InverseTransformPoint(new Vector3(waypoints[currentWaypoint].transform.position.x, transform.position.y, waypoints[currentWaypoint].transform.position.z));
        // the steering wheel should be heading towards our waypoint
        inputSteer = (relativePosi.x / relativePosi.magnitude);

        // check if we have somewhere to head towards
        if (relativePosi.magnitude < Steerdistance)
        {
            // get the next waypoint
            if (currentWaypoint < waypoints.Length - 1)
            {
                // Advancing stops at the last waypoint, which then stays the target.
                currentWaypoint++;
            }
            // With 5 waypoints, the car stops when it comes within Steerdistance of waypoint 2 and
            // advances to 3. A nonzero Stoppointnumber stops it at the first arrival instead. Drag
            // 10 and disabled wheels then brake it.
            if (currentWaypoint == waypoints.Length - 2||Stoppointnumber!=0.0f)
            {
                Ismoving = false;
                Myrigidbody.drag = 10.0f;
                Setwheelstatus(false);
            }
        }
    }
	public void Setwheelstatus(bool Enablestatus){
		// Isgrounded is set true whether the wheels are being enabled or disabled.
		Isgrounded = true;
		FrontLeftWheel.enabled = Enablestatus;
		FrontRightWheel.enabled = Enablestatus;
		RearLeftWheel.enabled = Enablestatus;
		RearRightWheel.enabled = Enablestatus;
		FrontLeftWheel.GetComponent<WheelCollider> ().radius = 0.75f;
		FrontRightWheel.GetComponent<WheelCollider> ().radius = 0.75f;
		RearLeftWheel.GetComponent<WheelCollider> ().radius = 0.75f;
		RearRightWheel.GetComponent<WheelCollider> ().radius = 0.75f;
		FrontLeftWheel.gameObject.layer = 14;
		FrontRightWheel.gameObject.layer = 14;
		RearLeftWheel.gameObject.layer = 14;
		RearRightWheel.gameObject.layer = 14;
		// IgnoreLayerCollision is global, so layers 8 and 14 stop colliding for every object, not
		// just this car.
		Physics.IgnoreLayerCollision (8, 14, true);
	}
}
