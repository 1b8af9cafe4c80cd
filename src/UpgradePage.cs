/*
 * Runs the upgrade panel: it parks itself off-screen, slides in over a tinted backdrop, and asks
 * each upgrade script that exists to redraw its bars and costs for the selected car. It also shows
 * the coin total from StoreManager and the one-second messages the upgrade scripts send when a
 * purchase fails.
 */
using UnityEngine;

public class UpgradePage : MonoBehaviour
{
	public static UpgradePage obj;
	public GameObject UpgradeBtn;
	public TextMesh coinsText;	
	public GameObject[] AllBtns;
	public GameObject Tint;
	public TextMesh MsgText;

	void Awake () {		
		obj=this;
	}
	
	void Start ()
	{			
		ShowCoins();	
		Tint.SetActive(false);
		MsgText.text = string.Empty;
		// A zero-time move places the panel at x -20 immediately, the same spot CloseUpgrade
		// slides it back to.
		iTween.MoveTo(gameObject,iTween.Hash("x",-20,"time",0,"islocal",true));
	}
	
	public void ShowCoins()
	{
		if(coinsText!=null)
		{
			int coins=StoreManager.SHOWCOINS();
			coinsText.text=coins.ToString();
			Debug.Log("totalcoins:+"+coins);
		}
	}
	
	
	public void ShowUpgradepage()
	{
		Tint.SetActive(true);
		iTween.MoveTo(gameObject,iTween.Hash("x",0,"time",1,"delay",0.2,"islocal",true,"onComplete","showAllBtns","onCompleteTarget",gameObject));
		iTween.MoveTo(UpgradeBtn,iTween.Hash("x",15,"time",0.5,"islocal",true));		
		iTween.FadeTo(Tint,iTween.Hash("alpha",0,"time",0,"delay",0,"islocal",true));	
		iTween.FadeTo(Tint,iTween.Hash("alpha",0.6,"time",1,"delay",0.2,"islocal",true));

		Updatepowerups();
	}	

	void showAllBtns()
	{
	}
	
	void Updatepowerups()
	{
		// Each upgrade script is optional; any whose obj was never set is skipped.
		if(UpgradeBooster.obj)
		{
			UpgradeBooster.obj.ShowBooster();
		}	
		
		if(UpgradeShield.obj)
		{
			UpgradeShield.obj.ShowShield();
		}
		
		if(UpgradeInvisible.obj)
		{
			UpgradeInvisible.obj.ShowInvisible();
		}
		
		if(UpgradeMagnet.obj)
		{
			UpgradeMagnet.obj.ShowMagnet();
		}
		
		if(Upgrade2X.obj)
		{
			Upgrade2X.obj.ShowTwoX();					
		}
	}
	
	public void CloseUpgrade()
	{
		iTween.MoveTo(gameObject,iTween.Hash("x",-20,"time",1,"islocal",true));
		iTween.MoveTo(UpgradeBtn,iTween.Hash("x",5.4,"time",1,"delay",0.2,"islocal",true));		
		// The tint is deactivated only after its fade ends, through fadeimg.
		iTween.FadeTo(Tint,iTween.Hash("alpha",0,"time",1,"delay",0.2,"islocal",true,"onComplete","fadeimg","onCompleteTarget",gameObject));
	}
	
	void fadeimg()
	{
		Tint.SetActive(false);
	}

	public void ShowMsgText(string Msg)
	{
		if(MsgText!=null)
		{
			MsgText.text = Msg;
			// HideMsg clears the text one second later.
			Invoke("HideMsg",1f);
		}
	}

	void HideMsg()
	{
		MsgText.text = string.Empty;
	}
	// Update is called once per frame
	void Update () {	
	}
}
