/*
 * Shows and sells per-car magnet upgrade levels kept in one int array under
 * StoreManager.MAGNETPOWER, with one slot per car at the selected car number minus one. ShowMagnet
 * reloads the array, lights the bars and picks the cost table from the selected car in
 * Menupage.obj.Totalcars. AddSMagnet charges the next cost, raises the level to at most 9 and
 * saves the whole array.
 */
using UnityEngine;

public class UpgradeMagnet : MonoBehaviour {
	
	public static UpgradeMagnet obj;
	public GameObject[] MagnetBar;
	public TextMesh MagnetCostText;	
	int[] MagnetCost;
	int[] MagnetVal;
	int index;
	
	
	void Awake()
	{
		obj=this;
		
		for(int i=0;i<MagnetBar.Length;i++)
		{
			MagnetBar[i].SetActive(false);
		}
	}
	
	void Start () {		
		
		if(!PlayerPrefs.HasKey(StoreManager.MAGNETPOWER))
		{		
			MagnetVal=PlayerPrefsX.GetIntArray(StoreManager.MAGNETPOWER,0,20);
			PlayerPrefsX.SetIntArray(StoreManager.MAGNETPOWER,MagnetVal);
		}
		else
		{
			MagnetVal=PlayerPrefsX.GetIntArray(StoreManager.MAGNETPOWER,0,20);
		}
		index=Playercontrols.Carselected-1;
		for(int i=0;i<MagnetVal[index];i++)
		{
			MagnetBar[i].SetActive(true);
		}		
	}
	public void ShowMagnet()
	{
		for(int i=0;i<MagnetBar.Length;i++)
		{
			MagnetBar[i].SetActive(false);
		}
		//for CarSelection
		index=Playercontrols.Carselected-1;
		MagnetVal=PlayerPrefsX.GetIntArray(StoreManager.MAGNETPOWER,0,20);
		for(int i=0;i<MagnetVal[index];i++)
		{
			MagnetBar[i].SetActive(true);
		}		
		if(Menupage.obj.Totalcars[Playercontrols.Carselected-1]!=null)
		{			
			// If the car's entry in Totalcars is null, this block is skipped and the label keeps
			// its last text.
			MagnetCost=(int[])Menupage.obj.Totalcars[Playercontrols.Carselected-1].GetComponent<SetpowerupsCost>().MagnetCost;

			if(MagnetVal[index]<MagnetCost.Length)
			{
				MagnetCostText.text=MagnetCost[MagnetVal[index]].ToString();
			}
			else
			{
				MagnetCostText.text="Full";
			}
		}
	}	
	public void AddSMagnet()
	{
		if(MagnetCostText.text=="Full" || MagnetVal[index]>=9)
		{
			return;
		}

		index=Playercontrols.Carselected-1;
		// Deducts the cost at the current level, so level 0 pays the first entry of the table.
		if(MagnetVal[index]<9 && StoreManager.CHECK_COINS_AND_DEDUCT(MagnetCost[MagnetVal[index]]))
		{
			MagnetVal[index]=MagnetVal[index]+1;

			PlayerPrefsX.SetIntArray(StoreManager.MAGNETPOWER,MagnetVal);
			for(int i=0;i<MagnetVal[index];i++)
			{
				MagnetBar[i].SetActive(true);
			}

			UpgradePage.obj.ShowCoins();
		}else{

			UpgradePage.obj.ShowMsgText ("YOU DON'T HAVE ENOUGH COINS");
		}
		
		if(GameObject.Find("Car"+Playercontrols.Carselected))
		{
			if(MagnetVal[index]<MagnetCost.Length)
			{
				MagnetCostText.text=MagnetCost[MagnetVal[index]].ToString();
			}
			else
			{
				MagnetCostText.text="Full";
			}
		}
	}
	/// <summary>
	/// Rereads PlayerPrefs on each call, so the result reflects the last saved purchase even if
	/// ShowMagnet has not run.
	/// </summary>
	public int GetMagnetVal()
	{
		index=Playercontrols.Carselected-1;	
		MagnetVal=PlayerPrefsX.GetIntArray(StoreManager.MAGNETPOWER,0,20);
		return MagnetVal[index];
	}
	// Update is called once per frame
	void Update () {	
	}
}
