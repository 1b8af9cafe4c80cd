/*
 * Runs the paid-repair panel. ShowRepairPage scales the panel in, prices the repair from
 * RepairCost by RepairCount and starts a countdown coroutine. HideRepairPage pays and restarts the
 * game, or opens the store if coins run short. When the countdown reaches 0, CloseRepairPage
 * shrinks the panel and shows the busted page. RepairCount and CountDown are static, so their
 * values persist beyond a single panel instance.
 */
using UnityEngine;
using System.Collections;

public class RepairCar : MonoBehaviour {
	public TextMesh CountText;
	public TextMesh RepairCostTxt;
	public static RepairCar obj;
	public Coroutine coroutine ;
	/// <summary>
	/// Raised on each show; nothing in this class resets it.
	/// </summary>
	public static int RepairCount;
	int[] RepairCost =new int[]{
		100,
		500,
		1000,
		2500,
		3500,
		5000,
		7000,
		10000
	};
	/// <summary>
	/// Reset to 5 in Start and after a paid repair.
	/// </summary>
	static int  CountDown=5;
	// Use this for initialization
	void Awake () {
		obj=this;
		// The panel starts hidden at zero scale and is shown by scaling it up.
		this.gameObject.transform.localScale=Vector3.zero;
	}
	void Start () {
		CountDown=5;
	}
	public void ShowRepairPage()
	{

		// From the eighth repair of a run on, each costs the last price.
     	RepairCostTxt.text=RepairCost[Mathf.Clamp(RepairCount,0,RepairCost.Length-1)].ToString();
		// The price is read before the increment, so the first show costs 100 and the second 500.
		RepairCount++;
		iTween.ScaleTo(this.gameObject, iTween.Hash("x", 1.5, "y", 1.5, "z", 1.5, "time", 0.5, "islocal", true));
		CountDownStart();
		// Disables the pause button's collider while the panel is open; both close paths enable it
		// again.
		if(UIcontrol.Mee.transform.FindChild("Pause"))
			UIcontrol.Mee.transform.FindChild("Pause").GetComponent<Collider>().enabled=false;
	}
	public void CountDownStart()
	{
		Debug.Log("CountDown val :="+CountDown);
		// The handle is kept so that StopCoroutine(coroutine) can stop this run.
		coroutine=StartCoroutine("StartCountDown");
		
		
	}
	/// <summary>
	/// Starting from 5, the text shows 5, 4, 3, 2 and 1 one second apart, then 0 on the sixth step,
	/// where CloseRepairPage runs.
	/// </summary>
	IEnumerator StartCountDown() {
		
		CountText.text=CountDown.ToString();
		if(CountDown==0)
			CloseRepairPage();
		CountDown--;
		yield return new WaitForSeconds(1);
		CountText.text=CountDown.ToString();
		if(CountDown==0)
			CloseRepairPage();
		CountDown--;
		yield return new WaitForSeconds(1);
		CountText.text=CountDown.ToString();
		if(CountDown==0)
			CloseRepairPage();
		CountDown--;
		yield return new WaitForSeconds(1);
		CountText.text=CountDown.ToString();
		if(CountDown==0)
			CloseRepairPage();
		CountDown--;
		yield return new WaitForSeconds(1);
		CountText.text=CountDown.ToString();
		if(CountDown==0)
			CloseRepairPage();
		CountDown--;
		yield return new WaitForSeconds(1);
		CountText.text=CountDown.ToString();
		if(CountDown==0)
			CloseRepairPage();
		CountDown--;
		yield return new WaitForSeconds(0.3f);
		if(CountDown==0)
			CloseRepairPage();
		Debug.Log("zero....");
		
	}
	public void HideRepairPage()
	{
		Debug.Log("HideRepairPage...");
		// Once the countdown shows 0, payment is refused.
		if(CountText.text=="0")
		return;
		Debug.Log("HideRepairPage...222"+StoreManager.SHOWCOINS());
		// The cost is parsed back from the displayed text, so that text must stay a plain integer.
		int reqCoins=int.Parse(RepairCostTxt.text);
		if(StoreManager.CHECK_COINS_AND_DEDUCT(reqCoins))
		{
			
			// The countdown stops before the restart, and CountDown returns to 5 for the next
			// show.
			StopCoroutine(coroutine);
			StopAllCoroutines();
		     iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5, "islocal", true));
			CountDown=5;
			if(UIcontrol.Mee.transform.FindChild("Pause"))
				UIcontrol.Mee.transform.FindChild("Pause").GetComponent<Collider>().enabled=true;
			UIcontrol.Mee.RestartGame();
			
			Debug.Log("You  restart game Coins...");
		}
		else{
			Debug.Log("You Dont Have Enough Coins...");
			if(StorePage.obj)
			{
				// The countdown stops while the store is open, the panel stays visible, and
				// nothing here restarts the countdown.
				StopCoroutine(coroutine);
				StorePage.obj.ShowStorepage();
				
			}
			
		}
		
		
	}
	public void CloseRepairPage()
	{
		// Stops the countdown whether a timeout or another caller closed the page.
		StopCoroutine(coroutine);
		iTween.ScaleTo(this.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.5, "islocal", true));
		if(LevelBusted.obj)
		{
			Debug.Log("go to busted page...");
			LevelBusted.obj.ShowBustedPage(0.2f);
			if(UIcontrol.Mee.GetComponent<AudioSource>())
			{
				UIcontrol.Mee.GetComponent<AudioSource>().clip=UIcontrol.Mee.Levelfailsound;
				UIcontrol.Mee.GetComponent<AudioSource>().Play();
			}
		}
		if(UIcontrol.Mee.transform.FindChild("Pause"))
			UIcontrol.Mee.transform.FindChild("Pause").GetComponent<Collider>().enabled=true;
	}
	// Update is called once per frame
	void Update () {
		
	}
	
}
