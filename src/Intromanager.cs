/*
 * Plays a timed intro cutscene for the player car, then hands control back to normal driving.
 * Start gathers the player, vehicle and camera through their static Mee instances, starts iTween
 * rotations and path moves, and queues the later steps with Invoke: camera approach at 0.5 s,
 * wheel steer at 4 s, car start at 5.5 s, particles off at 7 s, handbrake at 10 s and sound switch
 * at 12 s. Update moves the camera only while Playercam.Mee.Introbegin is set and the Islooknow or
 * Islookatvar flags allow it. Startcar and Makeitnormalspeed then clear the intro flags, and the
 * object disables itself 25 s after normal speed begins.
 */
using UnityEngine;
using System.Collections;

public class Intromanager : MonoBehaviour
{
    public GameObject Playerobjparent;
    public GameObject Playerobj;
    public VehicleControl _vehicleref;
    public Playercontrols _playerref;
    public GameObject Pathset1;
    public GameObject Pathset2;
    public GameObject Campos;
    public GameObject Camobject;
    /// <summary>
    /// Filled by index from the vehicle's own array in Start, so it must already have at least as
    /// many slots as that array, and at least four, because Start addresses slots 0 to 3.
    /// </summary>
    public GameObject[] Wheelparticles;

    public Vector3[] Path1;
    public Vector3[] Path2;

    bool Islooknow;
    bool Islookatvar; 
    bool Isspeed;

    float speed;

    void Start()
    {
        Playerobjparent = GameObject.Find("Playercar");
        if (Playercontrols.Mee)
        {
            _playerref = Playercontrols.Mee;
        }
        // Reads _playerref even when Playercontrols.Mee is null, so in that case the inspector
        // value must be set.
        if (_playerref.Vehicle)
        {
            _vehicleref = _playerref.Vehicle;
        }
        Playerobj = _playerref.gameObject;
        _playerref.Isdrifting = true;
        _playerref.Isswipe = false;
        if (Playercam.Mee)
        {
            Camobject = Playercam.Mee.gameObject;
        }

        // Copies element by element into the existing array instead of replacing it, so the
        // array's length stays as set in the inspector.
        for (int i = 0; i < _vehicleref.Wheelparticles.Length; i++)
        {
            Wheelparticles[i] = _vehicleref.Wheelparticles[i];
        }

        // The parent spins -390 degrees over 2 s from 2 s to 4 s, and the car then turns a further
        // -70 degrees from 4 s to 6 s.
        iTween.RotateAdd(Playerobjparent, iTween.Hash("y", -390, "time", 2, "delay", 2, "easetype", "Linear", "islocal", true));
        iTween.RotateAdd(Playerobj, iTween.Hash("y", -70, "time", 2, "delay", 4,"easetype", "Linear", "islocal", true));
        
        // Path points follow the children's hierarchy order. Only Path2 is used as the car's
        // route, from 4 s to 7 s.
        Path1 = new Vector3[Pathset1.transform.childCount];
        int j = 0;
        foreach (Transform child in Pathset1.transform)
        {
            Path1[j] = child.transform.position;
            j++;
        }
        Path2 = new Vector3[Pathset2.transform.childCount];
        int k = 0;
        foreach (Transform child in Pathset2.transform)
        {
            Path2[k] = child.transform.position;
            k++;
        }

        iTween.MoveTo(Playerobj, iTween.Hash("Path", Path2, "time", 3, "delay", 4,  "easetype", "Linear"));

        Invoke("Startcar", 5.5f);
        Invoke("Makenowpoint", 4f);
       
        // The two camera tweens are chained by their delays: from 0.5 s to 1.5 s, then from 1.5 s
        // to 2.5 s.
        iTween.RotateTo(Camobject, iTween.Hash("x", 3.12, "y", 173, "time", 1, "delay", 0.5f, "easetype", "Linear"));
        iTween.RotateTo(Camobject, iTween.Hash("y", 167, "time", 1, "delay", 1.5, "easetype", "Linear"));
        Invoke("Looknow", 0.5f);

        // Spins each wheel endlessly, 360 degrees every 0.5 s, until Makenowpoint stops the tweens
        // at 4 s.
        iTween.RotateAdd(_playerref.Vehicle.carWheels.wheels.frontLeft.gameObject, iTween.Hash("x", 360, "time", 0.5, "delay", 0, "easetype", "Linear", "Looptype", iTween.LoopType.loop));
        iTween.RotateAdd(_playerref.Vehicle.carWheels.wheels.backLeft.gameObject, iTween.Hash("x", 360, "time", 0.5, "delay", 0, "easetype", "Linear", "Looptype", iTween.LoopType.loop));
        iTween.RotateAdd(_playerref.Vehicle.carWheels.wheels.backRight.gameObject, iTween.Hash("x", 360, "time", 0.5, "delay", 0, "easetype", "Linear", "Looptype", iTween.LoopType.loop));
        iTween.RotateAdd(_playerref.Vehicle.carWheels.wheels.frontRight.gameObject, iTween.Hash("x", 360, "time", 0.5, "delay", 0, "easetype", "Linear", "Looptype", iTween.LoopType.loop));

        Invoke("Brakenow", 10f);

        Invoke("Disablewheelpar", 7f);
        // From 3 s to 4 s, after the 1 s moves below have placed the particles at the wheels, they
        // sink to local y -0.6.
        iTween.MoveTo(Wheelparticles[0].gameObject, iTween.Hash("y", -0.6, "time", 1, "delay", 3, "islocal", true));
        iTween.MoveTo(Wheelparticles[1].gameObject, iTween.Hash("y", -0.6, "time", 1, "delay", 3,  "islocal", true));
        iTween.MoveTo(Wheelparticles[2].gameObject, iTween.Hash("y", -0.6, "time", 1, "delay", 3,  "islocal", true));
        iTween.MoveTo(Wheelparticles[3].gameObject, iTween.Hash("y", -0.6, "time", 1, "delay", 3,  "islocal", true));

        iTween.MoveTo(Wheelparticles[0].gameObject, iTween.Hash("position", _playerref.Vehicle.carWheels.wheels.frontLeft.transform.position, "time", 1, "delay", 0));
        iTween.MoveTo(Wheelparticles[1].gameObject, iTween.Hash("position", _playerref.Vehicle.carWheels.wheels.frontRight.transform.position, "time", 1, "delay", 0));
        iTween.MoveTo(Wheelparticles[2].gameObject, iTween.Hash("position", _playerref.Vehicle.carWheels.wheels.backLeft.transform.position, "time", 1, "delay", 0));
        iTween.MoveTo(Wheelparticles[3].gameObject, iTween.Hash("position", _playerref.Vehicle.carWheels.wheels.backRight.transform.position, "time", 1, "delay", 0));

        // Intro sound runs for 12 s, and Introsoundfalse then restores the normal sound 2.7 s
        // later.
        _playerref.Isintrosound = true;
        _vehicleref.Checksoundnow();
        Invoke("Introsoundfalse", 12f);
    }

    void Introsoundfalse()
    {
        _playerref.Isintrosound = false;
        _playerref.Vehicle.Playsoundnow = false;
        _vehicleref.Checksoundnow();
        // Cancelling first keeps any earlier pending call from firing a second time.
        CancelInvoke("Nowsecondsound");
        Invoke("Nowsecondsound", 2.7f);
    }
    void Nowsecondsound()
    {
        _playerref.Vehicle.Playsoundnow = true;
        _vehicleref.Checksoundnow();
    }

    void Disablewheelpar()
    {
        for (int i = 0; i < Wheelparticles.Length; i++)
        {
            Wheelparticles[i].SetActive(false);
        }
    }

    void Makenowpoint()
    {
        Playercam.Mee.Nowpoint = true;

        Islooknow = false;
        // The looping spin tweens must be stopped first, or they would keep fighting the steer
        // rotation below.
        iTween.Stop(_playerref.Vehicle.carWheels.wheels.frontLeft.gameObject);
        iTween.Stop(_playerref.Vehicle.carWheels.wheels.backLeft.gameObject);
        iTween.Stop(_playerref.Vehicle.carWheels.wheels.backRight.gameObject);
        iTween.Stop(_playerref.Vehicle.carWheels.wheels.frontRight.gameObject);

        Playercontrols.Mee.Wheelrotationvalue = 180;
        iTween.RotateTo(_playerref.Vehicle.carWheels.wheels.frontLeft.gameObject, iTween.Hash("y", 180, "time", 1, "delay", 0, "easetype", "Linear"));
        iTween.RotateTo(_playerref.Vehicle.carWheels.wheels.frontRight.gameObject, iTween.Hash("y", 180, "time", 1, "delay", 0, "easetype", "Linear"));

    }
    void Looknow()
    {
        Islooknow = true;
        Invoke("Islookat", 2);
        Playercontrols.Mee.Wheelrotationvalue = 30;
    }
    void Islookat()
    {
        Islookatvar = true;
    }

    void Update()
    {
        if (Playercam.Mee.Introbegin)
        {
            if (Islooknow)
            {
                // The camera moves a fraction of 0.5 times deltaTime of the remaining gap each
                // frame. At 60 fps that is about 0.83 % per frame, so it slows as it nears Campos.
                Camobject.transform.position = Vector3.Lerp(Camobject.transform.position, Campos.transform.position, 0.5f * Time.deltaTime);
            }
            if (Islookatvar)
            {
                Camobject.transform.LookAt(Playerobj.transform);
            }
        }

    }

    void Startcar()
    {
        // Stops only the tweens on this manager's own object, not those on the car or the camera.
        iTween.Stop(gameObject);
        _playerref.Isstop = false;
        _playerref.Initalspeed = true;
        Playercam.Mee.Isintro = false;
        Playercam.Mee.Reachvehicle = true;
        _playerref.Isdrifting = false;
        // Half of the vehicle's current speed is stored when the car starts.
        speed = _vehicleref.speed / 2f;
        Islookatvar = Islooknow = false;
        Invoke("Makeitnormalspeed", 2.5f);
        Isspeed = true;
        // Unparenting stops the car from following later motion of the parent.
        Playerobj.transform.parent =null;
    }

    void Makeitnormalspeed()
    {
        Playercam.Mee.Introbegin = false;
        _playerref.Initalspeed = false;
        iTween.RotateTo(Camobject, iTween.Hash("x", 20, "y", 0, "time", 1.25, "delay", 0, "easetype", "Linear"));

        Isspeed = false;
        Playercam.Mee.Reachvehicle = false;

        // Counted from here at 8 s, so swipe control returns at 15 s and the manager turns off at
        // 33 s.
        Invoke("Disableit", 25f);
        Invoke("Enableswipe",7f);
        Playercontrols.Mee.Wheelrotationvalue = 0;
    }
    void Enableswipe()
    {
        _playerref.Isswipe = true;
        Playercam.Mee.Nowpoint = false;
    }
    void Disableit()
    {
        gameObject.SetActive(false);
    }

    void Brakenow()
    {
        StartCoroutine(Handbarake(3f));
    }
    /// <summary>
    /// With sec = 3, the brake holds for 3 s from 10 s. The wheel rotation value resets after 2 s,
    /// and the brake releases 1 s later.
    /// </summary>
    IEnumerator Handbarake(float sec)
    {
        _vehicleref.CarHandBrake(true);
        _vehicleref.brake = true;
        yield return new WaitForSeconds(2f);
        Playercontrols.Mee.Wheelrotationvalue = 0;
        yield return new WaitForSeconds(sec-2f);
        _vehicleref.CarHandBrake(false);
        _vehicleref.brake = false;
    }


}
