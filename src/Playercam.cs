/*
 * Drives the chase camera through three phases chosen each FixedUpdate. During the intro it
 * follows the player's object from a fixed offset. In normal play it follows the player's vehicle.
 * In the catch-up phase it heads for a point above and behind the target. During play
 * Gamecamfollow derives follow speed from vehicle speed, swaps height and distance while boosting,
 * and picks offsets from the player's Direction, while Cam orbits the car after a crash.
 * Postionchange steps a separate intro through three preset positions two seconds apart. Start
 * turns Introbegin on, and this class never sets it false, nor sets Reachvehicle, Ischangeview or
 * Nowpoint.
 */
using UnityEngine;

public class Playercam : MonoBehaviour {

    public GameObject Targetobj;
    
    public float Camxval;
    public float Camzval;

	public static Playercam Mee;
    Playercontrols _playerref;
	
	//Camera
	public float Height = 20f;
	public float Distance = 25f;
	public float Speed = 10f;
	/// <summary>
	/// These are the damping rates for the crash orbit in Cam. Each is multiplied by the time step
	/// and used as a per-step Lerp factor.
	/// </summary>
	private float heightDamping = 8f;
    private float rotationDamping = 2f;
	//----------------

    float Yvelocity;

    public GameObject Campos1;    //--- For Camera Intro Positions
    public GameObject Campos2;
    public GameObject Campos3;
    public bool Isintro;
    public bool Islooknow;
    public bool Introbegin;
    float Boosterheight;
    float Boosterdistance;

    int i;
    float Camspeed;
    public bool Nowpoint;
    public bool Reachvehicle;
    public bool Ischangeview;
    /// <summary>
    /// Extra yaw in degrees added to the target's heading in Cam. It starts at 90 so the orbit
    /// begins beside the car, and it grows while the car is crashed.
    /// </summary>
    float Angle = 90;


    //-------------------------
    //--- Initialize
    //------------------------
    void Awake()
    {
        Mee = this;
    }

    void Start()
    {
        // Targetobj is the Playercontrols object itself, not its Vehicle, so the positional
        // follows track that object.
        if (Playercontrols.Mee) { _playerref = Playercontrols.Mee; Targetobj = _playerref.transform.gameObject; }

        i = 1;
        Introbegin = true;

        // With the default Height 20 and Distance 25, the booster view sits 18.75 high and 25.75
        // back. Gamecamfollow rebuilds the normal values from these, so edits to Height or
        // Distance after Start are overwritten.
        Boosterheight = Height - 1.25f;
        Boosterdistance = Distance + 0.75f;
    }


    //-------------------------
    //--- For Camera Intro
    //------------------------
    private void Postionchange(){

        // i counts the intro shots. Shots 1 and 2 only move the camera; shot 3 levels it and tilts
        // it to 20 degrees over 2 seconds.
        if (i == 1) {
            transform.position = Campos1.transform.position;
            Islooknow = true;
        }
        else if (i == 2) {
            transform.position = Campos2.transform.position;
            Islooknow = true;
        }
        else if (i == 3) {
            Islooknow = false;
            transform.position = Campos3.transform.position;
            transform.eulerAngles = Vector3.zero;
            iTween.RotateTo(gameObject, iTween.Hash("x", 20, "time", 2, "easetype", "Linear"));
            Camspeed = Speed / 2;
        }
        // Each call schedules the next one 2 s later. After shot 3, i reaches 4: the pending call
        // is cancelled and Makeintrofalse fires 2 s later, clearing Isintro. Trace: i goes 1 to 2,
        // 2 to 3, then 3 to 4 and stops.
        i++;
        Invoke("Postionchange", 2f);

        if(i == 4) {
            CancelInvoke("Postionchange");
            Invoke("Makeintrofalse", 2f);
        }
    }


    //-------------------------
    //--- Make Camera Intro False
    //------------------------
    private void Makeintrofalse() {
		Isintro = false;
	}


    //-------------------------
    //--- Player Camera Movement
    //------------------------
    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so factors such as 8 *
        // deltaTime are constant per step (0.16 at a 0.02 s step).
        if (Introbegin) { Introcamfollow();  Camspeed = Speed / 2; }   //--- Camera Follow During Intro
        else if (!Reachvehicle) {
            //--- Normal Game Camera
            if (!Ischangeview) { Gamecamfollow(); }
            else{ transform.position = Vector3.Lerp(transform.position,_playerref.Vehicle.Campos1.transform.position,(8* Time.deltaTime )); }
        }
        else {
            //--- Camera Reach Vehicle Camera
           Vector3 Aipos = Targetobj.transform.position;
           // Camspeed eases up from Speed / 2 toward Speed, so the catch-up starts slow and speeds
           // up.
           Camspeed = Mathf.Lerp(Camspeed, Speed, (10* Time.deltaTime));

            // The goal point is Height above and Distance back along world -z, not along the car's
            // heading.
            transform.position = Vector3.Lerp(  transform.position,
            new Vector3(Aipos.x, Aipos.y + Height, Aipos.z - Distance), Camspeed * Time.deltaTime);
        }
    }

    //--- Intro Camera Follow
    void Introcamfollow(){
       
        // Nothing happens until Nowpoint is set. After that, each step closes 2 * deltaTime of the
        // gap to a point 2 right, 2 up and 5 back in world axes.
        if (Nowpoint) {
            Vector3 playerPos = Targetobj.transform.position;
            transform.position = Vector3.Lerp(transform.position,new Vector3(playerPos.x + 2, playerPos.y + 2, playerPos.z - 5), 2 * Time.deltaTime);
            transform.LookAt(Targetobj.transform);
        }
    }


    //--- Camera Follow
    void Gamecamfollow(){

        // Speed is overwritten every step. A vehicle speed of 130 gives 10, and the Lerps below
        // use Speed as their rate, so a vehicle speed of 0 stops the follow.
        Speed = _playerref.Vehicle.speed/13;

        // While the car is drifting, the camera stays where it is for this step.
        if(_playerref.Isdrifting) { return; }

        // Angle grows 0.35 degrees per step to orbit the car. The method carries on, so the follow
        // code below also moves the camera in the same step.
        if (_playerref.Iscrashed) {
            Angle = Angle + 0.35f;
            Cam();
        }

        // The normal values come from reversing the offsets applied to the booster values in
        // Start.
        if (_playerref.Isbooster) {
              Height = Boosterheight;
              Distance = Boosterdistance;
        }
        else {
              Height = Boosterheight+1.25f;
              Distance = Boosterdistance-0.75f;
        }

        // On the ground with Islooknow set, the camera slides to the player's Campos marker, 1
        // unit lower when boosting. It turns only its yaw toward the marker's, keeping its current
        // pitch and roll.
        if (_playerref.Islooknow) {
            Vector3 Vechpos = transform.eulerAngles;
            if(!_playerref._Collsionref.Inair) {
                Vector3 AiPos = Targetobj.transform.position;
                Vector3 Camplr = _playerref.Campos.transform.position;

                if(_playerref.Isbooster) {
                    transform.position = Vector3.Lerp(transform.position,new Vector3(Camplr.x,Camplr.y-1f,Camplr.z),(Speed / 2.25f) * Time.deltaTime);
                }
                else {
                    transform.position = Vector3.Lerp(transform.position,_playerref.Campos.transform.position,(Speed / 2) * Time.deltaTime);
                }
                transform.rotation = Quaternion.Lerp(transform.rotation,Quaternion.Euler(new Vector3(Vechpos.x,_playerref.Campos.transform.eulerAngles.y,Vechpos.z)),1* Time.deltaTime);
            }
            else {
                // In the air, offsets use world axes by Direction: Forward sits behind on -z,
                // Right on -x, and any other value on +x.
                Vector3 AiPos = Targetobj.transform.position;
                if (_playerref.Direction == Playercontrols.Carstate.Forward){
                        transform.position = Vector3.Lerp(transform.position,
                        new Vector3(AiPos.x, AiPos.y + Height, AiPos.z - Distance), Speed * Time.deltaTime);
                    }
                    else if (_playerref.Direction == Playercontrols.Carstate.Right) {
                        transform.position = Vector3.Lerp(transform.position,
                        new Vector3(AiPos.x-Distance, AiPos.y + Height, AiPos.z), Speed * Time.deltaTime);
                    }
                    else {
                        transform.position = Vector3.Lerp(transform.position,
                        new Vector3(AiPos.x+Distance, AiPos.y + Height, AiPos.z), Speed * Time.deltaTime);
                    }
                }
            } else {
                // The offsets match those above, but only Forward, Right and Left are handled
                // here. Any other Direction leaves the camera where it is.
                if (_playerref.Direction == Playercontrols.Carstate.Forward){
                    Vector3 AiPos = Targetobj.transform.position;
                    transform.position = Vector3.Lerp(transform.position,
                    new Vector3(AiPos.x, AiPos.y + Height, AiPos.z - Distance), Speed * Time.deltaTime);
                }
                else if (_playerref.Direction == Playercontrols.Carstate.Right) {
                    Vector3 AiPos = Targetobj.transform.position;
                    transform.position = Vector3.Lerp(transform.position,
                    new Vector3(AiPos.x - Distance, AiPos.y + Height, AiPos.z), Speed * Time.deltaTime);
                } else if (_playerref.Direction == Playercontrols.Carstate.Left)  {
                    Vector3 AiPos = Targetobj.transform.position;
                    transform.position = Vector3.Lerp(transform.position, new Vector3(AiPos.x + Distance, AiPos.y + Height, AiPos.z), Speed * Time.deltaTime);
                }
            }
    }

    void Cam(){
       
        if (!Targetobj) {
            return;
        }
        else {
            // Worked case: target yaw 0 and Angle 90 give a wanted yaw of 90, whose forward is +x.
            // The camera is placed Distance along -x from the target, 1 unit above the damped
            // height.
            float wantedAngle = Targetobj.transform.eulerAngles.y + Angle;
            float wantedHeight = Targetobj.transform.position.y + Height;
            float currentAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;
    
            // Yaw and height each close a fraction of their gap every step. LerpAngle takes the
            // shorter way around 360 degrees.
            currentAngle = Mathf.LerpAngle(currentAngle, wantedAngle, rotationDamping * Time.deltaTime);
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
    
            Quaternion currentRotation = Quaternion.Euler(0, currentAngle, 0);

			transform.position = Targetobj.transform.position;
            transform.position -= currentRotation * Vector3.forward * Distance;
    
            transform.position = new Vector3(transform.position.x,currentHeight+1,transform.position.z);

			// The camera looks at the vehicle's Bodyobj rather than Targetobj, so the framing
			// follows the car body.
			transform.LookAt(_playerref.Vehicle.Bodyobj.transform);
        }
    }
   
    void OnGUI() { }
}
