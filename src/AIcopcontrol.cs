/*
 * Drives a cop car that chases the player by pushing its rigidbody forward and sliding it sideways
 * into the player's line. Start saves drag, position and rotation for Resetcar, triples the drive
 * force for 2 s, and stores the player's heading as Copdirection. While Ismoving, each Update runs
 * NavigateTowardsWaypoint. It sets drag and a speed cap from where the cop sits relative to the
 * player, applies drive force and computes inputSteer, which Update turns into front-wheel angles.
 * Applyforce knocks the car out of the chase, and Resetcar restores it.
 */
using System.Collections;
using UnityEngine;

public class AIcopcontrol : MonoBehaviour
{
    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public WheelCollider RearLeftWheel;
    public WheelCollider RearRightWheel;
    public float vehicleCenterOfMass;
    private float BrakePower;
    private float EngineRPM;
    public GameObject waypointContainer;
	public GameObject Targetobject;
	public GameObject Secondarytarget;
    private GameObject[] waypoints;
    private int currentWaypoint;
    private float inputSteer;
    private float inputTorque;
    private Rigidbody Myrigidbody;
    public float steeringSharpness = 12f;
    public float Speedofvehicle = 10f;
    private float EngineTorque = 600.0f;
    private float MaxEngineRPM = 3000.0f;
    private float MinEngineRPM = 1000.0f;
    public bool Ismoving;
    public bool Iscop;
    public bool Isdragdelay;
    float Dragvalue;
    private float Velocityofplayer;
    private Vector3 Initialpos;
    private Vector3 Initialrot;
    public GameObject Lefthit;
    public GameObject Righthit;
    public GameObject Bodyhit;
    private Playercontrols _Playerref;
    private Vector3 Playerpos;
    private Vector3 Coppos;
    [HideInInspector]
    public float Distanceofplayer;
    /// <summary>
    /// Set in Awake; with several cops it holds whichever woke last.
    /// </summary>
    public static AIcopcontrol Mee;
    public Copstate Copdirection;
	float Speedfactor = 1;
	public float Speedrestriction = 100;
	bool Ischanging;
	int Crashcount;
    /// <summary>
    /// Cast to and from Playercontrols.Carstate by integer value, so comparisons with Copdirection
    /// mean the same heading only if the two enums share underlying values.
    /// </summary>
    public enum Copstate
    {
        Forward, Left, Right
    }
    private void Awake()
    {
        Mee = this;
    }
    void Start()
    {
        Myrigidbody = GetComponent<Rigidbody>();
        // Only the height of the centre of mass is overridden here; Update keeps rewriting it with
        // x and z at 0.
        var com = GetComponent<Rigidbody>().centerOfMass;
        com.y = vehicleCenterOfMass;
        GetComponent<Rigidbody>().centerOfMass = com;
        // Saved so Resetcar can restore drag, position and rotation.
        Dragvalue = Myrigidbody.drag;
        Initialpos = Myrigidbody.transform.position;
        Initialrot = Myrigidbody.transform.eulerAngles;
        // The hit objects stay active but are not drawn.
        Lefthit.GetComponent<Renderer>().enabled = false;
        Righthit.GetComponent<Renderer>().enabled = false;
        Bodyhit.GetComponent<Renderer>().enabled = false;
        _Playerref = Playercontrols.Mee;
        GetWaypointsAI();
		// Drive force is tripled for the first 2 s, then Resetspeedfactor sets it back to 1.
		Speedfactor = 3;
		Invoke("Resetspeedfactor",2);
        // Captured once; Checktarget compares it with the player's heading each frame.
        Copdirection = (Copstate)_Playerref.Direction;
    }

    void Update()
    {
        if (Ismoving)
        {
            NavigateTowardsWaypoint();
            Myrigidbody.centerOfMass = new Vector3(0, vehicleCenterOfMass, 0);
            // Front wheels turn steeringSharpness degrees per unit of inputSteer: with the default
            // 12 and inputSteer -0.5, both turn -6 degrees.
            FrontLeftWheel.steerAngle = steeringSharpness * inputSteer;
            FrontRightWheel.steerAngle = steeringSharpness * inputSteer;
        }
    }
	public void GetWaypointsAI()
	{
        // Always points the target back at the player's own object.
        Targetobject = Playercontrols.Mee.gameObject;

    }
    void NavigateTowardsWaypoint()
    {
        Velocityofplayer = _Playerref.Vehicle.GetComponent<Rigidbody>().velocity.magnitude * 2.7f;
        Distanceofplayer = Vector3.Distance(transform.position, _Playerref.transform.position);
        Checktarget();
        // The three direction blocks differ only in axis. For Forward, travel runs along z and the
        // cop is lined up on x; for Right and Left, travel runs along x and the cop is lined up on
        // z.
        if (_Playerref.Direction == Playercontrols.Carstate.Forward)
        {
            Coppos = transform.position;
            Playerpos = _Playerref.transform.position;
            //Body close to Player
            if (Playerpos.z < Coppos.z)
            {
                // Cop is ahead of the player along z: drag 10 lets it fall back.
                Myrigidbody.drag = 10f;
            }
            else if (Distanceofplayer < 20)
            {
                if (Myrigidbody.drag != 1 && !Ischanging)
                {
                    // With t as 50 * Time.deltaTime, the drag depends on frame time: 0.425 at a
                    // deltaTime of 0.01, and 0.85 at 0.02 or more because Lerp clamps t.
                    Myrigidbody.drag = Mathf.Lerp(0, 0.85f, (50) * Time.deltaTime);
                }
                // Inside 5 units this runs every frame, raising Crashcount and starting a new
                // Changedrag coroutine each time.
                if (Distanceofplayer < 5)
                {
                    Crashcount++;
                    StartCoroutine(Changedrag());
                }
                // While the player drifts near the cop, Bodyhit's AIcarcollisions, if present, is
                // handed the player's Turnobj.
                if (_Playerref.Isdrifting && Ismoving)
                {

                    if (Bodyhit.GetComponent<AIcarcollisions>())
                    {
                        Bodyhit.GetComponent<AIcarcollisions>().DriftAIobject(_Playerref._Collsionref.Turnobj.gameObject);
                    }
                    print("Exists in Drifting");
                }
            }
            else if(!Isdragdelay)
            {
                // Beyond 20 units with no drag delay, the cop runs without drag and the speed cap
                // rises to 105.
                Myrigidbody.drag = 0f;
                Speedrestriction = 105;
            }
            // Moves x a fraction 5 * Time.deltaTime of the way to the player's x each frame, about
            // 10% at a deltaTime of 0.02, keeping the cop's own height and z.
            Myrigidbody.transform.position = Vector3.Lerp(Myrigidbody.transform.position, new Vector3(Playerpos.x, Coppos.y, Coppos.z), 5 * Time.deltaTime);
        }
        if (_Playerref.Direction == Playercontrols.Carstate.Right)
        {
            Coppos = transform.position;
            Playerpos = _Playerref.transform.position;
            //Body close to Player
            if (Playerpos.x < Coppos.x)
            {
                // For Right travel, the cop is past the player when its x is greater.
                Myrigidbody.drag = 10f;
            }
            else if (Distanceofplayer < 20)
            {
                if (Myrigidbody.drag != 1 && !Ischanging)
                {
                    Myrigidbody.drag = Mathf.Lerp(0, 0.85f, (50) * Time.deltaTime);
                }
                if (Distanceofplayer < 5)
                {
                    Crashcount++;
                    StartCoroutine(Changedrag());
                    print("Crash count " + Crashcount);
                }
            }
            else if (!Isdragdelay)
            {
                Myrigidbody.drag = 0f;
                Speedrestriction = 105;
            }
            // Here z is pulled toward the player's z, and x stays as the travel position.
            Myrigidbody.transform.position = Vector3.Lerp(Myrigidbody.transform.position, new Vector3(Coppos.x, Coppos.y, Playerpos.z), 5 * Time.deltaTime);
        }
        if(_Playerref.Direction == Playercontrols.Carstate.Left)
        {
            Coppos = transform.position;
            Playerpos = _Playerref.transform.position;
            //Body close to Player
            if (Playerpos.x > Coppos.x)
            {
                // For Left travel, past the player means a smaller x.
                Myrigidbody.drag = 10f;
            }
            else if (Distanceofplayer < 20)
            {
                if (Myrigidbody.drag != 1 && !Ischanging)
                {
                    Myrigidbody.drag = Mathf.Lerp(0, 0.85f, (50) * Time.deltaTime);
                }
                if (Distanceofplayer < 5)
                {
                    Crashcount++;
                    StartCoroutine(Changedrag());
                    print("Crash count " + Crashcount);
                }
            }
            else if (!Isdragdelay)
            {
                Myrigidbody.drag = 0f;
                Speedrestriction = 105;
            }
            Myrigidbody.transform.position = Vector3.Lerp(Myrigidbody.transform.position, new Vector3(Coppos.x, Coppos.y, Playerpos.z), 5 * Time.deltaTime);
        }
        // Force is added only under Speedrestriction. It scales with mass and Speedfactor, so the
        // first 2 s push three times as hard.
        if (Myrigidbody.velocity.magnitude < Speedrestriction)
        {
            Myrigidbody.AddForce(Myrigidbody.transform.forward * Myrigidbody.mass * Speedofvehicle*Speedfactor);
        }
        //Navigation
        Vector3 relativeVector = transform.InverseTransformPoint(new Vector3(Targetobject.transform.position.x, transform.position.y, Targetobject.transform.position.z));
        // Sideways share of the direction to the target, in the range -1 to 1.
        inputSteer = relativeVector.x / relativeVector.magnitude;
    }
    void Resetcar()
    {
        // Restores the pose and drag saved in Start and re-activates the hit objects that
        // Applyforce turned off.
        Myrigidbody.transform.position = Initialpos;
        Myrigidbody.transform.eulerAngles = Initialrot;
        Myrigidbody.drag = Dragvalue;
        Lefthit.SetActive(true);
        Righthit.SetActive(true);
        Bodyhit.SetActive(true);
        GetWaypointsAI();
        // Turns collisions between layers 1 and 8 back on, which Applyforce turned off.
        Physics.IgnoreLayerCollision(1, 8, false);
    }
    /// <summary>
    /// Direction 0 runs the timed force sequence. A positive value blasts from Righthit and a
    /// negative one from Lefthit, each with a second blast at the point given by the forward
    /// vector. AddExplosionForce gives nothing if the body lies outside the radius of 5.
    /// </summary>
    public void Applyforce(float Direction)
    {
        Lefthit.SetActive(false);
        Righthit.SetActive(false);
        Bodyhit.SetActive(false);
        // With Ismoving false, Update stops navigating and steering this cop.
        Ismoving = false;
        if (Direction == 0)
        {
            StartCoroutine(foreceapply(0));
        }
        else if (Direction > 0)
        {
            Myrigidbody.AddExplosionForce(Myrigidbody.mass * 1000f, Myrigidbody.transform.forward, 5);
            Myrigidbody.AddExplosionForce(Myrigidbody.mass * 1000f,  Righthit.transform.position, 5);
        }
        else
        {
            Myrigidbody.AddExplosionForce(Myrigidbody.mass * 1000f, Myrigidbody.transform.forward, 5);
            Myrigidbody.AddExplosionForce(Myrigidbody.mass * 1000f,  Lefthit.transform.position, 5);
        }
        // This setting applies to the whole physics world: every object on layers 1 and 8 stops
        // colliding, not only this cop.
        Physics.IgnoreLayerCollision(1, 8);
    }
    /// <summary>
    /// A lift first, then after about 0.01 s a large forward push, 0.1 s later a push to the right,
    /// and 0.25 s after that drag 100 brings the car almost to a stop. Each wait lasts at least one
    /// frame.
    /// </summary>
    IEnumerator foreceapply(float Direction)
    {
        Myrigidbody.AddForce(Myrigidbody.mass * 100 * Myrigidbody.transform.up);
        yield return new WaitForSeconds(0.01f);
        Myrigidbody.AddForce(Myrigidbody.mass * 10000 * Myrigidbody.transform.forward);
        yield return new WaitForSeconds(0.1f);
        Myrigidbody.AddForce(Myrigidbody.mass * 1500 * Myrigidbody.transform.right);
        yield return new WaitForSeconds(0.25f);
        Myrigidbody.drag = 100;
    }
    void Resetspeedfactor()
    {
        Speedfactor = 1;
    }
    IEnumerator Changedrag()
    {
        // Ischanging turns on 3 s after the close call and off 0.5 s later; while it is on, the
        // close-range drag write is skipped.
        yield return new WaitForSeconds(3);
        Ischanging = true;
        yield return new WaitForSeconds(0.5f);
        Ischanging = false;
    }
    void Checktarget()
    {
        // Switches to Secondarytarget only beyond 400 units and only when the player's heading
        // differs from the one stored in Start; GetWaypointsAI is what points it back at the
        // player.
        if (Distanceofplayer > 400 && Copdirection != (Copstate)_Playerref.Direction)
        {
            Targetobject = Secondarytarget;
        }
    }
}
