/*
 * Turns the trigger contacts of this object into the player car's game rules: turn prompts, jumps
 * and landings, handing steering to and from a path follower, timed power-ups, hits with AI
 * traffic and obstacles, save points and tutorial pauses. OnTriggerEnter tests the collider's tag,
 * name or layer in a chain of independent checks. Most branches schedule their own undo by Invoke
 * or a coroutine, so state set on entry is cleared later by a named method such as Disableshield,
 * Resetwheels or Resetobject. Carcrashed ends every power-up and, after a delay, opens a repair or
 * loading screen; Resetplayercar puts the car back using the snapshot taken at the last Savepoint
 * trigger. Shared state is the Playercontrols instance cached in Start, the global Physics.gravity
 * and Time.timeScale, and the static AIcontrol.Currentpoint.
 */
using UnityEngine;
using System.Collections;

public class Playercollisions : MonoBehaviour
{
    /// <summary>
    /// World x and z of the parent, captured once in Awake before any movement.
    /// </summary>
    public float Setxvalue;
    public float Setzvalue;
    public bool Checkzvalue;
    /// <summary>
    /// The turn trigger the car is currently inside. It is set on entering a Forwardtrigger,
    /// Lefttrigger or Righttrigger and nulled on leaving one or on a crash. Left and right triggers
    /// only claim it while it is null, so with overlapping turn triggers the first one entered is
    /// kept. A Forwardtrigger always overwrites it.
    /// </summary>
    public GameObject Turnobj;
    /// <summary>
    /// Parent object of the last Path trigger entered; cleared when a Pathend trigger is reached.
    /// </summary>
    public GameObject Pathobj;
    /// <summary>
    /// Kind of the last turn trigger entered, as "Forward", "Left" or "Right". A right trigger
    /// updates it even when Turnobj is already held by another trigger.
    /// </summary>
    public string Previousstate = "Forward";
    /// <summary>
    /// Savepointobj, Savepointrotation and waypointcontainerobj, together with Currentcount and
    /// Islookstatus, form one snapshot written in a single step on a Savepoint trigger and read
    /// back by Resetplayercar. Savepointobj's root is also searched for AIreferences whenever audio
    /// is muted.
    /// </summary>
    public GameObject Savepointobj;
    public GameObject waypointcontainerobj;
    public Vector3 Savepointrotation;
    /// <summary>
    /// Camera distance read in Start; an Enableswipe trigger restores exactly this value.
    /// </summary>
    float Previousdistance;
    /// <summary>
    /// Vehicle drag from before a FrontNBack contact multiplied it by twenty; Slowdowncar puts it
    /// back.
    /// </summary>
    float Previousdrag;
    /// <summary>
    /// True from a Jump trigger until the next Ground trigger, or until a Dontjump trigger clears
    /// it. While it is true, LateUpdate keeps steering the car's rotation toward an upright pose.
    /// </summary>
    public bool Inair;
    /// <summary>
    /// Vehicle Euler angles captured at takeoff. Checkrotation clamps this copy in place and uses
    /// it as the in-air target orientation.
    /// </summary>
    Vector3 Carrot;
    /// <summary>
    /// Static handle to the most recent instance whose Awake has run.
    /// </summary>
    public static Playercollisions Mee;
    Playercontrols _playerref;
    public GameObject BoosterEffectPosi;
    /// <summary>
    /// Islooknow as it stood at the last save point; Resetplayercar restores it.
    /// </summary>
    bool Islookstatus;
    public GameObject Attachtrackobj;
    UIcontrol _UIcontrolref;
    /// <summary>
    /// AIcontrol.Currentpoint as it stood at the last save point; Resetplayercar writes it back.
    /// </summary>
    int Currentcount;
    float Tempdragvalue;
    Vector3 tranpos;
    /// <summary>
    /// True during the three-second grace after a hit on an active shield. While it is set, a
    /// second hit cannot restart the grace. Picking up a new shield clears it, so the pending
    /// Disableshieldeffect leaves the fresh shield alone.
    /// </summary>
    bool Isshielddisabled;

    /// <summary>
    /// Records the parent's x and z and registers this instance as Mee. Because this runs in Awake,
    /// other scripts can reach Mee from their own Start.
    /// </summary>
    void Awake()
    {
        Vector3 Tmppos = transform.parent.transform.position;
        Setxvalue = Tmppos.x;
        Setzvalue = Tmppos.z;
        Checkzvalue = false;
        Mee = this;
    }

    /// <summary>
    /// Caches the camera distance and the Playercontrols and UIcontrol singletons, and builds the
    /// raycast mask. OnTriggerEnter dereferences _playerref and _UIcontrolref without checks, so
    /// both singletons must exist by the time Start runs.
    /// </summary>
    void Start()
    {
        Previousdistance = Playercam.Mee.Distance;
        // The mask stored is the bitwise complement of this literal, so the raycast in
        // MoveAIVehicles hits exactly the layers whose bits are clear in it.
        masklayer = 65531;
        masklayer = ~masklayer;

        if (Playercontrols.Mee)
        {
            _playerref = Playercontrols.Mee;
        }

        // Both timers start after one second and repeat every half second for as long as this
        // component lives. They are bound by method name strings, so renaming either target method
        // silently stops it.
        InvokeRepeating("Checkforattachtrack", 1f, 0.5f);
        InvokeRepeating("MoveAIVehicles", 1f, 0.5f);

        if (UIcontrol.Mee)
        {
            _UIcontrolref = UIcontrol.Mee;
        }
    }

    /// <summary>
    /// Each check below is a separate if rather than an else-if, so one collider can satisfy
    /// several branches at once, such as a tag branch and a name branch. Nothing is handled while
    /// the car is crashed; handling resumes only after Resetplayercar clears Iscrashed. The
    /// AI_Bodyhit branch can also return early, which skips every check that follows it for that
    /// collider.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (_playerref.Iscrashed)
        {
            return;
        }

        // AIStart once hit
        if (col.transform.name == "EnemyTrigger" &&
            col.transform.parent.GetComponent<AIreferences>())
        {
            // Starts the AI vehicles of a section when the car reaches that section's
            // EnemyTrigger. This only happens if the trigger's parent carries AIreferences.
            col.transform.parent.GetComponent<AIreferences>().StartAIVehicles();
        }

        // Entering a forward turn zone shows the drift button; OnTriggerExit hides it again.
        if (col.transform.tag == "Forwardtrigger" &&
            !_playerref.Iscrashed)
        {
            Turnobj = col.gameObject;
            Previousstate = "Forward";
            _UIcontrolref.Driftbtn.SetActive(true);
        }

        // The left zone shows only the left prompt and hides the right one, and only when no other
        // turn zone is already held.
        if (col.transform.tag == "Lefttrigger" &&
            !_playerref.Iscrashed &&
            Turnobj == null)
        {
            Turnobj = col.gameObject;
            Previousstate = "Left";
            _UIcontrolref.Leftside.SetActive(true);
            _UIcontrolref.Rightside.SetActive(false);
        }

        // Previousstate is set before the null test, so it records "Right" even when the prompt is
        // not switched.
        if (col.transform.tag == "Righttrigger" &&
            !_playerref.Iscrashed)
        {
			Previousstate = "Right";

            if (Turnobj == null)
            {
                Turnobj = col.gameObject;
                _UIcontrolref.Rightside.SetActive(true);
                _UIcontrolref.Leftside.SetActive(false);
            }
        }

        // Swipe
        if (col.tag == "Rampbegin")
        {
            // Blocks swipe input when the car enters a ramp; Enableswipe turns it back on 0.35
            // seconds later.
            _playerref.Isswipe = false;

            Invoke("Enableswipe", 0.35f);
        }

        //Jump
        if (col.gameObject.tag == "Jump")
        {
            // The takeoff sound plays only if the car is not already airborne, so a second Jump
            // trigger in mid-air does not replay it. The player's engine audio fades to silence
            // over 0.5 seconds, then back to full over 0.5 seconds after a 1.5-second delay.
            if (!Inair && _playerref._AIcar.Jumpsoundobj.GetComponent<AudioSource>())
            {
                _playerref._AIcar.Jumpsoundobj.GetComponent<AudioSource>().clip = _playerref._AIcar.Jumpsounds[0];
                _playerref._AIcar.Jumpsoundobj.GetComponent<AudioSource>().Play();
                iTween.AudioTo(_playerref.gameObject, iTween.Hash("volume", 0, "time", 0.5f, "easetype", "Linear"));
                iTween.AudioTo(_playerref.gameObject, iTween.Hash("volume", 1, "time", 0.5f, "delay", 1.5f, "easetype", "Linear"));
            }

            // Stuntnow stays true for 0.75 seconds; a Dontjump trigger can cancel it early.
            _playerref.Stuntnow = true;

            Invoke("Stutnfalse", 0.75f);

            // The orientation is captured before Inair is set, so Checkrotation has a target from
            // the first airborne frame.
            Carrot = _playerref.Vehicle.transform.eulerAngles;

            Inair = true;
            _playerref.Vehicle.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

            // Airborne gravity is standard -9.81, lighter than the -25 that every Ground contact
            // sets, so jumps hang longer than normal driving would allow.
            Physics.gravity = new Vector3(0, -9.81f, 0);

            if (_playerref)
            {
                _playerref.Shadowobj.SetActive(false);
            }

            // Clears both lateral steering flags on takeoff so no sideways input carries through
            // the jump.
            _playerref._AIcar.Isleft = _playerref._AIcar.Isright = false;
        }

        if (col.transform.tag == "Ground")
        {
            // A landing counts only after a real jump, so ordinary ground contacts while driving
            // neither play the landing sound nor add to Totaljumps. Residual spin is zeroed 0.25
            // seconds later by Angularyvel.
            if (Inair)
            {
                Invoke("Angularyvel", 0.25f);
                Inair = false;

                if (_playerref._AIcar.Jumpsoundobj.GetComponent<AudioSource>())
                {
                    _playerref._AIcar.Jumpsoundobj.GetComponent<AudioSource>().clip = _playerref._AIcar.Jumpsounds[1];
                    _playerref._AIcar.Jumpsoundobj.GetComponent<AudioSource>().Play();
                }

                if (Missiondata.Obj)
                {
                    Missiondata.Obj.Totaljumps++;
                    Missiondata.Obj.Checkmissionstatus("Jump");
                }
            }

            // Every ground contact sets gravity to -25 and shows the shadow again, whether or not
            // a jump came before it.
            Physics.gravity = new Vector3(0, -25, 0);
			if (_playerref.Shadowobj) 
			{
				_playerref.Shadowobj.SetActive(true);
			}

			_playerref._AIcar.Isleft = _playerref._AIcar.Isright = false;

            if (col.transform.name == "Container")
            {
                _playerref.Groundname = "Container";
            }
            else
            {
                _playerref.Groundname = "Ground";
            }
        }

        //Path
        if (col.gameObject.tag == "Path")
        {
            // Entering a Path trigger resets the shared waypoint counter to 0 and hands steering
            // to AIcontrol, which follows waypoints while Iscontrol is false.
            AIcontrol.Currentpoint = 0;

            Pathobj = col.transform.parent.gameObject;

            _playerref.Vehicle.GetComponent<AIcontrol>().enabled = true;
            _playerref.Vehicle.GetComponent<AIcontrol>().Isfollow = true;
            _playerref.Iscontrol = false;

            // When the camera has no Nowpoint, the lane comes from the trigger's own name. The
            // characters after the first four are parsed as an integer and one is subtracted, so a
            // name ending in "3" after four leading characters gives Playerindex 2. A name shorter
            // than four characters, or one with a non-numeric suffix, makes Substring or int.Parse
            // throw.
            if (!Playercam.Mee.Nowpoint)
            {
                if (col.transform.parent.GetComponent<Pathmanager>())
                {
                    col.transform.parent.GetComponent<Pathmanager>().Disablepathcolliders();

                    // Waypointset is rebuilt as a new array that holds the same GameObject
                    // references as the Pathmanager's Pathsets, in the same order.
                    _playerref._AIcar.Waypointset = new GameObject[col.transform.parent.GetComponent<Pathmanager>().Pathsets.Length];

                    for (int i = 0; i < _playerref._AIcar.Waypointset.Length; i++)
                    {
                        _playerref._AIcar.Waypointset[i] = col.transform.parent.GetComponent<Pathmanager>().Pathsets[i];
                    }

                    _playerref._AIcar.Playerindex = int.Parse(col.transform.name.Substring(4)) - 1;
                    _playerref._AIcar.Getwaypoints();
                }
            }
            else
            {
                if (col.transform.parent.GetComponent<Pathmanager>())
                {
                    _playerref._AIcar.Waypointset = new GameObject[col.transform.parent.GetComponent<Pathmanager>().Pathsets.Length];

                    for (int i = 0; i < _playerref._AIcar.Waypointset.Length; i++)
                    {
                        _playerref._AIcar.Waypointset[i] = col.transform.parent.GetComponent<Pathmanager>().Pathsets[i];
                    }

                    // With a camera Nowpoint the lane is always index 1. On the help page,
                    // Changetrack moves it to index 2 eight seconds later.
                    if (!Helppage.obj)
                    {
                        _playerref._AIcar.Playerindex = 1;
                    }
                    else
                    {
                        _playerref._AIcar.Playerindex = 1;

                        Invoke("Changetrack", 8f);
                    }

                    _playerref._AIcar.Getwaypoints();
                }

            }
        }

        //End Of Path
        if (col.gameObject.tag == "Pathend")
        {
            // Leaving the path returns steering to the player, and Adjustvehilce snaps the car's
            // local yaw to its current direction.
            Pathobj = null;
            _playerref.Vehicle.GetComponent<AIcontrol>().enabled = false;
            _playerref.Vehicle.GetComponent<AIcontrol>().Isfollow = false;
            _playerref.Iscontrol = true;

            Adjustvehilce();
        }

        //Disable Swipe
        if (col.tag == "Disableswipe")
        {
            // Disabling swipe pulls the camera back by 3 units.
            _playerref.Isswipe = false;
            Playercam.Mee.Distance = Playercam.Mee.Distance + 3;
        }

        //Enable Swipe
        if (col.tag == "Enableswipe")
        {
            _playerref.Isswipe = true;
            // Restores the distance captured in Start rather than subtracting 3, so any other
            // distance change made since then is dropped too.
            Playercam.Mee.Distance = Previousdistance;

            Adjustcamera();
        }

        //Wheel Mass
        if (col.tag == "Slowit")
        {
            // The four wheels weigh 5000 for one second; Resetwheels then sets them to 1000
            // whatever they weighed before.
            _playerref._AIcar.Frontleft.mass = 5000f;
            _playerref._AIcar.Frontright.mass = 5000f;
            _playerref._AIcar.Rearright.mass = 5000f;
            _playerref._AIcar.Rearleft.mass = 5000f;

            Invoke("Resetwheels", 1f);
        }

        //LookNow
        if (col.tag == "Looknow")
        {
            _playerref.Islooknow = true;
        }

        //DisableLookNow
        if (col.tag == "DisableLooknow")
        {
            _playerref.Islooknow = false;

            // The camera eases to pitch 25 over one second, with yaw 0 for Forward, 90 for Right
            // and -90 for every other direction.
            if (_playerref.Direction == Playercontrols.Carstate.Forward)
            {
                iTween.RotateTo(Playercam.Mee.gameObject, iTween.Hash("x", 25, "y", 0, "z", 0, "time", 1, "easetype", "Linear"));
            }
            else if (_playerref.Direction == Playercontrols.Carstate.Right)
            {
                iTween.RotateTo(Playercam.Mee.gameObject, iTween.Hash("x", 25, "y", 90, "z", 0, "time", 1, "easetype", "Linear"));
            }
            else
            {
                iTween.RotateTo(Playercam.Mee.gameObject, iTween.Hash("x", 25, "y", -90, "z", 0, "time", 1, "easetype", "Linear"));
            }
        }

        //Coin
        if (col.tag == "Coin" && col.gameObject.GetComponent<Disableit>())
        {
            col.gameObject.GetComponent<Disableit>().onCoinHit();
        }

        //Magnet
        if (col.tag == "Magnet")
        {
            // Every power-up pickup follows the same pattern. The pickup is hidden and shown again
            // after 10 seconds by Enablenow. Any pending expiry is cancelled and rescheduled, so a
            // second pickup restarts the full duration. The UI bar is reset to full and shrunk to
            // zero over that same duration, mission counters are updated, and a sound is played by
            // its index in Powersounds.
            col.gameObject.SetActive(false);
            StartCoroutine(Enablenow(col.gameObject));

            _playerref.Magnetobj.SetActive(true);
            // Without this cancel, the expiry left from an earlier magnet would switch the new one
            // off early.
            CancelInvoke("Disablemagnet");
            Invoke("Disablemagnet", Playercontrols.Mangettime);

            _UIcontrolref.Magnetpowerbar.SetActive(true);
            // The bar is first set to full scale instantly; the shrinking tween is delayed by 0.01
            // seconds so it starts after that reset has been applied.
            iTween.ScaleTo(_UIcontrolref.Magnetpowerbar.transform.FindChild("Bar").gameObject, iTween.Hash("x", 1, "time", 0, "islocal",
                                                                                                          true));
            iTween.ScaleTo(_UIcontrolref.Magnetpowerbar.transform.FindChild("Bar").gameObject, iTween.Hash("x", 0, "time",
                                                                                                          Playercontrols.Mangettime, "delay", 0.01f, "easetype", "Linear",
                                                                                                          "islocal", true));

            if (Missiondata.Obj)
            {
                Missiondata.Obj.Totalmagnets++;
                Missiondata.Obj.Checkmissionstatus("Magnet");
            }

            if (_playerref._AIcar.Powersoundobj.GetComponent<AudioSource>())
            {
                _playerref._AIcar.Powersoundobj.GetComponent<AudioSource>().clip = _playerref._AIcar.Powersounds[1];
                _playerref._AIcar.Powersoundobj.GetComponent<AudioSource>().Play();
            }
        }

        //Shield
        if (col.tag == "Shield")
        {
            col.gameObject.SetActive(false);
            StartCoroutine(Enablenow(col.gameObject));

            _playerref.Shieldobj.SetActive(true);
            _playerref.ShowShieldECollectEffect(BoosterEffectPosi.transform.position);

            _playerref.ShowShieldEffect();

			_playerref.Isshield = true;
            // A new shield ends the grace period of a hit on the old one.
            Isshielddisabled = false;
            CancelInvoke("Disableshield");
            Invoke("Disableshield", Playercontrols.Shieldtime);
            // Hideshield starts the blink cycle four seconds before expiry, signalling that the
            // shield is running out. With a Shieldtime of 10, it starts at 6 seconds and
            // Disableshield ends it at 10.
            Invoke("Hideshield", Playercontrols.Shieldtime - 4);

            // A shield ends any running invisibility, and the invisible pickup likewise calls
            // Disableshield, so the two never run together.
            DisableInvisible();

            _playerref.Vehicle.Applyoriginalmat();

            _UIcontrolref.Shieldpowerbar.SetActive(true);
            iTween.ScaleTo(_UIcontrolref.Shieldpowerbar.transform.FindChild("Bar").gameObject, iTween.Hash("x", 1, "time", 0, "islocal",
                                                                                                           true));
            iTween.ScaleTo(_UIcontrolref.Shieldpowerbar.transform.FindChild("Bar").gameObject, iTween.Hash("x", 0, "time",
                                                                                                           Playercontrols.Shieldtime, "delay", 0.01f, "easetype", "Linear",
                                                                                                           "islocal", true));

            if (Missiondata.Obj)
            {
                Missiondata.Obj.Totalshields++;
                Missiondata.Obj.Checkmissionstatus("Shield");
            }

            if (_playerref._AIcar.Powersoundobj.GetComponent<AudioSource>())
            {
                _playerref._AIcar.Powersoundobj.GetComponent<AudioSource>().clip = _playerref._AIcar.Powersounds[2];
                _playerref._AIcar.Powersoundobj.GetComponent<AudioSource>().Play();
            }
        }

        //Invisible
        if (col.tag == "Invisible")
        {
			col.gameObject.SetActive(false);
			StartCoroutine(Enablenow(col.gameObject));
			
			// Invisibility lasts Inivisibletime seconds; DisableInvisible reverses everything set
			// here.
			_playerref.Isinvisible = true;
			CancelInvoke("DisableInvisible");
			Invoke("DisableInvisible", Playercontrols.Inivisibletime);

            _playerref.ShowShieldECollectEffect(BoosterEffectPosi.transform.position);

            _UIcontrolref.Invisiblepowerbar.SetActive(true);
            iTween.ScaleTo(_UIcontrolref.Invisiblepowerbar.transform.FindChild("Bar").gameObject, iTween.Hash("x", 1, "time", 0, "islocal",
                                                                                                              true));
            iTween.ScaleTo(_UIcontrolref.Invisiblepowerbar.transform.FindChild("Bar").gameObject, iTween.Hash("x", 0, "time",
                                                                                                              Playercontrols.Inivisibletime, "delay", 0.01f, "easetype", "Linear",
                                                                                                              "islocal", true));
			
			// Collisions between layers 1 and 8 are ignored until DisableInvisible turns them back
			// on. The selected body also moves to layer 4; Carselected is 1-based, hence the minus
			// one.
			Physics.IgnoreLayerCollision (1, 8, true);

			Disableshield ();
			_playerref.Vehicle.Applyoriginalmat ();
			_playerref.Vehicle.Applyinvisible ();
			_playerref.Vehicle.Totalcarbodies [Playercontrols.Carselected - 1].gameObject.layer = 4;

            if (Missiondata.Obj)
            {
                Missiondata.Obj.Totalinvisibles++;
                Missiondata.Obj.Checkmissionstatus("Invisible");
            }

            if (_playerref._AIcar.Powersoundobj.GetComponent<AudioSource>())
            {
                _playerref._AIcar.Powersoundobj.GetComponent<AudioSource>().clip = _playerref._AIcar.Powersounds[3];
                _playerref._AIcar.Powersoundobj.GetComponent<AudioSource>().Play();
            }
        }

        //Gun
        if (col.tag == "Gun")
        {
            col.gameObject.SetActive(false);
            StartCoroutine(Enablenow(col.gameObject));

            // The gun has a fixed 7-second duration, and a second pickup restarts it.
            _playerref.Gunobject.SetActive(true);
            CancelInvoke("Disablegun");
            Invoke("Disablegun", 7f);
        }

        //Booster
        if (col.tag == "Booster")
        {
            col.gameObject.SetActive(false);
            StartCoroutine(Enablenow(col.gameObject));

            // The count is clamped to the range 1 to 10 after increasing, so at 10 it stays 10 and
            // a count of 0 or below becomes 1.
            Playercontrols.Boostercount++;
            Playercontrols.Boostercount = Mathf.Clamp(Playercontrols.Boostercount, 1, 10);

            _UIcontrolref.Checkbooster();

            // On the help page this undoes the 0.01 time scale that the Acquirebooster step sets.
            if (Helppage.obj)
            {
                Time.timeScale = 1;
            }

            if (Missiondata.Obj)
            {
                Missiondata.Obj.Totalboosters++;
                Missiondata.Obj.Checkmissionstatus("Booster");
            }

            if (_playerref._AIcar.Powersoundobj.GetComponent<AudioSource>())
            {
                _playerref._AIcar.Powersoundobj.GetComponent<AudioSource>().clip = _playerref._AIcar.Powersounds[0];
                _playerref._AIcar.Powersoundobj.GetComponent<AudioSource>().Play();
            }
        }

        //DoubleCoins
        if (col.tag == "Doublecoins")
        {
            col.gameObject.SetActive(false);
            StartCoroutine(Enablenow(col.gameObject));

            _playerref.Isdouble = true;
            CancelInvoke("Disabledouble");
            Invoke("Disabledouble", Playercontrols.Doubletime);

            _UIcontrolref.Doublepowerbar.SetActive(true);
            iTween.ScaleTo(_UIcontrolref.Doublepowerbar.transform.FindChild("Bar").gameObject, iTween.Hash("x", 1, "time", 0, "islocal",
                                                                                                           true));
            iTween.ScaleTo(_UIcontrolref.Doublepowerbar.transform.FindChild("Bar").gameObject, iTween.Hash("x", 0, "time",
                                                                                                           Playercontrols.Doubletime, "delay", 0.01f, "easetype", "Linear",
                                                                                                           "islocal", true));

            if (Missiondata.Obj)
            {
                Missiondata.Obj.Totaldoubles++;
                Missiondata.Obj.Checkmissionstatus("Double");
            }

            if (_playerref._AIcar.Powersoundobj.GetComponent<AudioSource>())
            {
                _playerref._AIcar.Powersoundobj.GetComponent<AudioSource>().clip = _playerref._AIcar.Powersounds[4];
                _playerref._AIcar.Powersoundobj.GetComponent<AudioSource>().Play();
            }
        }

        //Dontjump
        if (col.tag == "Dontjump")
        {
            // Disables the sibling Jump and Jumptrigger colliders for 10 seconds, then
            // Revertdontjump enables them again. The stunt timer is cancelled and Inair is
            // cleared, so no landing is counted.
            col.transform.parent.transform.FindChild("Jump").GetComponent<Collider>().enabled = false;
            col.transform.parent.transform.FindChild("Jumptrigger").GetComponent<Collider>().enabled = false;
            StartCoroutine(Revertdontjump(col.transform.parent.transform.FindChild("Jumptrigger").gameObject,
                                          col.transform.parent.transform.FindChild("Jump").gameObject));

            _playerref.Stuntnow = false;
            CancelInvoke("Stutnfalse");
            Inair = false;
        }

        //Obstacles
        if (col.tag == "Obstacle")
        {
            // When invisible, the obstacle stops blocking for 10 seconds: a MeshCollider is
            // disabled, while other colliders are turned into triggers. Resetobject restores both
            // forms. When not invisible the car crashes, even if a shield is active.
            if (_playerref.Isinvisible)
            {
                if (col.GetComponent<Collider>())
                {
                    if (col.GetComponent<MeshCollider>())
                    {
                        col.GetComponent<MeshCollider>().enabled = false;

                        StartCoroutine(Resetobject(col.transform.gameObject, col.tag));
                    }
                    else
                    {
                        col.GetComponent<Collider>().isTrigger = true;

                        StartCoroutine(Resetobject(col.transform.gameObject, col.tag));
                    }
                }

                // A shielded and invisible car still spends its shield on an obstacle. The grace
                // starts only if one is not already running.
                if (_playerref.Isshield && !Isshielddisabled)
                {
                    StartCoroutine(Disableshieldeffect());
                }
            }
            else
            {
                Carcrashed();
            }
        }

        //Vehicles
        if (col.gameObject.layer == 17)
        {
            // For colliders on layer 17, a shield or invisibility turns the collider into a
            // trigger for 10 seconds. Without either, this branch does nothing.
            if (_playerref.Isshield || _playerref.Isinvisible)
            {
                if (col.GetComponent<Collider>())
                {
                    col.GetComponent<Collider>().isTrigger = true;

                    StartCoroutine(Resetobject(col.transform.gameObject, col.tag));
                }

                if (_playerref.Isshield && !Isshielddisabled)
                {
                    StartCoroutine(Disableshieldeffect());
                }
            }
        }

        //Body Hit
        if (col.transform.name == "AI_Bodyhit")
        {
            // Returns from the whole method, so for an invisible car the checks below, including
            // FrontNBack, Savepoint and the tutorial triggers, are skipped for this collider.
            if (_playerref.Isinvisible)
            {
                return;
            }

            if (col.transform.parent.GetComponent<AIenemycarcontrol>())
            {
                if (col.transform.tag != "HeavyVehicle")
                {
                    // The push direction follows the player's lane, read from the characters after
                    // the first four of the waypoint container's name. Lane 1 gives -1 and lane 2
                    // gives Random.Range(-1, 1), whose integer form excludes the maximum and so
                    // yields only -1 or 0. Every other lane gives +1.
                    int Randomvalue = int.Parse(_playerref._AIcar.Waypointcontainer.name.Substring(4));

                    if (Randomvalue == 1)
                    {
                        col.transform.parent.GetComponent<AIenemycarcontrol>().Applyforce(0f, -1f);
                    }
                    else if (Randomvalue == 2)
                    {
                        col.transform.parent.GetComponent<AIenemycarcontrol>().Applyforce(0f, UnityEngine.Random.Range(-1, 1));
                    }
                    else
                    {
                        col.transform.parent.GetComponent<AIenemycarcontrol>().Applyforce(0f, 1f);
                    }

                    StartCoroutine(Reducespeedofcar());

                    col.transform.parent.GetComponent<AIenemycarcontrol>().Lefthit.SetActive(false);
                    col.transform.parent.GetComponent<AIenemycarcontrol>().Righthit.SetActive(false);
                    col.transform.parent.GetComponent<AIenemycarcontrol>().Bodyhit.SetActive(false);
                }
                else if (col.tag == "HeavyVehicle")
                {
                    col.transform.parent.GetComponent<AIenemycarcontrol>().Lefthit.SetActive(false);
                    col.transform.parent.GetComponent<AIenemycarcontrol>().Righthit.SetActive(false);
                    col.transform.parent.GetComponent<AIenemycarcontrol>().Bodyhit.SetActive(false);

                    // Hitting a heavy vehicle without a shield disables its wheels, stops its
                    // tweens, removes its Rigidbody and then crashes the player. With a shield,
                    // the heavy vehicle is pushed like a normal one and the shield is used up
                    // through the three-second grace.
                    if (!_playerref.Isshield)
                    {
                        col.transform.parent.GetComponent<AIenemycarcontrol>().FrontLeftWheel.enabled = false;
                        col.transform.parent.GetComponent<AIenemycarcontrol>().FrontRightWheel.enabled = false;
                        col.transform.parent.GetComponent<AIenemycarcontrol>().RearRightWheel.enabled = false;
                        col.transform.parent.GetComponent<AIenemycarcontrol>().RearLeftWheel.enabled = false;
                        col.transform.parent.GetComponent<AIenemycarcontrol>().CancelInvoke("Downforce");

                        if (iTween.Count(col.transform.parent.GetComponent<AIenemycarcontrol>().gameObject) >= 1)
                        {
                            iTween.Stop(col.transform.parent.GetComponent<AIenemycarcontrol>().gameObject);
                        }

                        // Unity destroys the component at the end of the frame, so the Rigidbody
                        // is still present while the rest of this method runs.
                        Destroy(col.transform.parent.GetComponent<AIenemycarcontrol>().GetComponent<Rigidbody>());

                        Carcrashed();
                    }
                    else
                    {
                        int Randomvalue = int.Parse(_playerref._AIcar.Waypointcontainer.name.Substring(4));

                        if (Randomvalue == 1)
                        {
                            col.transform.parent.GetComponent<AIenemycarcontrol>().Applyforce(0f, -1f);
                        }
                        else if (Randomvalue == 2)
                        {
                            col.transform.parent.GetComponent<AIenemycarcontrol>().Applyforce(0f, UnityEngine.Random.Range(-1, 1));
                        }
                        else
                        {
                            col.transform.parent.GetComponent<AIenemycarcontrol>().Applyforce(0f, 1f);
                        }

                        StartCoroutine(Reducespeedofcar());

                        if (_playerref.Isshield && !Isshielddisabled)
                        {
                            StartCoroutine(Disableshieldeffect());
                        }
                    }
                }
            }
            else if (col.transform.parent.GetComponent<MovingAICar>())
            {
                if (col.transform.tag != "HeavyVehicle")
                {
                    int Randomvalue = int.Parse(_playerref._AIcar.Waypointcontainer.name.Substring(4));

                    if (Randomvalue == 1)
                    {
                        col.transform.parent.GetComponent<MovingAICar>().Applyforce(0f, -1f);
                    }
                    else if (Randomvalue == 2)
                    {
                        col.transform.parent.GetComponent<MovingAICar>().Applyforce(0f, UnityEngine.Random.Range(-1, 1));
                    }
                    else
                    {
                        col.transform.parent.GetComponent<MovingAICar>().Applyforce(0f, 1f);
                    }

                    StartCoroutine(Reducespeedofcar());

                    col.transform.parent.GetComponent<MovingAICar>().Lefthit.SetActive(false);
                    col.transform.parent.GetComponent<MovingAICar>().Righthit.SetActive(false);
                    col.transform.parent.GetComponent<MovingAICar>().Bodyhit.SetActive(false);
                }
                else if (col.tag == "HeavyVehicle")
                {
                    col.transform.parent.GetComponent<MovingAICar>().Lefthit.SetActive(false);
                    col.transform.parent.GetComponent<MovingAICar>().Righthit.SetActive(false);
                    col.transform.parent.GetComponent<MovingAICar>().Bodyhit.SetActive(false);

                    if (!_playerref.Isshield)
                    {
                        // The MovingAICar form also shrinks each wheel's radius to zero before
                        // disabling it.
                        col.transform.parent.GetComponent<MovingAICar>().FrontLeftWheel.radius = 0;
                        col.transform.parent.GetComponent<MovingAICar>().FrontRightWheel.radius = 0;
                        col.transform.parent.GetComponent<MovingAICar>().RearRightWheel.radius = 0;
                        col.transform.parent.GetComponent<MovingAICar>().RearLeftWheel.radius = 0;

                        col.transform.parent.GetComponent<MovingAICar>().FrontLeftWheel.enabled = false;
                        col.transform.parent.GetComponent<MovingAICar>().FrontRightWheel.enabled = false;
                        col.transform.parent.GetComponent<MovingAICar>().RearRightWheel.enabled = false;
                        col.transform.parent.GetComponent<MovingAICar>().RearLeftWheel.enabled = false;

                        if (iTween.Count(col.transform.parent.GetComponent<MovingAICar>().gameObject) >= 1)
                        {
                            iTween.Stop(col.transform.parent.GetComponent<MovingAICar>().gameObject);
                        }

                        Destroy(col.transform.parent.GetComponent<MovingAICar>().GetComponent<Rigidbody>());

                        Carcrashed();
                    }
                    else
                    {
                        int Randomvalue = int.Parse(_playerref._AIcar.Waypointcontainer.name.Substring(4));

                        if (Randomvalue == 1)
                        {
                            col.transform.parent.GetComponent<MovingAICar>().Applyforce(0f, -1f);
                        }
                        else if (Randomvalue == 2)
                        {
                            col.transform.parent.GetComponent<MovingAICar>().Applyforce(0f, UnityEngine.Random.Range(-1, 1));
                        }
                        else
                        {
                            col.transform.parent.GetComponent<MovingAICar>().Applyforce(0f, 1f);
                        }

                        StartCoroutine(Reducespeedofcar());

                        if (_playerref.Isshield && !Isshielddisabled)
                        {
                            StartCoroutine(Disableshieldeffect());
                        }
                    }
                }
            }

            // Every body hit shows the hit effect, including the heavy-vehicle crash.
            _playerref.ShowHitEffect(col.name);
        }

        // AI left hit
        if (col.transform.name == "AI_Lefthit")
        {
            // Side hits push the AI car with +1 from the left and -1 from the right as the first
            // argument. Only heavy vehicles also slow the player, and side hits are handled even
            // when the car is invisible.
            if (col.transform.parent.GetComponent<AIenemycarcontrol>())
            {
                if (col.transform.tag != "HeavyVehicle")
                {
                    col.transform.parent.GetComponent<AIenemycarcontrol>().Applyforce(1f, 0f);
                }
                else if (col.tag == "HeavyVehicle")
                {
                    col.transform.parent.GetComponent<AIenemycarcontrol>().Applyforce(1f, 0f);
                    StartCoroutine(Reducespeedofcar());
                }
            }
            else if (col.transform.parent.GetComponent<MovingAICar>())
            {
                if (col.transform.tag != "HeavyVehicle")
                {
                    col.transform.parent.GetComponent<MovingAICar>().Applyforce(1f, 0f);
                }
                else if (col.tag == "HeavyVehicle")
                {
                    col.transform.parent.GetComponent<MovingAICar>().Applyforce(1f, 0f);
                    StartCoroutine(Reducespeedofcar());
                }
            }

            _playerref.ShowHitEffect(col.name);
        }

        // AI right hit
        if (col.transform.name == "AI_Righthit")
        {
            if (col.transform.parent.GetComponent<AIenemycarcontrol>())
            {
                if (col.transform.tag != "HeavyVehicle")
                {
                    col.transform.parent.GetComponent<AIenemycarcontrol>().Applyforce(-1f, 0f);
                }
                else if (col.tag == "HeavyVehicle")
                {
                    col.transform.parent.GetComponent<AIenemycarcontrol>().Applyforce(-1f, 0f);
                    StartCoroutine(Reducespeedofcar());
                }
            }
            else if (col.transform.parent.GetComponent<MovingAICar>())
            {
                if (col.transform.tag != "HeavyVehicle")
                {
                    col.transform.parent.GetComponent<MovingAICar>().Applyforce(-1f, 0f);
                }
                else if (col.tag == "HeavyVehicle")
                {
                    col.transform.parent.GetComponent<MovingAICar>().Applyforce(-1f, 0f);
                    StartCoroutine(Reducespeedofcar());
                }
            }

            _playerref.ShowHitEffect(col.name);
        }

        if (col.name == "FrontNBack")
        {
            // Drag is captured before the coroutine multiplies it, and not again while an earlier
            // contact still holds it raised, so Slowdowncar can restore the exact value.
            if (_playerref.Vehicle.GetComponent<Rigidbody>().drag != Previousdrag * 20f)
                Previousdrag = _playerref.Vehicle.GetComponent<Rigidbody>().drag;
            // Overlapping contacts each start their own coroutine; the first one to finish
            // restores Previousdrag for all of them.
            StartCoroutine(Slowdowncar());
        }

        if ((col.transform.tag == "Savepoint") && !_playerref.Iscrashed)
        {
            // Saves everything Resetplayercar needs in one step. The rotation comes from the
            // Playercontrols transform, while the position comes from the trigger.
            _playerref.Savepointposition = col.transform.position;

            Currentcount = AIcontrol.Currentpoint;
            Savepointobj = col.transform.gameObject;
            Savepointrotation = _playerref.transform.eulerAngles;
            waypointcontainerobj = _playerref._AIcar.Waypointcontainer;
            Islookstatus = _playerref.Islooknow;
        }

        if (col.transform.tag == "Tunnelstart")
        {
            // Starts the twelve-second gravity sequence of Setgravity.
            Setgravity();
        }

        if (col.transform.tag == "Invisiblecollider" &&
            _playerref.Isinvisible)
        {
            // Carcrashed already clears invisibility through DisableInvisible; this line sets the
            // same flag again.
            Carcrashed();
            _playerref.Isinvisible = false;
        }

        if (col.transform.name == "Leftswipe")
        {
            // Each tutorial step freezes time completely, records its step number in Helpcount,
            // mutes audio and deactivates its own trigger so it fires only once. Nothing in this
            // method resumes time.
            Time.timeScale = 0;

            if (Helppage.obj)
            {
                Helppage.obj.Helpcount = 1;
                Helppage.obj.Hideall();
                Helppage.obj.Leftswipetxt.SetActive(true);
                Helppage.obj.Helplevelitis.SetActive(false);
                Muteallsources();
            }

            col.gameObject.SetActive(false);
            _playerref.Isswipe = true;
        }

        if (col.transform.name == "Rightswipe")
        {
            Time.timeScale = 0;

            if (Helppage.obj)
            {
                Helppage.obj.Helpcount = 2;
                Helppage.obj.Hideall();
                Helppage.obj.Rightswipetxt.SetActive(true);
                Helppage.obj.Helplevelitis.SetActive(false);
                Muteallsources();
            }

            col.gameObject.SetActive(false);
            _playerref.Isswipe = true;
        }

        if (col.transform.name == "Stuntswipe1")
        {
            Time.timeScale = 0;

            if (Helppage.obj)
            {
                Helppage.obj.Helpcount = 3;
                Helppage.obj.Hideall();
                Helppage.obj.Rightstunttxt.SetActive(true);
                Helppage.obj.Helplevelitis.SetActive(false);
                Muteallsources();
            }

            col.gameObject.SetActive(false);
            _playerref.Isswipe = true;
        }

        if (col.transform.name == "Stuntswipe2")
        {
            Time.timeScale = 0;

            if (Helppage.obj)
            {
                Helppage.obj.Helpcount = 4;
                Helppage.obj.Hideall();
                Helppage.obj.Leftstunttxt.SetActive(true);
                Helppage.obj.Helplevelitis.SetActive(false);
                Muteallsources();
            }

            col.gameObject.SetActive(false);
            _playerref.Isswipe = true;
        }

        if (col.transform.name == "Driftswipe")
        {
            Time.timeScale = 0;

            if (Helppage.obj)
            {
                Helppage.obj.Helpcount = 5;
                Helppage.obj.Hideall();
                Helppage.obj.Drifttxt.SetActive(true);
                Helppage.obj.Helplevelitis.SetActive(false);
                Muteallsources();
            }

            col.gameObject.SetActive(false);
            _playerref.Isswipe = true;
        }

        if (col.transform.name == "Acquirebooster")
        {
            // Invoke runs on scaled time, so at a scale of 0.01 the 0.02-second Maketimereset
            // arrives after about 2 real seconds. Helppage's 2-second Hideall spends 0.02 scaled
            // seconds in the slow phase and the remaining 1.98 at normal speed, for about 4 real
            // seconds in total.
            Time.timeScale = 0.01f;

            if (Helppage.obj)
            {
                Helppage.obj.Helpcount = 6;
                Helppage.obj.Hideall();
                Helppage.obj.Boostertxt.SetActive(true);
                Helppage.obj.Helplevelitis.SetActive(false);
                Helppage.obj.Invoke("Hideall", 2f);
                Muteallsources();
            }

            col.gameObject.SetActive(false);
            _playerref.Isswipe = true;

            Invoke("Maketimereset", 0.02f);
        }

        if (col.transform.name == "Usebooster")
        {
            Time.timeScale = 0;

            if (Helppage.obj)
            {
                Helppage.obj.Helpcount = 7;
                Helppage.obj.Hideall();
                Helppage.obj.Useboostertxt.SetActive(true);
                Helppage.obj.Helplevelitis.SetActive(false);
                Muteallsources();
            }

            col.gameObject.SetActive(false);
            _playerref.Isswipe = true;
        }

        if (col.transform.name == "Acquiremagnet")
        {
            // This step sets no Helpcount, and swipe is turned off only when a help page exists.
            Time.timeScale = 0.01f;

            col.gameObject.SetActive(false);

            Invoke("Maketimereset", 0.02f);

            if (Helppage.obj)
            {
                Helppage.obj.Hideall();
                Helppage.obj.Usemagnettxt.SetActive(true);
                Helppage.obj.Helplevelitis.SetActive(false);
                _playerref.Isswipe = false;
                Helppage.obj.Invoke("Hideall", 2f);
                Muteallsources();
            }
        }

        if (col.transform.name == "Acquireshield")
        {
            Time.timeScale = 0.01f;

            col.gameObject.SetActive(false);

            Invoke("Maketimereset", 0.02f);

            if (Helppage.obj)
            {
                Helppage.obj.Hideall();
                Helppage.obj.Useshieldtxt.SetActive(true);
                Helppage.obj.Helplevelitis.SetActive(false);
                Helppage.obj.Invoke("Hideall", 2f);
                _playerref.Isswipe = false;
                Muteallsources();
            }
        }

        if (col.transform.name == "Acquireinvisible")
        {
            Time.timeScale = 0.01f;

            col.gameObject.SetActive(false);

            Invoke("Maketimereset", 0.02f);

            // Swipe is enabled first, then turned off again when a help page exists.
            _playerref.Isswipe = true;

            if (Helppage.obj)
            {
                Helppage.obj.Helpcount = 9;
                Helppage.obj.Hideall();
                Helppage.obj.Useinvisibletxt.SetActive(true);
                Helppage.obj.Helplevelitis.SetActive(false);
                _playerref.Isswipe = false;
                Helppage.obj.Invoke("Hideall", 2f);
                Muteallsources();
            }
        }

        if (col.transform.name == "Carhithelp")
        {
            // Stops the AI car in place, cancels all of its pending invokes and mutes it before
            // the help text is shown.
            Time.timeScale = 0;

            if (col.transform.parent.GetComponent<Rigidbody>())
            {
                col.transform.parent.GetComponent<Rigidbody>().velocity = Vector3.zero;

                if (col.transform.parent.GetComponent<AIenemycarcontrol>())
                {
                    col.transform.parent.GetComponent<AIenemycarcontrol>().CancelInvoke();
                    col.transform.parent.GetComponent<AIenemycarcontrol>().Muteaudio();
                }
            }

            col.gameObject.SetActive(false);
            _playerref.Isswipe = true;

            if (Helppage.obj)
            {
                Helppage.obj.Helpcount = 8;
                Helppage.obj.Hideall();
                Helppage.obj.Usecardamagetxt.SetActive(true);
                Helppage.obj.Helplevelitis.SetActive(false);
                Muteallsources();
            }
        }
    }

    /// <summary>
    /// Ends the slow-motion phase of the tutorial pickup steps.
    /// </summary>
    void Maketimereset()
    {
        Time.timeScale = 1;
    }

    /// <summary>
    /// Moves the car onto lane index 2 and rebuilds its waypoints from that lane.
    /// </summary>
    void Changetrack()
    {
        _playerref._AIcar.Playerindex = 2;
        _playerref._AIcar.Getwaypoints();
    }

    /// <summary>
    /// Drives Time.timeScale from its current value to 0 with a bounce ease over 0.15 real seconds.
    /// The ignoretimescale option keeps the tween running as time slows; each step is applied
    /// through Idletime.
    /// </summary>
    void Idleit()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", Time.timeScale, "to", 0, "time", 0.15f, "delay", 0, "onupdatetarget", gameObject, "onupdate", "Idletime",
                                               "ignoretimescale", true, "easetype", iTween.EaseType.easeInOutBounce));
    }

    /// <summary>
    /// Eight tweens run gravity through four 3-second legs starting at 0, 3, 6 and 9 seconds. The x
    /// target goes to -50, 50, -50, then 0, and the y target goes to 0, 50, -50, then -25, ending
    /// at the ground value. Every leg starts from the gravity captured here, not from the previous
    /// target. From (0, -25, 0), for example, x drops back to 0 at the 3-second mark and then ramps
    /// toward 50.
    /// </summary>
    void Setgravity()
    {
        Vector3 tmpgrav = Physics.gravity;

        // Tweens run on this object and write each value through Setgravity_X and Setgravity_Y,
        // since a tween cannot assign a component of Physics.gravity directly.
        iTween.ValueTo(gameObject, iTween.Hash("from", tmpgrav.x, "to", -50, "time", 3, "delay", 0, "onupdatetarget", gameObject, "onupdate", "Setgravity_X",
                                               "easetype", iTween.EaseType.linear));
        iTween.ValueTo(gameObject, iTween.Hash("from", tmpgrav.y, "to", 0, "time", 3, "delay", 0, "onupdatetarget", gameObject, "onupdate",
                                               "Setgravity_Y", "easetype", iTween.EaseType.linear));

        iTween.ValueTo(gameObject, iTween.Hash("from", tmpgrav.x, "to", 50, "time", 3, "delay", 3, "onupdatetarget", gameObject, "onupdate",
                                               "Setgravity_X", "easetype", iTween.EaseType.linear));
        iTween.ValueTo(gameObject, iTween.Hash("from", tmpgrav.y, "to", 50, "time", 3, "delay", 3, "onupdatetarget", gameObject, "onupdate",
                                               "Setgravity_Y", "easetype", iTween.EaseType.linear));

        iTween.ValueTo(gameObject, iTween.Hash("from", tmpgrav.x, "to", -50, "time", 3, "delay", 6, "onupdatetarget", gameObject, "onupdate",
                                               "Setgravity_X", "easetype", iTween.EaseType.linear));
        iTween.ValueTo(gameObject, iTween.Hash("from", tmpgrav.y, "to", -50, "time", 3, "delay", 6, "onupdatetarget", gameObject, "onupdate",
                                               "Setgravity_Y", "easetype", iTween.EaseType.linear));

        iTween.ValueTo(gameObject, iTween.Hash("from", tmpgrav.x, "to", 0, "time", 3, "delay", 9, "onupdatetarget", gameObject, "onupdate",
                                               "Setgravity_X", "easetype", iTween.EaseType.linear));
        iTween.ValueTo(gameObject, iTween.Hash("from", tmpgrav.y, "to", -25, "time", 3, "delay", 9, "onupdatetarget", gameObject, "onupdate",
                                               "Setgravity_Y", "easetype", iTween.EaseType.linear));
    }

	/// <summary>
	/// Runs after the frame's other updates, so the distance readout uses the car's final position
	/// for the frame.
	/// </summary>
	void LateUpdate()
	{
		// Pressing R runs the full reset at the car's current position; the camera still moves to
		// the saved point.
		if (Input.GetKeyDown (KeyCode.R)) 
		{
			Resetplayercar(transform.position);
		}

		// Rotation correction is skipped while any iTween is running on the vehicle, so it does
		// not fight a scripted rotation.
		if (Inair && iTween.Count (_playerref.Vehicle.gameObject) < 1) 
		{
			Checkrotation ();
		}

		// Distance is measured along one axis from Initialpos: z when facing forward, x when
		// turning. With Initialpos at z = 100 and the car at z = 340, it is 240.
		if (_playerref.Direction == Playercontrols.Carstate.Forward) 
		{
			Pos1 =_playerref.Initialpos.transform.position;
			Pos2 = _playerref.transform.position;
			
			_playerref.Distancetravelled = Mathf.Abs (Pos1.z - Pos2.z);
		}

		if (_playerref.Direction == Playercontrols.Carstate.Right) 
		{
			Pos1 =_playerref.Initialpos.transform.position;
			Pos2 = _playerref.transform.position;
			
			_playerref.Distancetravelled = Mathf.Abs (Pos1.x - Pos2.x);
		}

		if (_playerref.Direction == Playercontrols.Carstate.Left) 
		{
			Pos1 =_playerref.Initialpos.transform.position;
			Pos2 = _playerref.transform.position;
			
			_playerref.Distancetravelled = Mathf.Abs (Pos1.x - Pos2.x);
		}
	}

	/// <summary>
	/// Every half second, if an attach track is set and lies within 150 units, Loopmanager is asked
	/// to check paths. It keeps asking for as long as the car stays in range.
	/// </summary>
	void Checkforattachtrack()
	{
		if (Attachtrackobj) 
		{
			float _distance = Vector3.Distance(transform.position,Attachtrackobj.transform.position);

			if(_distance < 150)
			{
				Loopmanager.Mee.Checkpathnow();
			}
		}
	}

	/// <summary>
	/// Scratch positions for LateUpdate and the target yaw for Checkrotation, reused on every
	/// frame.
	/// </summary>
	Vector3 Pos1;
	Vector3 Pos2;
	float Yrot = 0;

	/// <summary>
	/// Builds the in-air target from the takeoff angles and eases toward it. Euler components lie
	/// between 0 and 360, so each one is tested in two bands around 180. The target yaw is 0 for
	/// Forward, 90 for Right and 270 for Left.
	/// </summary>
	void Checkrotation()
	{
		if (_playerref.Direction == Playercontrols.Carstate.Forward) 
		{
			Yrot = 0;
		}

		if (_playerref.Direction == Playercontrols.Carstate.Right) 
		{
			Yrot = 90;
		}
		
		if (_playerref.Direction == Playercontrols.Carstate.Left) 
		{
			Yrot = 270;
		}
		
		// Pitch is limited to a small tilt. A takeoff pitch of 30 becomes 5 and one of 340 becomes
		// 355, while 8 is left as it is. Values of exactly 10, 180 and 350 fall outside every band
		// and stay unchanged.
		if (Carrot.x < 180 && Carrot.x > 10) 
		{
			Carrot.x = 5;
		}
		
		if (Carrot.x > 180 && Carrot.x < 350) 
		{
			Carrot.x = 355;
		}

		// Yaw outside 10 degrees of zero snaps to the direction's yaw. Yaw within 10 of zero is
		// kept even when the car faces Right; a captured yaw of 5, for example, stays 5.
		if (Carrot.y < 180 && Carrot.y > 10) 
		{
			Carrot.y = Yrot;
		}

		if (Carrot.y > 180 && Carrot.y < 350) 
		{
			Carrot.y = Yrot;
		}

		if (Carrot.z < 180 && Carrot.z > 10) 
		{
			Carrot.z = 0;
		}
		
		if (Carrot.z > 180 && Carrot.z < 350) 
		{
			Carrot.z = 0;
		}
		
		// The lerp moves a fraction 8 × deltaTime of the remaining angle each frame, about 0.13 at
		// 60 frames per second. This gives a fast ease-in that never quite overshoots.
		_playerref.Vehicle.gameObject.transform.rotation = Quaternion.Lerp(_playerref.Vehicle.gameObject.transform.rotation, Quaternion.Euler(Carrot), 8f * Time.deltaTime);
	}

	/// <summary>
	/// Leaving a turn zone releases Turnobj and hides its prompt. Leaving a side zone also clears
	/// Ischeckdrift.
	/// </summary>
	void OnTriggerExit(Collider col)
	{
		if (col.transform.tag == "Forwardtrigger")
		{
			Turnobj = null;
			_UIcontrolref.Driftbtn.SetActive(false);
		}

		if (col.transform.tag == "Lefttrigger")
		{
			Turnobj = null;
			_UIcontrolref.Rightside.SetActive(false);
			_UIcontrolref.Leftside.SetActive(false);
			_playerref.Ischeckdrift = false;
		}

		if (col.transform.tag == "Righttrigger")
		{
			Turnobj = null;
			_UIcontrolref.Rightside.SetActive(false);
			_UIcontrolref.Leftside.SetActive(false);
			_playerref.Ischeckdrift = false;
		}
	}

	void Enableswipe()
	{
		_playerref.Isswipe = true;
	}

	void Stutnfalse()
	{
		_playerref.Stuntnow = false;
	}

	/// <summary>
	/// A time of 0 snaps the vehicle's local yaw at once to 0, -90 or 90 for Forward, Left or
	/// Right.
	/// </summary>
	void Adjustvehilce()
	{
		if (_playerref.Direction == Playercontrols.Carstate.Forward) 
		{
			iTween.RotateTo (_playerref.Vehicle.gameObject, iTween.Hash ("y", 0, "time", 0, "easetype", "Linear", "islocal", true));
		}

		if (_playerref.Direction == Playercontrols.Carstate.Left) 
		{
			iTween.RotateTo (_playerref.Vehicle.gameObject, iTween.Hash ("y", -90, "time", 0, "easetype", "Linear", "islocal", true));
		}

		if (_playerref.Direction == Playercontrols.Carstate.Right) 
		{
			iTween.RotateTo (_playerref.Vehicle.gameObject, iTween.Hash ("y", 90, "time", 0, "easetype", "Linear", "islocal", true));
		}
	}

	/// <summary>
	/// Turns the camera's local yaw to match the direction over one second, leaving its pitch and
	/// roll unchanged.
	/// </summary>
	void Adjustcamera()
	{
		if (_playerref.Direction == Playercontrols.Carstate.Forward) 
		{
			iTween.RotateTo (Playercam.Mee.gameObject, iTween.Hash ("y", 0, "time", 1, "easetype", "Linear", "islocal", true));
		}
		
		if (_playerref.Direction == Playercontrols.Carstate.Left) 
		{
			iTween.RotateTo (Playercam.Mee.gameObject, iTween.Hash ("y", -90, "time", 1, "easetype", "Linear", "islocal", true));
		}
		
		if (_playerref.Direction == Playercontrols.Carstate.Right) 
		{
			iTween.RotateTo (Playercam.Mee.gameObject, iTween.Hash ("y", 90, "time", 1, "easetype", "Linear", "islocal", true));
		}
	}

	/// <summary>
	/// Ends the heavy-wheel phase of the Slowit trigger by setting all four wheels to 1000.
	/// </summary>
	void Resetwheels()
	{
		_playerref._AIcar.Frontleft.mass=1000f;
		_playerref._AIcar.Frontright.mass=1000f;
		_playerref._AIcar.Rearright.mass=1000f;
		_playerref._AIcar.Rearleft.mass=1000f;
	}

	void Callback(int newvalue)
	{
		Playercam.Mee.Distance = newvalue;
	}

	/// <summary>
	/// Shows a collected pickup again after 10 seconds. The coroutine belongs to this component, so
	/// it stops if this object is deactivated first.
	/// </summary>
	IEnumerator Enablenow(GameObject Obj)
	{
		yield return new WaitForSeconds(10f);

		Obj.SetActive(true);
	}

	void Disablemagnet()
	{
		_playerref.Magnetobj.SetActive(false);
		_UIcontrolref.Magnetpowerbar.SetActive(false);
	}

	/// <summary>
	/// Ends the shield together with its blink cycle. Showshield and Hideshield reschedule each
	/// other, so both must be cancelled or the effect would keep flashing.
	/// </summary>
	void Disableshield()
	{
		_playerref.Shieldobj.SetActive(false);
        _playerref.HideShieldEffect();
        CancelInvoke("Showshield");
        CancelInvoke("Hideshield");
        _playerref.ShieldEffect.SetActive(false);
		_playerref.Isshield = false;
		_UIcontrolref.Shieldpowerbar.SetActive(false);
	}

	/// <summary>
	/// Undoes the invisible pickup: collisions between layers 1 and 8 resume, the normal material
	/// comes back and the body returns to layer 2. It runs from its timer, from a shield pickup and
	/// from a crash.
	/// </summary>
	void DisableInvisible()
	{
		_playerref.Isinvisible = false;
		Physics.IgnoreLayerCollision (1, 8, false);
		_playerref.Vehicle.Applyoriginalmat ();
		_UIcontrolref.Invisiblepowerbar.SetActive(false);
		_playerref.Vehicle.Totalcarbodies [Playercontrols.Carselected - 1].gameObject.layer = 2;
	}
	
	void Disabledouble()
	{
		_playerref.Isdouble = false;
		_UIcontrolref.Doublepowerbar.SetActive(false);
	}

	void Disablegun()
	{
		_playerref.Gunobject.SetActive(false);
	}

	/// <summary>
	/// Enables the jump and jump-trigger colliders again 10 seconds after a Dontjump trigger turned
	/// them off.
	/// </summary>
	IEnumerator Revertdontjump(GameObject obj, GameObject obj1)
	{
		yield return new WaitForSeconds(10f);

		obj.GetComponent<Collider>().enabled = true;
		obj1.GetComponent<Collider>().enabled = true;
	}

	/// <summary>
	/// Eases camera height and distance to new values over two seconds. The tweens are hosted on
	/// the camera object, but their updates call the setters on this object.
	/// </summary>
	public void Changecamvalues(float Heightvalue, float Distancevalue)
	{
		iTween.ValueTo (Playercam.Mee.gameObject, iTween.Hash ("from", Playercam.Mee.Height, "to", Heightvalue, "time", 2, "delay", 0, 
		                                                       "onupdatetarget", gameObject, "onupdate", "Heightcallback", 
		                                                       "easetype", iTween.EaseType.linear));	
		iTween.ValueTo (Playercam.Mee.gameObject, iTween.Hash ("from", Playercam.Mee.Distance, "to", Distancevalue, "time", 2, "delay", 0, 
		                                                       "onupdatetarget", gameObject, "onupdate", "Distancecallback", 
		                                                       "easetype", iTween.EaseType.linear));	
	}

	void Heightcallback(float Newvalue)
	{
		Playercam.Mee.Height = Newvalue;
	}

	void Distancecallback(float Newvalue)
	{
		Playercam.Mee.Distance = Newvalue;
	}

	/// <summary>
	/// Zeroes the vehicle's spin a quarter second after landing, so rotation carried through the
	/// jump does not roll the car.
	/// </summary>
	void Angularyvel()
	{
		Vector3 Tmpvel = _playerref.Vehicle.GetComponent<Rigidbody> ().angularVelocity;
		Tmpvel = Vector3.zero;
		_playerref.Vehicle.GetComponent<Rigidbody> ().angularVelocity = Tmpvel;
		Debug.Log ("checking Ground...");
	}

	/// <summary>
	/// WaitForSeconds uses scaled time. The first 1.5 seconds at scale 0.45 take about 3.3 real
	/// seconds, then there is 1 second at normal speed, then 1 second at 0.5 takes 2 real seconds,
	/// and finally time returns to 1.
	/// </summary>
	IEnumerator Slowcam()
	{
		Time.timeScale = 0.45f;

		yield return new WaitForSeconds (1.5f);

		Time.timeScale = 1;
		
		yield return new WaitForSeconds (1f);

		Time.timeScale = 0.5f;

		yield return new WaitForSeconds (1f);
	
		Time.timeScale = 1;
	}

	/// <summary>
	/// Briefly brakes the car: with a Previousdrag of 0.5, drag is 10 for a quarter second and then
	/// 0.5 again.
	/// </summary>
	IEnumerator Slowdowncar()
	{
		_playerref.Vehicle.GetComponent<Rigidbody>().drag = Previousdrag * 20f;

		yield return new WaitForSeconds(0.25f);
		
		_playerref.Vehicle.GetComponent<Rigidbody>().drag = Previousdrag;
	}

	/// <summary>
	/// Isstop is set on every call, but the rest runs only once per crash, until Resetplayercar
	/// clears Iscrashed.
	/// </summary>
	public void Carcrashed()
	{
		_playerref.Isstop = true;

		if(!_playerref.Iscrashed)
		{	
			// Gravity drops to the lighter airborne value, so the explosion sends the car further.
			Physics.gravity = new Vector3(0, -9.81f, 0);

			_playerref.Iscrashed = true;
			_playerref.Glasseffect.SetActive(true);
			// A force of 1,500,000 pushes outward from Explosionpos over a radius of 10.
			_playerref.Vehicle.GetComponent<Rigidbody>().AddExplosionForce(1500000f, _playerref.Explosionpos.transform.position, 10f);
			StartCoroutine(Slowcam());		
			
			_playerref.Boosterlines.SetActive(false);
			_UIcontrolref.Boostereffect.SetActive(false);
			
			// Running each power-up's own expiry method also hides its bar and clears its flag,
			// and cancels the shield blink cycle.
			Disablegun();
			DisableInvisible();
			Disablemagnet();
			Disableshield();
			
			_playerref.Shadowobj.SetActive(false);

			Physics.IgnoreLayerCollision (8, 13, false);
			
			Invoke("Makedragofcar", 1.5f);
			
			if (_UIcontrolref) 
			{
				_UIcontrolref.Rightside.SetActive(false);
				_UIcontrolref.Leftside.SetActive(false);
				
				_UIcontrolref.Magnetpowerbar.SetActive(false);
				_UIcontrolref.Invisiblepowerbar.SetActive(false);						
				_UIcontrolref.Shieldpowerbar.SetActive(false);						
				_UIcontrolref.Doublepowerbar.SetActive(false);

				Turnobj = null;
			}
			
			_playerref.Islooknow = false;
			// Pulls the camera back by 8 and lowers it by 3; Resetplayercar reverses both amounts
			// after a crash.
			Playercam.Mee.Distance = Playercam.Mee.Distance + 8;
			Playercam.Mee.Height = Playercam.Mee.Height -3;
			
			// On the help page the screen fades to black over two seconds before the loading scene
			// is opened. Slowcam's 0.45 time scale stretches these invokes: the 1.5-second
			// Showsaveme, for example, arrives after about 3.3 real seconds.
			if (Helppage.obj) 
			{
				_UIcontrolref.Blackimg.SetActive(true);

				iTween.FadeTo(_UIcontrolref.Blackimg, iTween.Hash("a", 0, "time", 0.01f));
                iTween.FadeTo(_UIcontrolref.Blackimg, iTween.Hash("a", 1, "time", 2, "delay", 0.01f));

                // Showsaveme decides what comes after the crash: the loading scene on the help
                // page, or the repair page otherwise.
                Invoke("Showsaveme", 2.25f);
				_UIcontrolref.Boosterset.SetActive(false);
				_UIcontrolref.Distance.transform.parent.gameObject.SetActive(false);
				_UIcontrolref.Coins.transform.parent.gameObject.SetActive(false);
				_UIcontrolref.transform.FindChild("Pause").transform.gameObject.SetActive(false);
			}
			else 
			{
				Invoke("Showsaveme", 1.5f);
			}
			
			iTween.AudioTo(_playerref.gameObject, iTween.Hash("volume", 0, "time", 0.15f, "easetype", "Linear"));

			if (Savepointobj && Savepointobj.transform.root.GetComponentInChildren<AIreferences> ()) 
			{
				Savepointobj.transform.root.GetComponentInChildren<AIreferences>().Muteall();
			}

			if (Missiondata.Obj) 
			{
				Missiondata.Obj.Resetall();
			}

			if (_playerref._AIcar.Crashsoundobj && _playerref._AIcar.Crashsoundobj.GetComponent<AudioSource>()) 
			{
				_playerref._AIcar.Crashsoundobj.GetComponent<AudioSource>().Play();
			}
			
			_playerref.Vehicle.Applydamagedtextures();
		}
	}

	/// <summary>
	/// Stops the wrecked car 1.5 seconds after the explosion force pushed it.
	/// </summary>
	void Makedragofcar()
	{
		_playerref.Vehicle.GetComponent<Rigidbody>().velocity = Vector3.zero;
	}

	/// <summary>
	/// Restarts from the last saved position, which the Savepoint trigger stored on Playercontrols.
	/// </summary>
	public void Resetcaraftercrash()
	{
		Resetplayercar(_playerref.Savepointposition);
	}

	/// <summary>
	/// With a help page it loads the Loading scene and sets Upgradecar as the next level; otherwise
	/// it opens the repair page and plays the repair sound.
	/// </summary>
	void Showsaveme()
	{
		if (Helppage.obj) 
		{
			Loading.Levelname = "Upgradecar";
			Application.LoadLevel("Loading");
		}
		else
		{
			if (_UIcontrolref) 
			{
                if (RepairCar.obj)
                {
                    RepairCar.obj.ShowRepairPage();
                }

                if (_UIcontrolref.GetComponent<AudioSource>())
                {
                    _UIcontrolref.GetComponent<AudioSource>().clip = _UIcontrolref.Repairsound;
                    _UIcontrolref.GetComponent<AudioSource>().Play();
                }
			}
		}
	}

	/// <summary>
	/// Puts the car back at Resetpos. It restores the body, camera, waypoint counter, lane and AI,
	/// then gives seven seconds of invisibility and a three-second hold before driving resumes.
	/// waypointcontainerobj must already have been set by a Savepoint trigger, or the waypoint
	/// rebuild below throws a NullReferenceException.
	/// </summary>
	public void Resetplayercar(Vector3 Resetpos)
	{
		if (!_playerref)
		{
			return;
		}

		// Read before Iscrashed is cleared, so the camera offset is undone only when a crash
		// actually applied it.
		bool Wascrashed = _playerref.Iscrashed;
		Physics.gravity = new Vector3 (0, -25, 0);
		_playerref.GetComponent<Rigidbody>().velocity = Vector3.zero;
		_playerref.transform.position = Resetpos;

		// The saved yaw is set first; each matching direction branch below then replaces it with
		// 0, -90 or 90.
		_playerref.transform.eulerAngles = new Vector3(0f, Savepointrotation.y , 0);
		
		_playerref.Iscrashed = false;
		_playerref.Glasseffect.SetActive(false);
		
		_playerref.Damagedcar.SetActive(false);
		_playerref.Originalbody.SetActive(true);
		
		_playerref.Shadowobj.SetActive(true);
		
		// Of all the car models, only the selected one is left active; Carselected is 1-based.
		for(int i = 0; i < _playerref.Vehicle.Totalcars.Length; i++)
		{
			if(i == (Playercontrols.Carselected - 1))
			{
				_playerref.Vehicle.Totalcars[i].SetActive(true);
			}
			else
			{
				_playerref.Vehicle.Totalcars[i].SetActive(false);
			}
		}

		// Reverses the +8 distance and -3 height applied in Carcrashed, when there was a crash.
		if (Wascrashed)
		{
			Playercam.Mee.Distance = Playercam.Mee.Distance - 8;
			Playercam.Mee.Height = Playercam.Mee.Height + 3;
		}

		// Puts the shared waypoint counter back to its value when the save point was reached, so
		// waypoint following continues from that point.
		AIcontrol.Currentpoint = Currentcount;

		// The camera moves to 10 units above the saved point over two seconds, whatever Resetpos
		// was.
		iTween.MoveTo (Playercam.Mee.gameObject, iTween.Hash ("x", _playerref.Savepointposition.x, 
                "z", _playerref.Savepointposition.z, "y", _playerref.Savepointposition.y + 10, "time", 2, "easetype", "Linear"));

		// Camera pitch is 20 in each branch and its yaw matches the car's new facing.
		if (_playerref.Direction == Playercontrols.Carstate.Forward) 
		{
			iTween.RotateTo (Playercam.Mee.gameObject, iTween.Hash ("x", 20, "y", 0, "z", 0, "time", 1, "easetype", "Linear"));
			_playerref.transform.eulerAngles = new Vector3(0, 0, 0);
		}

		if (_playerref.Direction == Playercontrols.Carstate.Left) 
		{
			iTween.RotateTo (Playercam.Mee.gameObject, iTween.Hash ("x", 20, "y", -90, "z", 0, "time", 1, "easetype", "Linear"));
			_playerref.transform.eulerAngles = new Vector3(0, -90, 0);
		}
		
		if (_playerref.Direction == Playercontrols.Carstate.Right) 
		{
			iTween.RotateTo (Playercam.Mee.gameObject, iTween.Hash ("x", 20, "y", 90, "z", 0, "time", 1, "easetype", "Linear"));
			_playerref.transform.eulerAngles = new Vector3(0, 90, 0);
		}

		// Every track under the save point's root is reset, so path colliders that were disabled
		// on entry can be used again.
		if (Savepointobj != null) 
		{
			Pathmanager[] tmppath = new Pathmanager[Savepointobj.transform.root.GetComponentsInChildren<Pathmanager> ().Length];

			tmppath = Savepointobj.transform.root.GetComponentsInChildren<Pathmanager> ();
			for (int i = 0; i < tmppath.Length; i++) 
			{
				tmppath [i].Resettrack ();
			}
		}

		// Rebuilds the lane exactly as a Path trigger would. The index is the container name's
		// characters after the first four, parsed, minus one.
		_playerref._AIcar.Waypointset = new GameObject[waypointcontainerobj.transform.parent.GetComponent<Pathmanager> ().Pathsets.Length];
		
		for (int i = 0; i < _playerref._AIcar.Waypointset.Length; i++) 
		{
			_playerref._AIcar.Waypointset[i] = waypointcontainerobj.transform.parent.GetComponent<Pathmanager> ().Pathsets[i];
		}
		
		_playerref._AIcar.Playerindex = int.Parse(waypointcontainerobj.transform.name.Substring(4)) - 1;
		_playerref._AIcar.Getwaypoints();

		// Every AI set under the container's root is reset to its starting state.
		AIreferences[] tmpai = new AIreferences[waypointcontainerobj.transform.root.GetComponentsInChildren<AIreferences> ().Length];
		tmpai = waypointcontainerobj.transform.root.GetComponentsInChildren<AIreferences> ();

		for (int i = 0; i < tmpai.Length; i++) 
		{
			tmpai [i].ResetAI ();
		}
		
		// After the reset the car is invisible for seven seconds, with its body on layer 4. The
		// earlier DisableInvisible timer is cancelled first so it cannot cut this period short.
		_playerref.Vehicle.Applyoriginalmat ();
		_playerref.Vehicle.Applyinvisible ();
		_playerref.Vehicle.Totalcarbodies [Playercontrols.Carselected - 1].gameObject.layer = 4;
		_playerref.Isinvisible = true;
		CancelInvoke("DisableInvisible");
		Invoke("DisableInvisible", 7f);
		StartCoroutine(Startnow());

		_playerref.Vehicle.Applyshield ();
		_playerref.Vehicle.GetComponent<AIcontrol>().Isfollow=true;

		_playerref.Ischeckdrift = true;
		_playerref.Islooknow = Islookstatus;

		_playerref.Vehicle.Checksoundnow ();
	}

	/// <summary>
	/// Holds the car stopped for three seconds, then launches it, then clears its drag and ends the
	/// initial-speed phase three seconds later.
	/// </summary>
	IEnumerator Startnow()
	{
		_playerref.Isstop = true;
		
		yield return new WaitForSeconds (3f);

		_playerref.Isstop = false;
		
		// The force scales with mass, so every car model gets the same change in speed. It points
		// along the car's up axis with the default ForceMode.Force.
		_playerref.Vehicle.GetComponent<Rigidbody>().AddForce(_playerref.Vehicle.GetComponent<Rigidbody>().mass*_playerref.transform.up*300f);
		
		_playerref.Initalspeed = true;
		
		yield return new WaitForSeconds (3f);

		_playerref.Vehicle.GetComponent<Rigidbody> ().drag = 0f;

		Initialdone ();
	}

	void Initialdone()
	{
		_playerref.Initalspeed = false;
	}

	/// <summary>
	/// Dips the engine volume to 0.75 and then returns it to full, then flags a half-second
	/// slowdown unless the car is boosting or shielded.
	/// </summary>
	public IEnumerator Reducespeedofcar()
	{
		iTween.AudioTo(_playerref.gameObject, iTween.Hash("volume", 0.75, "time", 0.25));
		iTween.AudioTo(_playerref.gameObject, iTween.Hash("volume", 1, "time", 0.25f, "delay", 0.25f));

		// A zero-second wait yields one frame before the checks run.
		yield return new WaitForSeconds(0f);

		if (_playerref) 
		{
			// A booster or a shield makes the car immune to the slowdown.
			if (_playerref.Isbooster || _playerref.Isshield) 
			{
				yield break;
			}

			// Every band above 10 behaves the same, setting Isslownow for half a second; at a
			// speed of 10 or less nothing is flagged.
			if (_playerref.Vehicle.GetComponent<Rigidbody>().velocity.magnitude > 150f)
			{
				Isslownow = true;
				yield return new WaitForSeconds(0.5f);
				Isslownow = false;
			}
			else if (_playerref.Vehicle.GetComponent<Rigidbody>().velocity.magnitude > 100f)
			{
					Isslownow = true;
					yield return new WaitForSeconds(0.5f);
					Isslownow = false;
			
			}
			else if (_playerref.Vehicle.GetComponent<Rigidbody>().velocity.magnitude > 50f)
			{
					Isslownow = true;
					yield return new WaitForSeconds(0.5f);
					Isslownow = false;
				
			}
			else if (_playerref.Vehicle.GetComponent<Rigidbody>().velocity.magnitude > 10f)
			{
					Isslownow = true;
					yield return new WaitForSeconds(0.5f);
					Isslownow = false;
				
			}
		}
	}

	/// <summary>
	/// Stays true during the half-second slowdown that Reducespeedofcar flags.
	/// </summary>
	public bool Isslownow;

	RaycastHit hit;
	/// <summary>
	/// Reused by every raycast; Start sets the mask.
	/// </summary>
	LayerMask masklayer;

	/// <summary>
	/// Every half second, a ray from 5 units above this object looks 150 units ahead. When it hits
	/// a layer-16 object, the first controller found under that object's parent (EnemyCar, then
	/// MovingAICar, then AIenemycarcontrol) is told to start moving.
	/// </summary>
	void MoveAIVehicles()
	{
		Debug.DrawRay(transform.position,transform.forward*150f,Color.red);
		
		tranpos = transform.position;
		if (Physics.Raycast (new Vector3(tranpos.x,tranpos.y+5f,tranpos.z), transform.forward,out hit, 150f,masklayer)) 
		{
			if (hit.transform.gameObject.layer == 16) 
			{
				if(hit.transform.parent.GetComponentInChildren<EnemyCar> ())
				{
					hit.transform.parent.GetComponentInChildren<EnemyCar> ().MoveCar ();
				}
				else if(hit.transform.parent.GetComponentInChildren<MovingAICar> ())
				{
					hit.transform.parent.GetComponentInChildren<MovingAICar> ().MoveAIenemyCar ();
				}
				else if(hit.transform.parent.GetComponentInChildren<AIenemycarcontrol> ())
				{
					hit.transform.parent.GetComponentInChildren<AIenemycarcontrol> ().MoveAIenemyCar ();
				}
				
				// Deactivating the object that was hit makes each marker start its car only once.
				hit.transform.gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Clears vehicle drag when a player reference exists.
	/// </summary>
	void Resetdragvalue()
	{
		if(_playerref)
		{
			_playerref.Vehicle.GetComponent<Rigidbody>().drag=0f;
		}
	}

	/// <summary>
	/// Physics.gravity is a struct property, so one component has to be changed on a copy that is
	/// then assigned back. These two setters receive the Setgravity tween values.
	/// </summary>
	void Setgravity_X(float value)
	{
		Vector3 temp = Physics.gravity;
		temp.x = value;
		Physics.gravity = temp;
	}

	void Setgravity_Y(float value)
	{
		Vector3 temp = Physics.gravity;
		temp.y = value;
		Physics.gravity = temp;
	}

	/// <summary>
	/// Ten seconds after an obstacle or vehicle was made passable, its tag is set again from the
	/// saved value. Its collider is then made solid and enabled once more.
	/// </summary>
	IEnumerator Resetobject(GameObject obj,string tagname)
	{
		yield return new WaitForSeconds(10f);

		// Adding the empty string changes nothing; the saved tag is written back as it was.
		obj.transform.tag=string.Empty+tagname;

		if (obj.GetComponent<Collider> ()) 
		{
			obj.GetComponent<Collider>().isTrigger = false;
		}

		if (!obj.GetComponent<Collider> ().enabled) 
		{
			obj.GetComponent<Collider>().enabled = true;
		}
	}

	/// <summary>
	/// Spends the shield after a hit. It cancels the normal expiry, starts blinking at once, and
	/// after three seconds removes the shield.
	/// </summary>
	IEnumerator Disableshieldeffect()
	{
		CancelInvoke ("Disableshield");
		Isshielddisabled = true;
		CancelInvoke ("Showshield");
		CancelInvoke ("Hideshield");
		// The blink starts immediately with the effect on: 0.85 seconds shown, then 0.15 seconds
		// hidden.
		Showshield ();

		yield return new WaitForSeconds (3f);

		// A shield collected in the meantime cleared the flag and stays.
		if (Isshielddisabled)
		{
			Isshielddisabled = false;
			Disableshield ();
		}
	}

	/// <summary>
	/// Together with Hideshield this forms a one-second blink loop, 0.85 seconds on and 0.15
	/// seconds off. Only Disableshield's cancels end the loop.
	/// </summary>
	void Showshield()
	{
		_playerref.ShieldEffect.SetActive(true);
		Invoke ("Hideshield", 0.85f);
	}

	void Hideshield()
	{
		_playerref.ShieldEffect.SetActive(false);
		Invoke ("Showshield", 0.15f);
	}

	void Idletime(float newvalue)
	{
		Time.timeScale = newvalue;
	}

	/// <summary>
	/// Silences the player's audio source and, when the save point's root holds AIreferences, every
	/// AI sound too. Unmuteallsources reverses both.
	/// </summary>
	public void Muteallsources()
	{
		_playerref.GetComponent<AudioSource>().volume = 0;

		if (Savepointobj && Savepointobj.transform.root.GetComponentInChildren<AIreferences> ()) 
		{
			Savepointobj.transform.root.GetComponentInChildren<AIreferences>().Muteall();
		}
	}

	public void Unmuteallsources()
	{
		_playerref.GetComponent<AudioSource>().volume = 1;
		
		if (Savepointobj && Savepointobj.transform.root.GetComponentInChildren<AIreferences> ()) 
		{
			Savepointobj.transform.root.GetComponentInChildren<AIreferences>().Unmuteall();
		}
	}
}
