/*
 * Runs timed missions during a run. A saved 1-based mission number picks a type, a target and a
 * time limit from three parallel arrays, and the counter for that type is compared with its
 * target. Start loads the first mission and starts its one-second countdown 15 s in, while other
 * code raises the Total counters and calls Checkmissionstatus. Reaching the target shows a
 * completion star, adds 100 to Missionbonus and advances the saved number; running out of time
 * shows a failure. Either way Missiontype becomes empty, which marks that no mission is active.
 * After a success, the next mission loads 15 s later and its timer starts one second after that.
 */
using UnityEngine;

public class Missiondata: MonoBehaviour
{
    /// <summary>
    /// Target and progress pairs: each Assign field holds the goal for one mission type and its
    /// Total field the count reached so far. Resetall zeroes both.
    /// </summary>
    public int Jumptargetvalue, Assignjumptarget, Totaljumps;
    public int Stunttargetvalue, Assignstunttarget, Totalstunts;
    public int Assigncarhits, Totalcarhits, Assigncophits, Totalcophits, Assignboostertarget, Totalboosters, Assignshieldtarget, Totalshields, Assigninvisibletarget, Totalinvisibles, Assignmagettarget, Totalmagnets, Assigndoubletarget, Totaldoubles, Assigncointarget, Totalcoins, Assigndistancetarget,Totaldistance;
	public static Missiondata Obj;
	GameObject Timerbar;
	/// <summary>
	/// Seconds left on the active mission, counted down once a second by Decreasetime.
	/// </summary>
	public float Timervalue = 60;
	/// <summary>
	/// Names the active mission type. Empty means no mission is running and makes
	/// Checkmissionstatus return at once.
	/// </summary>
	public string Missiontype = string.Empty;
	/// <summary>
	/// PlayerPrefs key holding the 1-based number of the current mission, set to 1 on first run.
	/// </summary>
	public static string Missioncompleted = "Missioncompleted";
	/// <summary>
	/// Parallel arrays indexed by mission number minus 1: the type name, the target and the time
	/// limit in seconds.
	/// </summary>
	public string[] Missionnames;
	public int[] Missionvalues, Missiontimevalues;
	public int  Assingmissionvalue;
    public int Missionnumber;
	Playercontrols _playerref;
	string Missiontextis;
	/// <summary>
	/// Static bonus, reset in Start and raised by 100 for each completed mission.
	/// </summary>
	public static int Missionbonus;

	void Awake(){
		Obj = this;
	}

	void Start(){
		if (!PlayerPrefs.HasKey (Missioncompleted)) {
			PlayerPrefs.SetInt (Missioncompleted, 1);		
		}
		Invoke ("Checkmissiondata", 15);
		Invoke("Startmissiontimer",15);
		if(Playercontrols.Mee)
			_playerref = Playercontrols.Mee;
		Missionbonus = 0;
    }

    /// <summary>
    /// Looks up the mission for the saved number and sets only that type's target and text. When
    /// the number runs past the end of Missionnames no entry matches, so Missiontype stays empty
    /// from Resetall and no mission runs.
    /// </summary>
    public void Checkmissiondata()
    {
        Resetall();
        Missionnumber = PlayerPrefs.GetInt(Missioncompleted);
		
		for (int i = 0; i < Missionnames.Length; i++) {
			if(i == Missionnumber -1){
				Missiontype = Missionnames[i];
				Assingmissionvalue = Missionvalues[i];
				Timervalue = Missiontimevalues[i];
			}
		}

        switch (Missiontype)
        {
			case "Jump" :
				Assignjumptarget = Assingmissionvalue;
				Missiontextis = "Jumps from "+ Assingmissionvalue + " Ramps.";
                break;

			case "Stunt" :
				Assignstunttarget = Assingmissionvalue;
				Missiontextis = "Perform "+ Assingmissionvalue + " Twist stunts.";
                break;

			case "Booster" :
				Assignboostertarget = Assingmissionvalue;
				Missiontextis = "Collect " + Assingmissionvalue+ " Nitro.";
                break;
			
			case "Shield" :
				Assignshieldtarget = Assingmissionvalue;
				Missiontextis = "Activate " + Assingmissionvalue + " Shields.";
                break;

			case "Double" :
				Assigndoubletarget = Assingmissionvalue;
				Missiontextis = "Acquire " + Assingmissionvalue + " Coin Doublers.";
                break;

			case "Magnet" :
				Assignmagettarget = Assingmissionvalue;
				Missiontextis = "Activate " + Assingmissionvalue + "  Magnets.";
                break;

			case "Invisible" :
				Assigninvisibletarget = Assingmissionvalue;
				Missiontextis = "Use Stealth " + Assingmissionvalue + " times.";
                break;

			case "Coin" :
				Assigncointarget = Assingmissionvalue;
				Missiontextis = "Collect " + Assingmissionvalue + " Coins.";
                break;

			case "Distance" :
				if(_playerref){
					// The target is absolute: the distance shown now plus the mission value. At a
					// shown 1200 with a value of 500, the goal is 1700.
					Assigndistancetarget = int.Parse(UIcontrol.Mee.Distance.text) + Assingmissionvalue;
				Missiontextis = "Drive "+ Assingmissionvalue+" meters.";
				}
                break;

			case "Carhits" :
				Assigncarhits = Assingmissionvalue;
				Missiontextis = "Hit " + Assingmissionvalue + " Cars.";
                break;

			case "Cophits" :
				Assigncophits = Assingmissionvalue;
				Missiontextis = "Collide with " + Assingmissionvalue + " Cop Cars.";
                break;
        }
    }
    /// <summary>
    /// Compares the active type's counter with its target using &gt;=, so overshooting still
    /// completes. For a Jump target of 3, the check after the third jump calls Nextmission.
    /// </summary>
    public void Checkmissionstatus(string Typeofmission)
    {
        if (Missiontype == string.Empty)
        {
            return;
        }

        // Time has run out. Clearing Missiontype first makes later calls return at once. The
        // failure panel and the reset bar appear only when the UI exists and the player has not
        // crashed.
        if(Timervalue <= 0 && Missiontype != string.Empty){
            Missiontype = string.Empty;
			if(UIcontrol.Mee && !_playerref.Iscrashed){
			UIcontrol.Mee.Missiontimerbar.SetActive(false);
			Timerbar = UIcontrol.Mee.Missiontimerbar.transform.FindChild("Bar").gameObject;
			iTween.ScaleTo(Timerbar, iTween.Hash("x", 1,"time",0.01,"easetype","Linear"));
			UIcontrol.Mee.Missiontext.text = "Mission Fail :";
			UIcontrol.Mee.Missiontypetext.text = "Try again. You can do it.";
			UIcontrol.Mee.Showmissionset();
            UIcontrol.Mee.Starimg.SetActive(false);
            UIcontrol.Mee.Starparticle.SetActive(false);
			}
            return;
        }

        switch (Missiontype)
        {

            case "Jump":
                if (Totaljumps >= Assignjumptarget)
                {
                    Nextmission();
                }
                break;

            case "Stunt" :
                if (Totalstunts >= Assignstunttarget)
                {
                    Nextmission();
                }
                break;

            case "Booster" :
                if (Totalboosters >= Assignboostertarget)
                {
                    Nextmission();
                }
                break;
            
            case "Shield" :
                if (Totalshields >= Assignshieldtarget)
                {
                    Nextmission();
                }
                break;

            case "Double" :
                if (Totaldoubles >= Assigndoubletarget)
                {
                    Nextmission();
                }
                break;

            case "Magnet" :
                if (Totalmagnets >= Assignmagettarget)
                {
                    Nextmission();
                }
                break;

            case "Invisible" :
                if (Totalinvisibles >= Assigninvisibletarget)
                {
                    Nextmission();
                }
                break;

            case "Coin" :
                if (Totalcoins >= Assigncointarget)
                {
                    Nextmission();
                }
                break;

            case "Distance" :
                if (Totaldistance >= Assigndistancetarget)
                {
                    Nextmission();
                }
                break;

            case "Carhits" :
                if (Totalcarhits >= Assigncarhits)
                {
                    Nextmission();
                }
                break;

            case "Cophits" :
                if (Totalcophits >= Assigncophits)
                {
                    Nextmission();
                }
                break;

        }
    }
    /// <summary>
    /// Starts the one-second countdown. When a mission is active and the player has not crashed, it
    /// also shows the mission text and resets the bar to full width. The bar then shrinks linearly
    /// to zero over Timervalue seconds, matching the countdown.
    /// </summary>
    public void Startmissiontimer()
    {
        
		// Resetall, which Checkmissiondata runs first, cancels this repeating call, so a new start
		// does not stack on an earlier countdown.
		InvokeRepeating ("Decreasetime",0,1);
		if(UIcontrol.Mee && Missiontype != string.Empty && !_playerref.Iscrashed){
		UIcontrol.Mee.Missiontimerbar.SetActive(true);
		Timerbar = UIcontrol.Mee.Missiontimerbar.transform.FindChild("Bar").gameObject;
		iTween.ScaleTo(Timerbar, iTween.Hash("x", 1,"time",0.01,"easetype","Linear"));
		UIcontrol.Mee.Missiontext.text = "Mission Check :";
		UIcontrol.Mee.Missiontypetext.text = string.Empty+Missiontextis;
		UIcontrol.Mee.Showmissionset();
		UIcontrol.Mee.Starimg.SetActive(false);
		if(UIcontrol.Mee.Starparticle)
			UIcontrol.Mee.Starparticle.SetActive(false);
		}

		if(Timerbar)
			iTween.ScaleTo (Timerbar, iTween.Hash ("x", 0, "time", Timervalue, "easetype", "Linear"));
    }
    /// <summary>
    /// Counts down one second per call. On reaching 0 it runs the failure path in
    /// Checkmissionstatus and hides the bar. With no active mission Timervalue is 0, so each call
    /// does nothing.
    /// </summary>
    void Decreasetime()
    {
        if (Timervalue > 0)
        {
            Timervalue--;
			if(Timervalue <= 0){
			Checkmissionstatus (Missiontype);
			if(Timerbar){
			iTween.ScaleTo(Timerbar, iTween.Hash("x", 1,"time",0.01));
			UIcontrol.Mee.Missiontimerbar.SetActive(false);
			}
			}
        }
    }
    /// <summary>
    /// Zeroes every target and counter, clears the mission and its time, resets the bar and stops
    /// the countdown.
    /// </summary>
    public void Resetall()
    {       
	 Assignboostertarget= Assigncarhits= Assigncointarget= Assigncophits= Assigndistancetarget= Assigndoubletarget= Assigninvisibletarget= Assignjumptarget= Assignmagettarget= Assignshieldtarget= Assignstunttarget= Totalboosters= Totalcarhits= Totalcoins= Totalcophits= Totaldistance= Totaldoubles= Totalinvisibles= Totaljumps= Totalmagnets= Totalshields= Totalstunts= 0;
		Timervalue = 0;
		Missiontype = string.Empty;
		if(Timerbar){
			iTween.ScaleTo(Timerbar, iTween.Hash("x", 1,"time",0.01));
			UIcontrol.Mee.Missiontimerbar.SetActive(false);
		}
		CancelInvoke ("Decreasetime");
    }
    /// <summary>
    /// Completion is shown only when the UI exists, a mission is active and the player has not
    /// crashed. The star starts five times larger and transparent, then fades in over 1 s while
    /// shrinking back with an elastic ease, ignoring Time.timeScale. The saved number advances
    /// either way, counters clear after 2 s, and the next mission loads at 15 s with its timer at
    /// 16 s, so the mission is set before its countdown starts.
    /// </summary>
    void Nextmission()
    {
	
		if(UIcontrol.Mee && Missiontype != string.Empty && !_playerref.Iscrashed){
			UIcontrol.Mee.Missiontext.text = "Mission Complete";
			UIcontrol.Mee.Missiontypetext.text = "Mission Completed.";
			UIcontrol.Mee.Showmissionset();
			UIcontrol.Mee.Starimg.SetActive(true);
			UIcontrol.Mee.Starparticle.SetActive(true);
			iTween.ScaleTo(UIcontrol.Mee.Starimg, iTween.Hash("x", 5,"y",5, "time", 0.001, "ignoretimescale", true));
			iTween.FadeTo(UIcontrol.Mee.Starimg, iTween.Hash("a", 0, "time", 0.001, "ignoretimescale", true));
			iTween.FadeTo(UIcontrol.Mee.Starimg, iTween.Hash("a", 1, "time", 1, "ignoretimescale", true));	
			iTween.ScaleTo(UIcontrol.Mee.Starimg, iTween.Hash("x", 1,"y",1, "time", 0.5, "ignoretimescale", true, "easetype",iTween.EaseType.easeOutElastic));
			Missionbonus += 100;
		}
        Missiontype = string.Empty;
		Invoke ("Resetall",2);
        PlayerPrefs.SetInt(Missioncompleted, PlayerPrefs.GetInt(Missioncompleted) + 1);
		Invoke ("Checkmissiondata", 15);
		Invoke ("Startmissiontimer", 16);
    }
}
