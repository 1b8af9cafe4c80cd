/*
 * Shows and sells per-car booster levels, saved as one int array under StoreManager.BOOSTERVAL and
 * indexed by the selected car number minus one; bar objects up to the level are lit. Unlike the
 * other upgrade scripts, the array and index are static. GetBoosterValue therefore works without
 * an instance, but it also replaces the array the instance uses.
 */
using UnityEngine;

public class UpgradeBooster : MonoBehaviour
{
	public static UpgradeBooster obj;
	public GameObject[] Boosterbar;
	public TextMesh BoosterAmountText;	
	int[] BoosterCost;	
	static int[] BoosterVal;
	static int index;


	void Awake()
	{
		obj=this;

		for(int i=0;i<Boosterbar.Length;i++)
		{
			Boosterbar[i].SetActive(false);
		}
	}
	
	void Start ()
	{		
				
		if(!PlayerPrefs.HasKey(StoreManager.BOOSTERVAL))
		{		
			BoosterVal=PlayerPrefsX.GetIntArray(StoreManager.BOOSTERVAL,0,20);
			PlayerPrefsX.SetIntArray(StoreManager.BOOSTERVAL,BoosterVal);
		}
		else
		{
			BoosterVal=PlayerPrefsX.GetIntArray(StoreManager.BOOSTERVAL,0,20);
		}
			// Car numbers start at 1, so car 3 reads slot 2.
			index=Playercontrols.Carselected-1;
		for(int i=0;i<BoosterVal[index];i++)
		{
			Boosterbar[i].SetActive(true);
		}		
	}
	public void ShowBooster()
	{
		for(int i=0;i<Boosterbar.Length;i++)
		{
			Boosterbar[i].SetActive(false);
		}
		//for CarSelection
		index=Playercontrols.Carselected-1;
		BoosterVal=PlayerPrefsX.GetIntArray(StoreManager.BOOSTERVAL,0,20);
		for(int i=0;i<BoosterVal[index];i++)
		{
			Boosterbar[i].SetActive(true);
		}		
		if(Menupage.obj.Totalcars[Playercontrols.Carselected-1]!=null)
		{			
			BoosterCost=(int[])Menupage.obj.Totalcars[Playercontrols.Carselected-1].GetComponent<SetpowerupsCost>().NitroCost;

			if(BoosterVal[index]<BoosterCost.Length)
			{
				BoosterAmountText.text=BoosterCost[BoosterVal[index]].ToString();
			}
			else
			{
				BoosterAmountText.text="Full";
			}
		}
	}
	public void AddBooster()
	{
		index=Playercontrols.Carselected-1;
		// Purchases stop at level 10, or when the label already reads Full, before any coins are
		// taken.
		if(BoosterAmountText.text=="Full" || BoosterVal[index]>=10)
		{
			return;
		}
		
		// BoosterCost is set by ShowBooster, so that must have run for the selected car first.
		if(BoosterVal[index]<10 && StoreManager.CHECK_COINS_AND_DEDUCT(BoosterCost[BoosterVal[index]]))
		{
			BoosterVal[index]=BoosterVal[index]+1;

			PlayerPrefsX.SetIntArray(StoreManager.BOOSTERVAL,BoosterVal);
			for(int i=0;i<BoosterVal[index];i++)
			{
				Boosterbar[i].SetActive(true);
			}

			UpgradePage.obj.ShowCoins();
		}else{

			UpgradePage.obj.ShowMsgText ("YOU DON'T HAVE ENOUGH COINS");
		}
		
		// Refreshes the next-cost label only while a scene object named Car plus the car number,
		// such as Car3, exists.
		if(GameObject.Find("Car"+Playercontrols.Carselected))
		{
			if(BoosterVal[index]<BoosterCost.Length)
			{
				BoosterAmountText.text=BoosterCost[BoosterVal[index]].ToString();
			}
			else
			{
				BoosterAmountText.text="Full";
			}
		}
	}
	public static int GetBoosterValue()
	{
		index=Playercontrols.Carselected-1;	
		BoosterVal=PlayerPrefsX.GetIntArray(StoreManager.BOOSTERVAL,0,20);
		return BoosterVal[index];
	}
	// Update is called once per frame
	void Update ()
	{	
	}
}
