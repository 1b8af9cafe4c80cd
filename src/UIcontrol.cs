using UnityEngine;

/// <summary>
/// The race's screen: coins, distance and booster labels, power bars, turn arrows, the mission
/// panel, and the buttons that onMousePress hands on (drift, pause, restart, repair, tutorial).
/// </summary>
public class UIcontrol : MonoBehaviour
{
	public static UIcontrol Mee;
	public TextMesh Coins, Distance, Boostertext, Missiontext, Missiontypetext;
	public GameObject Boosterset, Missionset, Missiontimerbar, Starimg, Starparticle, Blackimg, Boostereffect;
	public GameObject Driftbtn, Leftside, Rightside, Magnetpowerbar, Shieldpowerbar, Invisiblepowerbar, Doublepowerbar, Pausepage;
	public AudioClip Levelfailsound, Repairsound;
	public int Coinscollected;
	public float Missionshowtime = 3f;
	int Lastdistance = -1;

	void Awake()
	{
		Mee = this;
	}

	void Start()
	{
		Coins.text = "0";
		Distance.text = "0";
		Checkbooster();
		foreach (GameObject Item in new[] { Missionset, Missiontimerbar, Starimg, Starparticle, Blackimg, Boostereffect, Driftbtn, Leftside, Rightside,
			Magnetpowerbar, Shieldpowerbar, Invisiblepowerbar, Doublepowerbar, Pausepage })
		{
			Item.SetActive(false);
		}
	}

	/// <summary>Shows the whole metres travelled and hands them to the Distance mission.</summary>
	void Update()
	{
		if (!Playercontrols.Mee)
		{
			return;
		}
		int Metres = (int)Playercontrols.Mee.Distancetravelled;
		if (Metres == Lastdistance)
		{
			return;
		}
		Lastdistance = Metres;
		Distance.text = Metres.ToString();
		if (Missiondata.Obj)
		{
			Missiondata.Obj.Totaldistance = Metres;
			Missiondata.Obj.Checkmissionstatus("Distance");
		}
	}

	public void Checkbooster()
	{
		Boostertext.text = Playercontrols.Boostercount.ToString();
	}

	public void Showmissionset()
	{
		Missionset.SetActive(true);
		CancelInvoke("Hidemissionset");
		Invoke("Hidemissionset", Missionshowtime);
	}

	void Hidemissionset()
	{
		Missionset.SetActive(false);
	}

	/// <summary>At a drift point the car swings through it; the drift ends after the swing.</summary>
	public void ShowDrift()
	{
		Playercontrols Player = Playercontrols.Mee;
		if (Time.timeScale == 0 && Helppage.obj && Helppage.obj.Helpcount == 5)
		{
			Player.Resumehelp();
		}
		GameObject Point = Player._Collsionref.Turnobj;
		if (Point && Point.GetComponent<Driftvalue>())
		{
			Point.GetComponent<Driftvalue>().Driftnow();
			Player._AIcar.Driftsound();
			Player.Isdrifting = true;
			Player._AIcar.Invoke("Isdriftfalse", Point.GetComponent<Driftvalue>().Timetofinish + 0.5f);
			Driftbtn.SetActive(false);
		}
	}

	public void Restart()
	{
		Time.timeScale = 1;
		Loading.Levelname = Application.loadedLevelName;
		Application.LoadLevel("Loading");
	}

	public void Repaircar()
	{
		RepairCar.obj.HideRepairPage();
	}

	public void CloseRepair()
	{
		RepairCar.obj.CloseRepairPage();
	}

	/// <summary>After a paid repair: the car goes back to the last save point and is heard again.</summary>
	public void RestartGame()
	{
		Playercollisions.Mee.Resetcaraftercrash();
		Playercollisions.Mee.Unmuteallsources();
	}

	public void ShowPausePage()
	{
		Time.timeScale = 0;
		Pausepage.SetActive(true);
		Playercollisions.Mee.Muteallsources();
	}

	public void HidePausePage()
	{
		Time.timeScale = 1;
		Pausepage.SetActive(false);
		Playercollisions.Mee.Unmuteallsources();
	}

	/// <summary>Resumes a held tutorial step that asks for no gesture.</summary>
	public void NextStep()
	{
		if (Helppage.obj)
		{
			Playercontrols.Mee.Resumehelp();
		}
	}
}
