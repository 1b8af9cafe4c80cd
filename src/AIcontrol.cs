/*
 * Steers the player's vehicle along one of several parallel waypoint lanes and moves it sideways
 * between lanes. Start takes the four wheel colliders from the vehicle held by Playercontrols.Mee.
 * Getwaypoints loads the points of the lane chosen by Playerindex and hands the same container to
 * every cop. While Isfollow is set, FixedUpdateMe calls Navigate, which steers toward
 * Points[Currentpoint] and advances it. SetpathLeft and SetpathRight move Playerindex by one, push
 * the vehicle with forces and tweens, then call Getwaypoints so steering targets the new lane.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class AIcontrol : MonoBehaviour
{
    public WheelCollider Frontleft;
    public WheelCollider Frontright;
    public WheelCollider Rearleft;
    public WheelCollider Rearright;
    /// <summary>
    /// One waypoint parent per lane, in lane order; Playerindex indexes into it and has to stay
    /// within 0 to Length - 1.
    /// </summary>
    public GameObject[] Waypointset;
    private Playercontrols _playerref;
    private float dist;
    private Vector3 Vehiclepos;
    public int Playerindex;
    public GameObject Waypointcontainer;
    public GameObject Path2;
    public GameObject[] Points;
    /// <summary>
    /// Static, so every AIcontrol shares one progress index, and it survives lane changes so
    /// Getwaypoints can clamp it into the new lane's range.
    /// </summary>
    public static int Currentpoint;
    public float Inputsteer;
    public float Speedofpos;
    public int Steerstrength;
    /// <summary>
    /// Set by Navigate for each speed band: 20 above speed 100, 25 at or below.
    /// </summary>
    public int Rotationvalue;
    public bool Isfollow;
    float prevdrag;
    int previousindex;
    /// <summary>
    /// Isleft and Isright record lane-change direction. Each is set by its own Setpath call and
    /// cleared only when the opposite change happens in the air, after that change adds its extra
    /// camera-relative push.
    /// </summary>
    public bool Isleft;
    public bool Isright;
    public string Turnmove = "Straight";
    public string Previousmove = "Straight";
	public GameObject Frontleftpos;
	public GameObject Frontrightpos;
	public GameObject Rearleftpos;
	public GameObject Rearrightpos;
	AIcopcontrol[] AIcops;
	public GameObject[] Drifts;
	//SoundController
	public GameObject Powersoundobj;
	public GameObject Boostersoundobj;
	public GameObject Jumpsoundobj;
	public GameObject Swipeobj;
	public GameObject Crashsoundobj;
	public AudioClip[] Powersounds;
	public AudioClip[] Boostersounds;
	public AudioClip[] Jumpsounds;
	public AudioClip[] Swipesounds;
    // Use this for initialization
    void Start()
    {
        // The wheel lookups below need this player reference.
        if (Playercontrols.Mee)
        {
            _playerref = Playercontrols.Mee;
        }
		Speedofpos = 1.5f;
		Steerstrength = 1;
		// Wheel colliders are found by exact child name under the vehicle's transform, so renaming
		// those children breaks these lookups.
		Frontleft = _playerref.Vehicle.transform.FindChild ("FrontLeftWheelCollider").GetComponent<WheelCollider>();
		Frontright = _playerref.Vehicle.transform.FindChild ("FrontRightWheelCollider").GetComponent<WheelCollider>();
		Rearleft = _playerref.Vehicle.transform.FindChild ("BackLeftWheelCollider").GetComponent<WheelCollider>();
		Rearright = _playerref.Vehicle.transform.FindChild ("BackRightWheelCollider").GetComponent<WheelCollider>();

    }
    public void Getwaypoints()
    {
        int i = 0;
        // The container always comes from Waypointset[Playerindex], whatever Waypointcontainer
        // held before.
        Waypointcontainer = Waypointset[Playerindex];
        Points = new GameObject[Waypointcontainer.transform.childCount];
        // Children are copied in hierarchy order, so the order of child objects under the lane is
        // the driving order.
        foreach(Transform newtr in Waypointcontainer.transform)
        {
            Points[i] = newtr.gameObject;
            i++;
        }
        // If no point is within 55 units, Currentpoint keeps its old value, held to the last point
        // of a shorter lane.
        Currentpoint = Mathf.Clamp(Currentpoint, 0, Points.Length - 1);
        // Every point within 55 units overwrites Currentpoint, so the highest such index wins:
        // with points 3 and 4 both in range, Currentpoint becomes 4.
        for (int j = 0; j < Points.Length; j++)
        {
            if (Vector3.Distance(transform.position, Points[j].transform.position) < 55)
            {
                Currentpoint = j;
            }
        }
		// Hands the newly loaded lane to every cop.
		GetAIwaypoints ();
    }
    IEnumerator Handbrake()
    {
        yield return new WaitForSeconds(0.5f);
        _playerref.Vehicle.CarHandBrake(true);
        yield return new WaitForSeconds(0.5f);
        _playerref.Vehicle.CarHandBrake(true);
        yield return new WaitForSeconds(0.5f);
        _playerref.Vehicle.CarHandBrake(true);
        yield return new WaitForSeconds(1);
        _playerref.Vehicle.CarHandBrake(false);
    }
    public void FixedUpdateMe()
    {
        // C reloads the lane's waypoints through Getwaypoints.
        if (Input.GetKeyDown(KeyCode.C))
        {
            Waypointcontainer = Path2;
            Getwaypoints();
        }
        // The arrow keys map to the opposite-named Pathmanager calls: Left calls SetpathRight and
        // Right calls SetpathLeft, and both act only while following.
        if (Input.GetKeyDown(KeyCode.LeftArrow) && Isfollow)
        {
            _playerref._Collsionref.Pathobj.GetComponent<Pathmanager>().SetpathRight();
        }
        if (Input.GetKeyDown(KeyCode.RightArrow) && Isfollow)
        {
            _playerref._Collsionref.Pathobj.GetComponent<Pathmanager>().SetpathLeft();
        }
        // Navigate clears Isfollow near the lane's last point, which stops these steering updates.
        if (Isfollow)
        {
            Navigate();
        }
        if (Waypointcontainer && Steerstrength > 1)
        {
            Vehiclepos = _playerref.Vehicle.transform.position;
            

        }
    }
    void Navigate()
    {
        // The target is flattened to the vehicle's own height so only the horizontal bearing
        // counts; InverseTransformPoint puts it in local space, with x sideways and z ahead.
        Vector3 relativeVector = transform.InverseTransformPoint(new Vector3(Points[Currentpoint].transform.position.x, transform.position.y, Points[Currentpoint].transform.position.z));
        // x over the full length is the sine of the bearing, from -1 (full left) to 1 (full
        // right): a point 10 right and 10 ahead gives 10 / 14.14, about 0.71.
        Inputsteer = relativeVector.x / relativeVector.magnitude;
        // Above speed 180 the wheels lerp from Inputsteer itself rather than from their current
        // angle, and the rears turn with the fronts: with Inputsteer 0.71 the targets are about
        // 42.6 degrees front and 32 rear.
        if (_playerref.Vehicle.speed > 180)
        {
            Frontleft.steerAngle = Mathf.Lerp(Inputsteer, Inputsteer * 60, (50) * Time.deltaTime);
            Frontright.steerAngle = Mathf.Lerp(Inputsteer, Inputsteer * 60, (50) * Time.deltaTime);
            Rearleft.steerAngle = Mathf.Lerp(Inputsteer, Inputsteer * 45, (50) * Time.deltaTime);
            Rearright.steerAngle = Mathf.Lerp(Inputsteer, Inputsteer * 45, (50) * Time.deltaTime);
            Rotationvalue = 20;
        }
        else if (_playerref.Vehicle.speed > 100)
		{
            // Fronts ease toward 50 times Inputsteer and rears toward 15 times it, so 0.71 gives
            // about 35.5 and 10.7 degrees. Lerp clamps t, so once 50 * Time.deltaTime reaches 1
            // (deltaTime 0.02 or more) the angle is set outright.
            Frontleft.steerAngle = Mathf.Lerp(Frontleft.steerAngle, Inputsteer * 50, (50) * Time.deltaTime);
            Frontright.steerAngle = Mathf.Lerp(Frontright.steerAngle, Inputsteer * 50, (50) * Time.deltaTime);
            Rearleft.steerAngle = Mathf.Lerp(Rearleft.steerAngle, Inputsteer * 15, (50) * Time.deltaTime);
            Rearright.steerAngle = Mathf.Lerp(Rearright.steerAngle, Inputsteer * 15, (50) * Time.deltaTime);
			Rotationvalue = 20;
		}
		else
		{
            // Same steering as the middle band; only Rotationvalue differs.
            Frontleft.steerAngle = Mathf.Lerp(Frontleft.steerAngle, Inputsteer * 50, (50) * Time.deltaTime);
            Frontright.steerAngle = Mathf.Lerp(Frontright.steerAngle, Inputsteer * 50, (50) * Time.deltaTime);
            Rearleft.steerAngle = Mathf.Lerp(Rearleft.steerAngle, Inputsteer * 15, (50) * Time.deltaTime);
            Rearright.steerAngle = Mathf.Lerp(Rearright.steerAngle, Inputsteer * 15, (50) * Time.deltaTime);
            Rotationvalue = 25;
        }
        // The next point is taken once the current one is within 30 units; the index stops at the
        // last point so Points stays in range.
        if (relativeVector.magnitude < 30)
        {
            if (Currentpoint < (Points.Length - 1))
            {
                Currentpoint++;
            }
        }
        // Within 25 units of the lane's final point, following ends.
        if (Vector3.Distance(transform.position, Points[Points.Length-1].transform.position) < 25)
        {
            Isfollow = false;
        }
    }
    void Isdriftfalse()
    {
        // Cancelling its own pending Invoke first means a direct call also stops a scheduled or
        // repeating one before the drift flag is cleared.
        CancelInvoke("Isdriftfalse");
        _playerref.Isdrifting = false;
    }
    void GetAIwaypoints()
    {
		// Every AIcopcontrol in the scene is found on each call, but only those with Iscop set get
		// the lane container and a GetWaypointsAI call.
		AIcops = GameObject.FindObjectsOfType <AIcopcontrol> ();
		for (int i = 0; i < AIcops.Length; i++)
		{
			if (AIcops [i].Iscop)
			{
    			AIcops[i].waypointContainer = Waypointcontainer;
				AIcops[i].GetWaypointsAI();
			}
		}
    }
    public void SetpathLeft()
    {
			// At lane 0 nothing moves; the container and waypoints are still reloaded below.
			if (Playerindex > 0)
			{
				Turnmove = "Left";
                Isleft = true;
                Playerindex--;
                // Istrackchanged stays true for 0.25 s. Cancelling first makes each new change
                // restart that window instead of an older timer clearing it early.
                _playerref.Istrackchanged = true;
                CancelInvoke("Maketrackfalse");
                Invoke("Maketrackfalse", 0.25f);
                if (!_playerref._Collsionref.Inair)
                {
                // On the ground the sideways push is 800 times mass toward the vehicle's left.
                // Scaling by mass gives the same acceleration for any vehicle weight.
                _playerref.Vehicle.GetComponent<Rigidbody>().AddForce(_playerref.Vehicle.transform.right * _playerref.Vehicle.GetComponent<Rigidbody>().mass * -800);
                Checkswipesound();
                Upwardforce();
                }
                else
                {
                    // In the air the push is weaker: 200 times mass above speed 100, else 300.
                    if(_playerref.Vehicle.speed>100)
                    {
                        _playerref.Vehicle.GetComponent<Rigidbody>().AddForce(_playerref.Vehicle.transform.right * _playerref.Vehicle.GetComponent<Rigidbody>().mass * -200);
                    }
				    else
				    {
                        _playerref.Vehicle.GetComponent<Rigidbody>().AddForce(_playerref.Vehicle.transform.right * _playerref.Vehicle.GetComponent<Rigidbody>().mass * -300);
                    }
                    // If the previous change went right, an extra push along the camera's left is
                    // added, 350 times mass or 100 while boosting, and the flag is cleared.
                    if (Isright)
                    {
                        if(!_playerref.Isbooster)
                        {
                            _playerref.Vehicle.GetComponent<Rigidbody>().AddForce(Playercam.Mee.transform.right * _playerref.Vehicle.GetComponent<Rigidbody>().mass * -350);
                        }
                        else
                        {
                            _playerref.Vehicle.GetComponent<Rigidbody>().AddForce(Playercam.Mee.transform.right * _playerref.Vehicle.GetComponent<Rigidbody>().mass * -100);
                        }
                        Isright = false;
                    }
                }

                // Tilt tweens run only while Stuntover is false. In the air the vehicle rolls 30
                // degrees over 0.5 s. On the ground it gets a quick yaw to the player's
                // Rotationvalue, then a 0.15 s yaw offset by _AIcar.Rotationvalue.
                if (!_playerref.Stuntover)
                {
                    if (_playerref._Collsionref.Inair)
                    {
                        iTween.RotateTo(_playerref.Vehicle.gameObject, iTween.Hash("z", 30, "time", 0.5, "easetype", "Linear"));
                    }
                    else
                    {
                        iTween.RotateTo(_playerref.Vehicle.gameObject, iTween.Hash("y", _playerref.Rotationvalue, "time", 0.05f, "easetype", "Linear"));
                        iTween.RotateTo(_playerref.Vehicle.gameObject, iTween.Hash("y", -_playerref._AIcar.Rotationvalue + _playerref.Rotationvalue, "time", 0.15f, "easetype", "Linear"));
                    }
                }
            }
        // Runs even when the index did not change, so the lane's points and the cops' containers
        // are always refreshed.
        Waypointcontainer = Waypointset[Playerindex];

        Getwaypoints();
    }
    public void SetpathRight()
    {
            // Mirror of SetpathLeft with the signs flipped; the guard keeps Playerindex at or
            // below the last lane.
            if (Playerindex < (Waypointset.Length-1))
            {
				Turnmove = "Right";
                Isright = true;
                Playerindex++;
                _playerref.Istrackchanged = true;
                CancelInvoke("Maketrackfalse");
                Invoke("Maketrackfalse", 0.25f);
                if (!_playerref._Collsionref.Inair)
                {
                _playerref.Vehicle.GetComponent<Rigidbody>().AddForce(_playerref.Vehicle.transform.right * _playerref.Vehicle.GetComponent<Rigidbody>().mass * 800);
                Checkswipesound();
                Upwardforce();
                }
                else
                {
                    if(_playerref.Vehicle.speed > 100)
                    {
                        _playerref.Vehicle.GetComponent<Rigidbody>().AddForce(_playerref.Vehicle.transform.right * _playerref.Vehicle.GetComponent<Rigidbody>().mass * 200);
                    }
                    else
                    {
                        _playerref.Vehicle.GetComponent<Rigidbody>().AddForce(_playerref.Vehicle.transform.right * _playerref.Vehicle.GetComponent<Rigidbody>().mass * 300);
                    }
                    // Counterpart of the Isright check in SetpathLeft: a prior left change earns
                    // an extra push to the right, then Isleft is cleared.
                    if (Isleft)
                    {
                        if (!_playerref.Isbooster)
                        {
                            _playerref.Vehicle.GetComponent<Rigidbody>().AddForce(Playercam.Mee.transform.right * _playerref.Vehicle.GetComponent<Rigidbody>().mass * 350);
                        }
                        else
                        {
                            _playerref.Vehicle.GetComponent<Rigidbody>().AddForce(Playercam.Mee.transform.right * _playerref.Vehicle.GetComponent<Rigidbody>().mass * 100);
                        }
                        Isleft = false;
                    }
                }
                if (!_playerref.Stuntover)
                {
                    if (_playerref._Collsionref.Inair)
                    {
                        // The roll is -30 here and the yaw offset is added rather than subtracted,
                        // mirroring SetpathLeft.
                        iTween.RotateTo(_playerref.Vehicle.gameObject, iTween.Hash("z", -30, "time", 0.5, "easetype", "Linear"));
                    }
                    else
                    {
                        iTween.RotateTo(_playerref.Vehicle.gameObject, iTween.Hash("y", _playerref.Rotationvalue, "time", 0.05f, "easetype", "Linear"));
                        iTween.RotateTo(_playerref.Vehicle.gameObject, iTween.Hash("y", _playerref._AIcar.Rotationvalue + _playerref.Rotationvalue, "time", 0.15f, "easetype", "Linear"));
                    }
                }
            }
            Waypointcontainer = Waypointset[Playerindex];

        Getwaypoints();
    }
    void Maketrackfalse()
    {
        // Reached through Invoke 0.25 s after the latest lane change.
        _playerref.Istrackchanged = false;
    }
    public void Driftsound()
    {
        if (Drifts[0].GetComponent<AudioSource>())
        {
            // Fades the vehicle's audio to silence over 1 s. A second tween brings it back to full
            // over 0.5 s after a 3 s delay, while the drift clip plays.
            iTween.AudioTo(_playerref.Vehicle.gameObject, iTween.Hash("volume", 0, "time", 1f, "easetype", "Linear"));
            iTween.AudioTo(_playerref.Vehicle.gameObject, iTween.Hash("volume", 1, "time", 0.5f, "delay", 3f, "easetype", "Linear"));
            Drifts[0].GetComponent<AudioSource>().Play();
        }
    }
	void Checkswipesound()
	{
		if(Swipeobj.GetComponent<AudioSource>())
		{
            // The integer Random.Range excludes its upper bound, so any index from 0 to Length - 1
            // can come up. Play is called only when the source is not already playing.
            Swipeobj.GetComponent<AudioSource>().clip = Swipesounds[Random.Range(0,Swipesounds.Length)];
            if (!Swipeobj.GetComponent<AudioSource>().isPlaying)
            {
                Swipeobj.GetComponent<AudioSource>().Play();
            }
		}
    }
    void Upwardforce()
    {
        // Only on ground named Container: an upward push of 350 times mass, and the player
        // object's local roll is tweened back to 0 after 0.1 s.
        if (_playerref.Groundname == "Container")
        {
            _playerref.Vehicle.GetComponent<Rigidbody>().AddForce(_playerref.Vehicle.transform.up * _playerref.Vehicle.GetComponent<Rigidbody>().mass * 350);
            iTween.RotateTo(_playerref.gameObject, iTween.Hash("z", 0, "time", 0.1f, "delay", 0.1f, "islocal", true));
        }
    }
}
