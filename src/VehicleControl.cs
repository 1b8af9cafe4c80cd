using UnityEngine;
using System.Linq;

/// <summary>
/// On the player car beside Playercontrols: drives it forward while it is neither stopped nor
/// crashed, shows the selected car, swaps the body's materials, plays the engine sounds and lets
/// the rear wheels leave skid marks while the hand brake is on.
/// </summary>
public class VehicleControl : MonoBehaviour
{
	[System.Serializable]
	public class Wheelset
	{
		public Transform frontLeft, frontRight, backLeft, backRight;
	}

	[System.Serializable]
	public class Carwheels
	{
		public Wheelset wheels = new Wheelset();
	}

	public Carwheels carWheels = new Carwheels();
	public GameObject Bodyobj, Campos1;
	public GameObject[] Wheelparticles;
	public GameObject[] Totalcars;
	public GameObject[] Totalcarbodies;
	public Material Invisiblemat, Shieldmat;
	public AudioClip Introsound, Enginesound;
	public Skidmarks Skidmarksobj;
	// Top speeds in units a second: normal, at the start and with a booster.
	public float Topspeed = 40f, Startspeed = 50f, Boosterspeed = 60f, Acceleration = 30f;
	public float speed;
	public bool brake, Playsoundnow = true;

	Playercontrols _playerref;
	Rigidbody Myrigidbody;
	Material[] Originalmats;
	bool Handbrake;
	int Leftmark = -1, Rightmark = -1;

	void Start()
	{
		_playerref = GetComponent<Playercontrols>();
		Myrigidbody = GetComponent<Rigidbody>();
		for (int i = 0; i < Totalcars.Length; i++)
		{
			Totalcars[i].SetActive(i == Playercontrols.Carselected - 1);
		}
		Originalmats = new Material[Totalcarbodies.Length];
		for (int i = 0; i < Totalcarbodies.Length; i++)
		{
			if (Totalcarbodies[i].GetComponent<Renderer>())
			{
				Originalmats[i] = Totalcarbodies[i].GetComponent<Renderer>().material;
			}
		}
	}

	void FixedUpdate()
	{
		if (!_playerref.Isstop && !_playerref.Iscrashed)
		{
			float Top = _playerref.Isbooster ? Boosterspeed : (_playerref.Initalspeed ? Startspeed : Topspeed);
			float Forward = Vector3.Dot(Myrigidbody.velocity, transform.forward);
			if (Forward < Top)
			{
				Myrigidbody.AddForce(transform.forward * Myrigidbody.mass * Acceleration);
			}
			else
			{
				// Over the top speed of the moment (a boost or the start is over) the car slows back to it.
				Myrigidbody.AddForce(-transform.forward * Myrigidbody.mass * Mathf.Clamp((Forward - Top) / Time.deltaTime, 0, Acceleration));
			}
		}
		// Shown as km/h from units a second.
		speed = Myrigidbody.velocity.magnitude * 3.6f;
		if (Handbrake && Skidmarksobj)
		{
			Leftmark = Skidmarksobj.AddSkidMark(carWheels.wheels.backLeft.position, Vector3.up, 1f, Leftmark);
			Rightmark = Skidmarksobj.AddSkidMark(carWheels.wheels.backRight.position, Vector3.up, 1f, Rightmark);
		}
	}

	public void CarHandBrake(bool Isbrake)
	{
		Handbrake = Isbrake;
		if (!Isbrake)
		{
			Leftmark = Rightmark = -1;
		}
	}

	/// <summary>The intro sound while the intro runs, then the engine sound while Playsoundnow.</summary>
	public void Checksoundnow()
	{
		AudioSource Source = GetComponent<AudioSource>();
		if (_playerref.Isintrosound)
		{
			Source.clip = Introsound;
			Source.loop = false;
			Source.Play();
		}
		else if (Playsoundnow)
		{
			Source.clip = Enginesound;
			Source.loop = true;
			Source.Play();
		}
		else
		{
			Source.Stop();
		}
	}

	public void Applyoriginalmat()
	{
		for (int i = 0; i < Totalcarbodies.Length; i++)
		{
			if (Originalmats[i] != null)
			{
				Totalcarbodies[i].GetComponent<Renderer>().material = Originalmats[i];
			}
		}
		foreach (Enablewheels Wheel in Wheels())
		{
			Wheel.Resetmat();
		}
	}

	public void Applyinvisible()
	{
		Selectedbody().material = Invisiblemat;
		foreach (Enablewheels Wheel in Wheels())
		{
			Wheel.ChangeInvisible();
		}
	}

	public void Applyshield()
	{
		Selectedbody().material = Shieldmat;
	}

	/// <summary>The damaged body shows in place of the car, the reverse of Playercollisions.Resetplayercar.</summary>
	public void Applydamagedtextures()
	{
		_playerref.Damagedcar.SetActive(true);
		_playerref.Originalbody.SetActive(false);
	}

	Renderer Selectedbody()
	{
		return Totalcarbodies[Playercontrols.Carselected - 1].GetComponent<Renderer>();
	}

	Enablewheels[] Wheels()
	{
		Wheelset Set = carWheels.wheels;
		return new[] { Set.frontLeft, Set.frontRight, Set.backLeft, Set.backRight }
			.Select(Wheel => Wheel.GetComponent<Enablewheels>()).Where(Wheel => Wheel).ToArray();
	}
}
