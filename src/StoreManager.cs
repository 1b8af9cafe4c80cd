/*
 * Keeps the player's coin total in PlayerPrefs under one key and offers static helpers to seed,
 * add, deduct and read it. It also holds the key names the upgrade scripts use for their saved
 * per-car level arrays. Each helper re-reads the stored total into the static coins field before
 * using it.
 */
using UnityEngine;

public class StoreManager : MonoBehaviour
{
	public static StoreManager obj;
	static public int coins;
	static public string BOOSTERVAL="Boosterval";
	static public string SHIELDPOWER="ShieldPower";
	static public string MAGNETPOWER="MagnetPower";
	static public string INVISIBLEPOWER="InvisiblePower";
	static public string TwoX="TwoXPower";

	static public string BOOSTERCOST="boostercost";
	static public string INVISIBLECOST="invisiblecost";
	static public string SHIELDCOST="shieldcost";
	static public string MAGNETCOST="magnetcost";
	static public string TWOXCOST="towxcost";

	static private string TOTALCOINS="totalcoins";
	static private string Coin_key="speedX";

	public static string UnlockCars="UnlockAllCars";
	public static string SoundCheck="SounOnOff";
	public static string MAXDISTANCE="Maxdistance";

	void Awake()
	{
		obj=this;
	}

	// Use this for initialization
	void Start ()
	{		
		InitializeCoins();
	}

	/// <summary>
	/// Seeds a first-time total of 10 coins; a total that already exists is left untouched.
	/// </summary>
	static void InitializeCoins()
	{
		if(!PlayerPrefs.HasKey(TOTALCOINS))
		{
			PlayerPrefs.SetInt(TOTALCOINS,10);
		}
	}

	static public void AddCoins(int tcoins)
	{
		InitializeCoins();
		coins=PlayerPrefs.GetInt(TOTALCOINS);
		coins=coins+tcoins;	
		PlayerPrefs.SetInt(TOTALCOINS,coins);

	}

	/// <summary>
	/// Deducts only when the balance covers the cost: 50 coins against a cost of 50 succeeds and
	/// leaves 0, while 40 against 50 returns false and saves nothing.
	/// </summary>
	static public bool CHECK_COINS_AND_DEDUCT(int deductamount)
	{
		bool chk=false;
		coins=PlayerPrefs.GetInt(TOTALCOINS);
		if(coins>=deductamount)
		{
			chk=true;
			coins=coins-deductamount;
			PlayerPrefs.SetInt(TOTALCOINS,coins);
		}else{
			chk=false;
		}
		return chk;
	}


	static public int SHOWCOINS()
	{
		InitializeCoins();
		coins=PlayerPrefs.GetInt(TOTALCOINS);
		return coins;			
	}

	// Update is called once per frame
	void Update ()
	{		
	}
}
