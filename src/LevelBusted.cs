/*
 * Runs the end-of-run screen. ShowBustedPage hides the HUD, slides this panel in, and counts
 * coins, mission bonus and distance up from zero. It also banks the coins and keeps a stored best
 * distance, pushing any new best to the leaderboard, then reports achievements. HideBustedPage
 * slides the panel out and loads the upgrade scene through the Loading scene. Static AchCount and
 * Distance carry across calls and feed both the rating prompt and the achievement checks.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms; 
 

public class LevelBusted : MonoBehaviour
{
	public GameObject Tint, ReplayBtn, LB, Ach, Tittle;
	public TextMesh Missionbonustext, Coinsbonustext, Distancetext;
	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened instance.
	/// </summary>
	public static LevelBusted obj = null;
	int Assignmissionbonus, Assigncoin, Assigndistance;
	/// <summary>
	/// Static, so it keeps counting busted pages across scene loads while the app runs.
	/// </summary>
	private static int AchCount;
	static int  Distance;
	
	void Awake ()
	{
		obj = this;
		// Parks the panel off screen at x -20; ShowBustedPage tweens it to local x 0.
		gameObject.transform.position = new Vector3 (-20, 0, 8.7f);
		// A time of 0 makes the tint invisible at once, before any show.
		iTween.FadeTo (Tint, iTween.Hash ("alpha", 0, "time", 0, "islocal", true));
	}

	void Start ()
	{

	
	}

	public void ShowBustedPage(float delayTime=0)
    {	
		Debug.Log ("Show Busted page...");

		AchCount++;

		// The rating prompt fires only on the 3rd and 6th busted page, and only if the stored
		// "rated" value is exactly "false".
		if (AchCount == 3 || AchCount == 6){
			if (PlayerPrefs.GetString ("rated") == "false"){
				AndroidJavaClass jc = new AndroidJavaClass("com.example.passmsg.MainActivity");
				jc.CallStatic("SHOWRATING",gameConfigs.mee.rateText);
				print ("showing rating2");
			} else {
				print ("you are already rated..");
			}
		}

		UIcontrol.Mee.Boosterset.SetActive (false);
		UIcontrol.Mee.Distance.transform.parent.gameObject.SetActive (false);
		UIcontrol.Mee.Coins.transform.parent.gameObject.SetActive (false);
		UIcontrol.Mee.transform.FindChild ("Pause").transform.gameObject.SetActive (false);
		if (UIcontrol.Mee.GetComponent <AudioSource> ()) {
			UIcontrol.Mee.GetComponent <AudioSource> ().clip = UIcontrol.Mee.Levelfailsound;
			UIcontrol.Mee.GetComponent <AudioSource> ().Play ();
			// Loop is set after Play, so the fail sound keeps repeating while the page is up.
			UIcontrol.Mee.GetComponent <AudioSource> ().loop = true;
		}
			
		gameObject.SetActive (true);
		iTween.MoveTo (gameObject, iTween.Hash ("x", 0, "time", 1, "delay",delayTime, "islocal", true));
		iTween.FadeTo (Tint, iTween.Hash ("alpha", 1, "time", 0.5, "islocal", true));
		// iTween calls Updatecoins, Updatemissionbonus and Updatedistance by name on each step, so
		// renaming those methods breaks the count-up. Each tween runs for 1 s after a 0.2 s delay.
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", UIcontrol.Mee.Coinscollected, "time", 1, "delay", 0.2f, "onupdatetarget", gameObject, "onupdate", "Updatecoins", "easetype", iTween.EaseType.linear)); 
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", Missiondata.Missionbonus, "time", 1, "delay", 0.2f, "onupdatetarget", gameObject, "onupdate", "Updatemissionbonus", "easetype", iTween.EaseType.linear)); 
		// int.Parse throws if the HUD distance text is not a plain integer.
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", int.Parse (UIcontrol.Mee.Distance.text), "time", 1, "delay", 0.2f, "onupdatetarget", gameObject, "onupdate", "Updatedistance", "easetype", iTween.EaseType.linear)); 

		StoreManager.AddCoins(UIcontrol.Mee.Coinscollected);
		
		// On the first run the current distance becomes the stored best; otherwise the stored best
		// is loaded. Example: with a best of 3000, a 4500 run saves and pushes 4500, while a 2000
		// run leaves Distance at 3000.
		if(!PlayerPrefs.HasKey(StoreManager.MAXDISTANCE))
		{
			Distance = int.Parse(UIcontrol.Mee.Distance.text);
			PlayerPrefs.SetInt(StoreManager.MAXDISTANCE,Distance);
		}
		else
		{
			Distance = PlayerPrefs.GetInt(StoreManager.MAXDISTANCE);
		}
		
		if(int.Parse(UIcontrol.Mee.Distance.text) > Distance)
		{
			Distance = int.Parse(UIcontrol.Mee.Distance.text);
			PlayerPrefs.SetInt(StoreManager.MAXDISTANCE,Distance);
			AdsManager.mee.PushLeaderBoardScore(Distance);
		}
		
		Debug.Log("Distancce:="+Distance);
	
		// Must come after the best-distance update, since the distance achievements read Distance.
		CheckAchievements();

		Invoke("Callad",gameConfigs.LcAdDelay);
	}
	/// <summary>
	/// Each achievement is guarded by its own PlayerPrefs key, which is set once its condition
	/// holds, so each is reported once. Mission achievements need the completed-mission count to
	/// equal the value exactly when a busted page is shown.
	/// </summary>
	void CheckAchievements()
	{
		if(!PlayerPrefs.HasKey("FirstAch"))
		{
				if(AchCount>=3)
				{
					PlayerPrefs.SetInt("FirstAch",1);
					
					GSConfig.CheckAchievments(1);
				}
		}
		if(!PlayerPrefs.HasKey("SecondAch"))
		{
			if(Distance>=5000)
			{	
				GSConfig.CheckAchievments(2);
				PlayerPrefs.SetInt("SecondAch",2);
			}
		}
		if(!PlayerPrefs.HasKey("ThirdAch"))
		{
			if(Distance>=10000)
			{
				GSConfig.CheckAchievments(3);
				PlayerPrefs.SetInt("ThirdAch",3);
			}
		}
		if(!PlayerPrefs.HasKey("FourthAch"))
		{
			if(Distance>=20000)
			{
				GSConfig.CheckAchievments(4);
				PlayerPrefs.SetInt("FourthAch",4);
			}
		}
		if(!PlayerPrefs.HasKey("FifthAch"))
		{
			if(Playercontrols.Carselected == 2)
			{
				GSConfig.CheckAchievments(5);
				PlayerPrefs.SetInt("FifthAch",5);
			}
		}
		if(!PlayerPrefs.HasKey("SixAch"))
		{
			if(Playercontrols.Carselected == 4)
			{
				GSConfig.CheckAchievments(6);
				PlayerPrefs.SetInt("SixAch",6);
			}
		}
		if(!PlayerPrefs.HasKey("SeventhAch"))
		{
			if(Playercontrols.Carselected == 6)
			{
				GSConfig.CheckAchievments(7);
				PlayerPrefs.SetInt("SeventhAch",7);
			}
		}
		if(!PlayerPrefs.HasKey("EightAch"))
		{
			if(Playercontrols.Carselected == 8)
			{
				GSConfig.CheckAchievments(8);
				PlayerPrefs.SetInt("EightAch",8);
			}
		}
		if(!PlayerPrefs.HasKey("NinetAch"))
		{
			if(Playercontrols.Carselected == 12)
			{
				GSConfig.CheckAchievments(9);
				PlayerPrefs.SetInt("NinetAch",9);
			}
		}
		if(!PlayerPrefs.HasKey("TenthAch"))
		{
			if(PlayerPrefs.GetInt(Missiondata.Missioncompleted)==2)
			{
				GSConfig.CheckAchievments(10);
				PlayerPrefs.SetInt("TenthAch",10);
			}
		}
		if(!PlayerPrefs.HasKey("ElevenAch"))
		{
			if(PlayerPrefs.GetInt(Missiondata.Missioncompleted)==15)
			{
				GSConfig.CheckAchievments(11);
				PlayerPrefs.SetInt("ElevenAch",11);
			}
		}
		if(!PlayerPrefs.HasKey("TwelveAch"))
		{
			if(PlayerPrefs.GetInt(Missiondata.Missioncompleted)==25)
			{
				GSConfig.CheckAchievments(12);
				PlayerPrefs.SetInt("TwelveAch",12);
			}
		}
		// Shares the count of 25 with the check above, so both unlock together.
		if(!PlayerPrefs.HasKey("ThirteenAch"))
		{
			if(PlayerPrefs.GetInt(Missiondata.Missioncompleted)==25)
			{
				GSConfig.CheckAchievments(13);
				PlayerPrefs.SetInt("ThirteenAch",13);
			}
		}
		if(!PlayerPrefs.HasKey("FourteenAch"))
		{
			if(PlayerPrefs.GetInt(Missiondata.Missioncompleted)==45)
			{
				GSConfig.CheckAchievments(14);
				PlayerPrefs.SetInt("FourteenAch",14);
			}
		}
		if(!PlayerPrefs.HasKey("FifteenAch"))
		{
			if(Distance>=50000)
			{
				GSConfig.CheckAchievments(15);
				PlayerPrefs.SetInt("FifteenAch",15);
			}
		}
	}
	
	/// <summary>
	/// The scene load waits 0.5 s, which matches the tint fade time.
	/// </summary>
	public void HideBustedPage()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("x", -20, "time", 1,"islocal", true));
		iTween.FadeTo (Tint, iTween.Hash ("alpha",0,"time",0.5,"islocal",true));
		Invoke("GotoUpgradePage",0.5f);
	}
	
	void GotoUpgradePage()
	{
		
		// Loading.Levelname is set before the Loading scene is loaded.
		Loading.Levelname = "Upgradecar";
			Application.LoadLevel("Loading");
		
	}
	void Callad()
	{	if(gameConfigs.mee)
		gameConfigs.mee.runActions(gameConfigs.LEVELFAIL_page,1,0);
	}

	void Update ()
	{}
	
	/// <summary>
	/// iTween passes the current tweened value, shown as whole numbers.
	/// </summary>
	void Updatecoins (int Newvalue)
	{
		Assigncoin = Newvalue;
		Coinsbonustext.text = string.Empty + Assigncoin;
	}
	
	void Updatemissionbonus (int Newvalue)
	{
		Assignmissionbonus = Newvalue;
		Missionbonustext.text = string.Empty + Assignmissionbonus;
	}
	
	void Updatedistance (int Newvalue)
	{
		Assigndistance = Newvalue;
		Distancetext.text = string.Empty + Assigndistance;
	}
	
	
}
