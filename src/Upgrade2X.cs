/*
 * Shows and sells per-car levels of the TwoX upgrade. The levels live in one int array saved under
 * StoreManager.TwoX, indexed by the selected car number minus one, and lit bar objects show the
 * level. ShowTwoX loads the level and the car's cost table, which AddSTwoX then uses, so it must
 * run before a purchase. AddSTwoX charges coins through StoreManager and saves the array.
 */
using UnityEngine;

public class Upgrade2X : MonoBehaviour {
	
	public static Upgrade2X obj;
	public GameObject[] TwoxBar;
	public TextMesh TwoxCostText;	
	int[] TwoxCost;
	int[] TwoXVal;
	int index;
	
	
	void Awake()
	{
		obj=this;
		
		for(int i=0;i<TwoxBar.Length;i++)
		{
			TwoxBar[i].SetActive(false);
		}
	}
	
	void Start () {		
		
		// Writes the array back when the key is missing so that it exists in PlayerPrefs from then
		// on.
		if(!PlayerPrefs.HasKey(StoreManager.TwoX))
		{		
			TwoXVal=PlayerPrefsX.GetIntArray(StoreManager.TwoX,0,20);
			PlayerPrefsX.SetIntArray(StoreManager.TwoX,TwoXVal);
		}
		else
		{
			TwoXVal=PlayerPrefsX.GetIntArray(StoreManager.TwoX,0,20);
		}
		index=Playercontrols.Carselected-1;
		for(int i=0;i<TwoXVal[index];i++)
		{
			TwoxBar[i].SetActive(true);
		}		
	}
	public void ShowTwoX()
	{
		for(int i=0;i<TwoxBar.Length;i++)
		{
			TwoxBar[i].SetActive(false);
		}
		//for CarSelection
		index=Playercontrols.Carselected-1;
		TwoXVal=PlayerPrefsX.GetIntArray(StoreManager.TwoX,0,20);
		for(int i=0;i<TwoXVal[index];i++)
		{
			TwoxBar[i].SetActive(true);
		}		
		if(Menupage.obj.Totalcars[Playercontrols.Carselected-1]!=null)
		{			
			TwoxCost=(int[])Menupage.obj.Totalcars[Playercontrols.Carselected-1].GetComponent<SetpowerupsCost>().TwoxCost;

			// The level doubles as the index of the next cost: at level 2 with costs {100,200,300}
			// the label shows 300, and at level 3 it shows Full.
			if(TwoXVal[index]<TwoxCost.Length)
			{
				TwoxCostText.text=TwoxCost[TwoXVal[index]].ToString();
			}
			else
			{
				TwoxCostText.text="Full";
			}
		}
	}	
	public void AddSTwoX()
	{
		if(TwoxCostText.text=="Full" || TwoXVal[index]>=9)
		{
			return;
		}

		index=Playercontrols.Carselected-1;
		if(TwoXVal[index]<9 && StoreManager.CHECK_COINS_AND_DEDUCT(TwoxCost[TwoXVal[index]]))
		{
			TwoXVal[index]=TwoXVal[index]+1;

			PlayerPrefsX.SetIntArray(StoreManager.TwoX,TwoXVal);
			for(int i=0;i<TwoXVal[index];i++)
			{
				TwoxBar[i].SetActive(true);
			}

			UpgradePage.obj.ShowCoins();
		}else{

			UpgradePage.obj.ShowMsgText ("YOU DON'T HAVE ENOUGH COINS");
		}
		
		if(GameObject.Find("Car"+Playercontrols.Carselected))
		{
			if(TwoXVal[index]<TwoxCost.Length)
			{
				TwoxCostText.text=TwoxCost[TwoXVal[index]].ToString();
			}
			else
			{
				TwoxCostText.text="Full";
			}
		}
	}
	public int GetTwoXVal()
	{
		index=Playercontrols.Carselected-1;	
		TwoXVal=PlayerPrefsX.GetIntArray(StoreManager.TwoX,0,20);
		return TwoXVal[index];
	}
	// Update is called once per frame
	void Update () {
	
	}
}
