/*
 * Shows and sells per-car levels of the invisible power-up, saved as one int array under
 * StoreManager.INVISIBLEPOWER and indexed by the selected car number minus one. ShowInvisible
 * clears the bars, lights one per level and loads the car's cost table from its SetpowerupsCost
 * component. AddSInvisible needs that table, so ShowInvisible must run first.
 */
using UnityEngine;

public class UpgradeInvisible : MonoBehaviour {
	
	public static UpgradeInvisible obj;
	public GameObject[] InvisibleBar;
	public TextMesh InvisibleCostText;	
	int[] InvisibleCost;
	int[] InvisibleVal;
	int index;
	
	
	void Awake()
	{
		obj=this;
		
		for(int i=0;i<InvisibleBar.Length;i++)
		{
			InvisibleBar[i].SetActive(false);
		}
	}
	
	void Start () {		
		
		if(!PlayerPrefs.HasKey(StoreManager.INVISIBLEPOWER))
		{		
			InvisibleVal=PlayerPrefsX.GetIntArray(StoreManager.INVISIBLEPOWER,0,20);
			PlayerPrefsX.SetIntArray(StoreManager.INVISIBLEPOWER,InvisibleVal);
		}
		else
		{
			InvisibleVal=PlayerPrefsX.GetIntArray(StoreManager.INVISIBLEPOWER,0,20);
		}
		index=Playercontrols.Carselected-1;
		for(int i=0;i<InvisibleVal[index];i++)
		{
			InvisibleBar[i].SetActive(true);
		}		
	}
	public void ShowInvisible()
	{
		// Clears every bar first, because a car with a lower level than the last one shown would
		// otherwise keep extra bars lit.
		for(int i=0;i<InvisibleBar.Length;i++)
		{
			InvisibleBar[i].SetActive(false);
		}
		//for CarSelection
		index=Playercontrols.Carselected-1;
		InvisibleVal=PlayerPrefsX.GetIntArray(StoreManager.INVISIBLEPOWER,0,20);
		for(int i=0;i<InvisibleVal[index];i++)
		{
			InvisibleBar[i].SetActive(true);
		}		
		if(Menupage.obj.Totalcars[Playercontrols.Carselected-1]!=null)
		{			
			InvisibleCost=(int[])Menupage.obj.Totalcars[Playercontrols.Carselected-1].GetComponent<SetpowerupsCost>().InvisibeCost;

			if(InvisibleVal[index]<InvisibleCost.Length)
			{
				InvisibleCostText.text=InvisibleCost[InvisibleVal[index]].ToString();
			}
			else
			{
				InvisibleCostText.text="Full";
			}
		}
	}	
	public void AddSInvisible()
	{
		if(InvisibleCostText.text=="Full" || InvisibleVal[index]>=9)
		{
			return;
		}

		index=Playercontrols.Carselected-1;
		// A failed deduction for lack of coins leaves the level and the saved array unchanged and
		// shows a one-second message instead.
		if(InvisibleVal[index]<9 && StoreManager.CHECK_COINS_AND_DEDUCT(InvisibleCost[InvisibleVal[index]]))
		{
			InvisibleVal[index]=InvisibleVal[index]+1;

			PlayerPrefsX.SetIntArray(StoreManager.INVISIBLEPOWER,InvisibleVal);
			// The loop only turns bars on: going from level 4 to 5 lights bars 0 to 4, and none
			// are switched off here.
			for(int i=0;i<InvisibleVal[index];i++)
			{
				InvisibleBar[i].SetActive(true);
			}

			UpgradePage.obj.ShowCoins();
		}else{

			UpgradePage.obj.ShowMsgText ("YOU DON'T HAVE ENOUGH COINS");
		}
		
		if(GameObject.Find("Car"+Playercontrols.Carselected))
		{
			if(InvisibleVal[index]<InvisibleCost.Length)
			{
				InvisibleCostText.text=InvisibleCost[InvisibleVal[index]].ToString();
			}
			else
			{
				InvisibleCostText.text="Full";
			}
		}
	}
	public int GetInvisibleVal()
	{
		index=Playercontrols.Carselected-1;	
		InvisibleVal=PlayerPrefsX.GetIntArray(StoreManager.INVISIBLEPOWER,0,20);
		return InvisibleVal[index];
	}
	// Update is called once per frame
	void Update () {	
	}
}
