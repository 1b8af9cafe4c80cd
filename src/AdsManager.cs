/*
 * Connects the game to Facebook, Google Play Games and the ad system, and other scripts reach the
 * one instance through the static mee. Ad requests run only on Android and go to
 * gameConfigs.mee.runActions with a page constant. Level-complete and level-fail ads are delayed
 * with Invoke, so the level is parked in LevelCount for the argument-less delayed methods.
 * Leaderboard and achievement requests made while signed out start sign-in and set flags on
 * GameConfigs2015. A Facebook share made while logged out logs in first and resumes through
 * LoginCallback, with isFromShare carrying the request across.
 */
using UnityEngine;
using Prime31;

public class AdsManager : MonoBehaviour {
	int LevelCount;

	/// <summary>
	/// Assigned in Awake, so it holds the most recently awakened instance.
	/// </summary>
	public static AdsManager mee;
	/// <summary>
	/// True while a share waits for login; LoginCallback resumes the share only when it is set.
	/// </summary>
	public bool isFromShare=false;
	// Use this for initialization
	void Awake () {
		mee=this;
		// SetInit runs when the SDK is ready; OnHideUnity runs when Facebook UI covers or uncovers
		// the game.
		FB.Init(SetInit, OnHideUnity);
	}
	void Start()
	{
		
	}
	private void SetInit()
	{
		
		if (FB.IsLoggedIn)
		{
			Debug.Log("Is LoggedIn...");
		}
		else
		{
			Debug.Log("Not Logged In..");
		}
		
	}
	private void OnHideUnity(bool isGameShown)
	{
		// A timeScale of 0 freezes scaled time and physics while the game is hidden, and 1
		// restores normal speed.
		if (!isGameShown)
		{
			Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
			
		}
	}
	// Update is called once per frame
	void Update () {
	
	
	}




	public void MenuAd(int CurrentLevel)
		{
		if(Application.platform == RuntimePlatform.Android)
		{
			LevelCount=CurrentLevel;
			if(gameConfigs.mee)
				gameConfigs.mee.runActions (gameConfigs.MENU_page, CurrentLevel, 1);// this is the ad you want to run
		}
	}
	public void IngameAd(int CurrentLevel)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			LevelCount=CurrentLevel;
			if(gameConfigs.mee)
				gameConfigs.mee.runActions (gameConfigs.INGAME_page, CurrentLevel, 1);// this is the ad you want to run
		}
	}
	public void LevelCompAd(int CurrentLevel)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			// Invoke cannot pass arguments, so the level is stored for LC_WITH_DELAY; a second
			// call before the delay ends overwrites it, and both delayed calls then use the newer
			// level.
			LevelCount=CurrentLevel;
			// The wait is the configured delay plus 0.3 s (LcAdDelay 2 gives 2.3 s). Invoke finds
			// the method by its string name, so renaming it breaks the call without a compile
			// error.
			Invoke("LC_WITH_DELAY", gameConfigs.LcAdDelay+0.3f); //interstitial ads follow the standard delay
		}
	}
	
	public void LevelFailAd(int CurrentLevel)
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			LevelCount=CurrentLevel;
			Invoke("LF_WITH_DELAY", gameConfigs.LfAdDelay+0.3f); //interstitial ads follow the standard delay
		}
	}

	public void LC_WITH_DELAY()
	{
		// The ad is skipped if no gameConfigs instance exists when the delay ends.
		if(gameConfigs.mee)
			gameConfigs.mee.runActions (gameConfigs.LEVELCOMPLETE_page, LevelCount, 1);// this is the ad you want to run
	}

	public void LF_WITH_DELAY()
	{
		if(gameConfigs.mee)
			gameConfigs.mee.runActions (gameConfigs.LEVELFAIL_page, LevelCount, 1);// this is the ad you want to run
	}
	public void PushLeaderBoardScore(long score) {
		
		PlayGameServices.submitScore(GSConfig.LeaderBoardID, score,string.Empty);
		
	}
	public void Authenticate() {
		// Acts as a toggle: signed in means sign out, otherwise sign in. Both branches clear the
		// achievements flag, so this button never opens achievements after sign-in.
		if(PlayGameServices.isSignedIn()){
			GameConfigs2015.ShowAchievementsOnSignIn=false;
			PlayGameServices.signOut();
		}
		else{
			GameConfigs2015.ShowAchievementsOnSignIn=false;
			PlayGameServices.authenticate();
		}
	}
	public void ShowAchievements() {
		if(PlayGameServices.isSignedIn()){
			GameConfigs2015.ShowAchievementsOnSignIn=false;
			PlayGameServices.showAchievements();
		}
		else{
			// When signed out, authentication starts instead and the flag records the pending
			// request; the signed-in branch clears it.
			GameConfigs2015.ShowAchievementsOnSignIn=true;
			PlayGameServices.authenticate();
		}
		
		
	}
	public void ShowLeaderBoard() {
		if(PlayGameServices.isSignedIn()){
			GameConfigs2015.ShowLeaderBoardsOnSignIn=false;
			PlayGameServices.showLeaderboard (GSConfig.LeaderBoardID);
		}
		else{
			GameConfigs2015.ShowLeaderBoardsOnSignIn=true;
			PlayGameServices.authenticate();
		}
		
		
	}
	public void  loadAdmobNow()
	{
		// Requires gameConfigs.mee to exist, because there is no null check here.
		gameConfigs.mee.loadAdmobForMenu();
	}
	public void UnlockAchivement(string accNumber) {
		PlayGameServices.unlockAchievement(accNumber, true);
	}
	public void rateMeURL()
	{
		Application.OpenURL("market://details?id=com.calvivia.speedxunstoppable");
	}
	public void HideGplus()
	{
		PlusButtonsAPIExample.mee.HideButtons();
	}
	void LoginCallback(FBResult result)
	{
		// A login that did not come from ShareFBMatch3 leaves isFromShare false and posts nothing.
		if(FB.IsLoggedIn && isFromShare)
		{   
			isFromShare=false;
			
			ShareFBMatch3(1);
			
		}
	}
	public void ShareFBMatch3(int type=1)
	{
		
		Debug.Log("FB SHARE ....IsLoggedIn"+FB.IsLoggedIn);
		// Set before the login check so that LoginCallback can restart the share once login
		// completes.
		isFromShare=true;
		if(!FB.IsLoggedIn)
		{   
			
			// Returns right away; the share continues in LoginCallback after the login result
			// arrives.
			FB.Login("public_profile,email",LoginCallback);
			Debug.Log("FB SHARE ....notloged");
			return;
		}
		Debug.Log("FB SHARE ....isloggedin");
		string sharetext=string.Empty;
		if(type==1)
		{
			sharetext="Yay! Just scored 3 Stars in Level "+(gameConfigs.currentLevelNumberU5-1000)+" of  SpeedX Unstoppable. Try and beat me in this yummy adventure!";
		}
		
		// The posted description is taken from gameConfigs.mee.shareText.
		sharetext=gameConfigs.mee.shareText;
		// Posts to the user's own feed with the shared link; the result goes to ShareCallBack.
		FB.Feed(
			toId:FB.UserId,
			link:gameConfigs.shareDynamicLink,
			linkName:"SpeedX Unstoppable",
			linkCaption:"SpeedX Unstoppable",
			linkDescription:sharetext,
			picture:string.Empty,
			mediaSource:string.Empty,
			actionName:string.Empty,
			actionLink:string.Empty,
			reference:string.Empty,
			callback:ShareCallBack
			
			);
		isFromShare=false;
		
		Debug.Log("FB SHARE ....Feed");
		
	}
	
	void ShareCallBack(FBResult response)
	{
		// A null Error counts as success and is reported to GameConfigs2015.myClicksfun.
		if(response.Error==null)
		{
			GameConfigs2015.myClicksfun("FBSHAREDone");
			Debug.Log("FB SHARE ....Done");
			
			
		}
		else{
			Debug.Log("FB SHARE ....error");
		}
		
	}
	
}
