/*
 * Handles taps on button objects. On mouse down it plays a shrink-back scale and a sound, then
 * after 0.2 s runs an action chosen by the object's name. Buy buttons, and taps while time is
 * stopped, run at once. Page buttons also set the static OnmouseDown flag and
 * Menupage.onButtonClick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class onMousePress : MonoBehaviour
{
	/// <summary>
	/// Static, so it is shared across all buttons; each instance's Start resets it to false.
	/// </summary>
	public static bool OnmouseDown = false;

	private GameObject GameObj;

	private static Dictionary<string, int> da;

	private void Start()
	{
		onMousePress.OnmouseDown = false;
	}

	private void OnMouseDown()
	{
		this.GameObj = base.gameObject;
		// Invoke uses scaled time and would never fire at timeScale 0, so paused taps and Buy
		// buttons call OnMousePress directly without the animation.
		if (Time.timeScale != 0f && !this.GameObj.name.StartsWith("Buy"))
		{
			iTween.ScaleFrom(base.gameObject, iTween.Hash(new object[]
			{
				"x",
				0.85,
				"y",
				0.85,
				"z",
				0.85,
				"time",
				0.4
			}));
			// Only the sign-in button passes true to the sound call.
			if (ButtonSounds.obj && base.gameObject.name == "g_signin")
			{
				ButtonSounds.obj.PlayGplusSound(true);
			}
			else if (ButtonSounds.obj)
			{
				ButtonSounds.obj.PlayGplusSound(false);
			}
			base.Invoke("OnMousePress", 0.2f);
		}
		else
		{
			this.OnMousePress();
			if (ButtonSounds.obj)
			{
				ButtonSounds.obj.PlayGplusSound(false);
			}
		}
	}

	private void OnMousePress()
	{
		if (this.GameObj.name.StartsWith("Buy"))
		{
			// The last character of the name must be a digit, or int.Parse throws. For example,
			// "Buy3" gives index 2 into allSkus.
			int index = int.Parse(this.GameObj.name.ToCharArray()[this.GameObj.name.Length - 1].ToString()) - 1;
			GoogleIAB.purchaseProduct(InAppPurchaseManager.allSkus[index]);
		}
		string name = this.GameObj.name;
		// Buy names match no case below, so after a purchase nothing more runs; unknown names do
		// nothing either.
		switch (name)
		{
		case "Home":
			// Time scale is restored before loading, so the next scene does not start frozen;
			// Loading.Levelname tells the loading scene where to go.
			Time.timeScale = 1f;
			Loading.Levelname = "Upgradecar";
			Application.LoadLevel("Loading");
			return;
		case "Exit_Yes":
			Debug.Log("Exit_Yes...");
			QuitPage.obj.QuitGame();
			return;
		case "Exit_No":
			Debug.Log("Exit_No...");
			QuitPage.obj.HideQuitPage();
			return;
		case "SettingsBtn":
			Premenu.obj.ShowSettingPage();
			return;
		case "HomeBtn_setting":
			Premenu.obj.HideSettingPage();
			return;
		case "UpgradeBtn":
			// Upgrade-page buttons set both flags before acting; the close buttons clear
			// OnmouseDown.
			Menupage.onButtonClick = true;
			onMousePress.OnmouseDown = true;
			UpgradePage.obj.ShowUpgradepage();
			return;
		case "Close_Upgrade":
			Menupage.onButtonClick = true;
			onMousePress.OnmouseDown = false;
			UpgradePage.obj.CloseUpgrade();
			return;
		case "Booster_Plus":
			Menupage.onButtonClick = true;
			onMousePress.OnmouseDown = true;
			UpgradeBooster.obj.AddBooster();
			return;
		case "Shield_Plus":
			Menupage.onButtonClick = true;
			onMousePress.OnmouseDown = true;
			UpgradeShield.obj.AddShield();
			return;
		case "Invisible_Plus":
			Menupage.onButtonClick = true;
			onMousePress.OnmouseDown = true;
			UpgradeInvisible.obj.AddSInvisible();
			return;
		case "Magnet_Plus":
			Menupage.onButtonClick = true;
			onMousePress.OnmouseDown = true;
			UpgradeMagnet.obj.AddSMagnet();
			return;
		case "2X_Plus":
			Menupage.onButtonClick = true;
			onMousePress.OnmouseDown = true;
			Upgrade2X.obj.AddSTwoX();
			return;
		case "AddCoins":
			Menupage.onButtonClick = true;
			onMousePress.OnmouseDown = true;
			StorePage.obj.ShowStorepage();
			return;
		case "Close_Store":
			Menupage.onButtonClick = false;
			onMousePress.OnmouseDown = false;
			StorePage.obj.CloseStorepage();
			return;
		case "HomeBtn":
			Menupage.onButtonClick = true;
			onMousePress.OnmouseDown = true;
			Loading.Levelname = "menu";
			Application.LoadLevel("Loading");
			return;
		case "MenuPlay":
			Premenu.obj.GotoLevel();
			return;
		case "LB":
			GSConfig.ShowLeaderBoard();
			return;
		case "Ach":
			GSConfig.ShowAchievements();
			return;
		case "Drift":
			UIcontrol.Mee.ShowDrift();
			return;
		case "Restart":
			UIcontrol.Mee.Restart();
			return;
		case "Repair":
			UIcontrol.Mee.Repaircar();
			return;
		case "NextBtn":
			UIcontrol.Mee.NextStep();
			return;
		case "Close_Repair":
			UIcontrol.Mee.CloseRepair();
			return;
		case "Pause":
			UIcontrol.Mee.ShowPausePage();
			return;
		case "Pauseclose":
			UIcontrol.Mee.HidePausePage();
			return;
		case "Resume":
			UIcontrol.Mee.HidePausePage();
			return;
		case "g_signin":
			// Toggles sign-in: it authenticates when signed out, and otherwise signs out and
			// updates the menu.
			if (!Prime31.PlayGameServices.isSignedIn())
			{
				Prime31.PlayGameServices.authenticate();
				return;
			}
			Prime31.PlayGameServices.signOut();
			Premenu.obj.CheckGoogleSignOut();
			return;
		case "FShare":
			AdsManager.mee.ShareFBMatch3(1);
			return;
		}
	}

	private void Update()
	{
	}
}
