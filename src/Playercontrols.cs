using UnityEngine;
using System.Collections;

/// <summary>
/// On the player car, beside its Rigidbody, AudioSource, VehicleControl and AIcontrol. Holds the
/// race state the other scripts read, hands each fixed step to the AIcontrol, and reads the
/// player's swipes: a turn at a turn trigger, a stunt in the air, a lane change, or a booster.
/// </summary>
public class Playercontrols : MonoBehaviour
{
	/// <summary>AIcopcontrol casts this to its own Copstate, so the order must stay.</summary>
	public enum Carstate { Forward, Left, Right }

	public static Playercontrols Mee;
	// Set by the garage before the race: the car from 1, boosters, and power-up seconds.
	public static int Carselected = 1;
	public static int Boostercount;
	public static int Mangettime = 5, Shieldtime = 5, Inivisibletime = 5, Doubletime = 5;

	public VehicleControl Vehicle;
	public AIcontrol _AIcar;
	public Playercollisions _Collsionref;
	public Carstate Direction = Carstate.Forward;

	public bool Isswipe, Isstop = true, Iscrashed, Isbooster, Isshield, Isinvisible, Isdouble;
	public bool Initalspeed, Isintrosound, Islooknow, Istrackchanged, Iscontrol, Ischeckdrift, Stuntnow, Stuntover;
	public float Rotationvalue, Wheelrotationvalue, Distancetravelled;
	public string Groundname = "Ground";
	public Vector3 Savepointposition;

	public GameObject Coinsoundobj, Coinsoundobj1, Shadowobj, Magnetobj, Shieldobj, ShieldEffect, Gunobject, Glasseffect;
	public GameObject Boosterlines, Explosionpos, Initialpos, Campos, Damagedcar, Originalbody, Collisionobj;
	public GameObject Shieldcollecteffect, Hiteffect;
	public float Boostertime = 3f;
	public float Swipelength = 50f;

	bool Drifting;
	Vector3 Swipestart;
	bool Isswiping;

	/// <summary>Held on through the intro (stopped, not crashed); a drift holds it only while the car is
	/// in a turn's trigger, as AIcopcontrol reads Turnobj while it is on.</summary>
	public bool Isdrifting
	{
		get { return Drifting && (_Collsionref.Turnobj || (Isstop && !Iscrashed)); }
		set { Drifting = value; }
	}

	void Awake()
	{
		Mee = this;
		Vehicle = GetComponent<VehicleControl>();
		_AIcar = GetComponent<AIcontrol>();
		_Collsionref = GetComponentInChildren<Playercollisions>();
	}

	/// <summary>AIcontrol's FixedUpdateMe is called from here, while the AIcontrol is enabled.</summary>
	void FixedUpdate()
	{
		if (_AIcar && _AIcar.enabled)
		{
			_AIcar.FixedUpdateMe();
		}
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Swipestart = Input.mousePosition;
			Isswiping = true;
		}
		if (Input.GetMouseButtonUp(0) && Isswiping)
		{
			Isswiping = false;
			Vector3 Move = Input.mousePosition - Swipestart;
			if (Move.magnitude < Swipelength)
			{
				return;
			}
			if (Mathf.Abs(Move.x) > Mathf.Abs(Move.y))
			{
				Swiped(Move.x < 0 ? "Left" : "Right");
			}
			else
			{
				Swiped(Move.y > 0 ? "Up" : "Down");
			}
		}
	}

	void Swiped(string Way)
	{
		// A tutorial step holds the game; only the gesture it names does its work and resumes it.
		if (Time.timeScale == 0)
		{
			if (Helppage.obj)
			{
				Helpgesture(Way);
			}
			return;
		}
		if (!Isswipe || Iscrashed)
		{
			return;
		}
		if (Way == "Up")
		{
			Usebooster();
			return;
		}
		if (Way == "Down")
		{
			return;
		}
		bool Isleftway = Way == "Left";
		if (_Collsionref.Turnobj && _Collsionref.Previousstate == Way)
		{
			Turn(Isleftway);
		}
		else if (Stuntnow)
		{
			Stunt(Isleftway);
		}
		else if (Isleftway)
		{
			_AIcar.SetpathLeft();
		}
		else
		{
			_AIcar.SetpathRight();
		}
	}

	void Helpgesture(string Way)
	{
		int Step = Helppage.obj.Helpcount;
		if ((Step == 1 && Way == "Left") || (Step == 2 && Way == "Right"))
		{
			Resumehelp();
			if (Way == "Left") { _AIcar.SetpathLeft(); } else { _AIcar.SetpathRight(); }
		}
		else if ((Step == 3 && Way == "Right") || (Step == 4 && Way == "Left"))
		{
			Resumehelp();
			Stunt(Way == "Left");
		}
		else if (Step == 7 && Way == "Up")
		{
			Resumehelp();
			Usebooster();
		}
	}

	/// <summary>Ends a held tutorial step: time runs again, the hint hides and the sound comes back.</summary>
	public void Resumehelp()
	{
		Time.timeScale = 1;
		Helppage.obj.Helpcount = 100;
		Helppage.obj.Hideall();
		_Collsionref.Unmuteallsources();
	}

	/// <summary>Turns a quarter to the side at a turn trigger; the camera and the distance follow the
	/// new heading.</summary>
	void Turn(bool Isleftway)
	{
		if (Isleftway)
		{
			Direction = Direction == Carstate.Right ? Carstate.Forward : Carstate.Left;
		}
		else
		{
			Direction = Direction == Carstate.Left ? Carstate.Forward : Carstate.Right;
		}
		float Heading = Direction == Carstate.Forward ? 0 : (Direction == Carstate.Left ? -90 : 90);
		iTween.RotateTo(gameObject, iTween.Hash("y", Heading, "time", 0.25f, "easetype", "Linear"));
		Rigidbody Body = GetComponent<Rigidbody>();
		Body.velocity = Quaternion.Euler(0, Heading, 0) * Vector3.forward * Body.velocity.magnitude;

		// The distance goes on counting along the new heading from where it stands.
		Vector3 Start = Initialpos.transform.position;
		if (Direction == Carstate.Forward) { Start.z = transform.position.z - Distancetravelled; }
		else if (Direction == Carstate.Left) { Start.x = transform.position.x + Distancetravelled; }
		else { Start.x = transform.position.x - Distancetravelled; }
		Initialpos.transform.position = Start;

		_Collsionref.Turnobj = null;
		UIcontrol.Mee.Leftside.SetActive(false);
		UIcontrol.Mee.Rightside.SetActive(false);
		_Collsionref.SendMessage("Adjustcamera");
	}

	void Stunt(bool Isleftway)
	{
		Stuntnow = false;
		Stuntover = true;
		iTween.RotateAdd(Vehicle.Bodyobj, iTween.Hash("z", Isleftway ? 360 : -360, "time", 0.5f, "easetype", "Linear", "islocal", true, "onComplete", "Stuntdone", "onCompleteTarget", gameObject));
		if (Missiondata.Obj)
		{
			Missiondata.Obj.Totalstunts++;
			Missiondata.Obj.Checkmissionstatus("Stunt");
		}
	}

	void Stuntdone()
	{
		Stuntover = false;
	}

	void Usebooster()
	{
		if (Boostercount <= 0 || Isbooster)
		{
			return;
		}
		Boostercount--;
		Isbooster = true;
		UIcontrol.Mee.Checkbooster();
		Boosterlines.SetActive(true);
		UIcontrol.Mee.Boostereffect.SetActive(true);
		if (_AIcar.Boostersoundobj && _AIcar.Boostersoundobj.GetComponent<AudioSource>())
		{
			_AIcar.Boostersoundobj.GetComponent<AudioSource>().clip = _AIcar.Boostersounds[0];
			_AIcar.Boostersoundobj.GetComponent<AudioSource>().Play();
		}
		CancelInvoke("Boosterover");
		Invoke("Boosterover", Boostertime);
	}

	void Boosterover()
	{
		Isbooster = false;
		Boosterlines.SetActive(false);
		UIcontrol.Mee.Boostereffect.SetActive(false);
	}

	/// <summary>A traffic car's FrontNBack or Side_Hit trigger hands the hit to that car.</summary>
	void OnTriggerEnter(Collider col)
	{
		if ((col.name == "FrontNBack" || col.name == "Side_Hit") && col.transform.parent && col.transform.parent.GetComponent<EnemyCar>())
		{
			col.transform.parent.GetComponent<EnemyCar>().carCrashed(col.name, transform.position);
		}
	}

	public void ShowShieldECollectEffect(Vector3 Position)
	{
		Showeffect(Shieldcollecteffect, Position);
	}

	public void ShowShieldEffect()
	{
		ShieldEffect.SetActive(true);
	}

	public void HideShieldEffect()
	{
		ShieldEffect.SetActive(false);
	}

	public void ShowHitEffect(string Hitname)
	{
		Showeffect(Hiteffect, transform.position);
	}

	void Showeffect(GameObject Effect, Vector3 Position)
	{
		if (Effect)
		{
			GameObject Temp = (GameObject)Instantiate(Effect, Position, Quaternion.identity);
			Temp.SetActive(true);
		}
	}
}
