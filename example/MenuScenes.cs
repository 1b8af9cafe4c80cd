// Builders of the menu, garage and loading scenes: each makes only the objects, components and
// inspector values that the scene's scripts use, named and tagged as the code looks them up.
using UnityEngine;
using static Build;

public static partial class Scenes
{
	/// <summary>Registers every scene the code loads by name, and the race with the tutorial.</summary>
	public static void Register()
	{
		// Each name is the key that Engine.LoadScene takes, and Program checks it with
		// Engine.HasScene first. Both race entries build the same scene through Race, with false
		// for Loopscene1 and true for the tutorial, which adds its own parts as the last step.
		Engine.RegisterScene("menu", Menu);
		Engine.RegisterScene("Upgradecar", Garage);
		Engine.RegisterScene("Loading", LoadingScene);
		Engine.RegisterScene("Loopscene1", () => Race(false));
		Engine.RegisterScene(Tutorial, () => Race(true));
	}

	/// <summary>
	/// Program prints this same constant in its list of scene names, so the list and the
	/// registration use one spelling.
	/// </summary>
	public const string Tutorial = "Tutorial";

	/// <summary>
	/// The menu, garage and race builders call this early, so each of those scenes gets its own
	/// gameConfigs and AdsManager objects; the loading scene gets none.
	/// </summary>
	static void Ads()
	{
		Obj("Ads").AddComponent<gameConfigs>();
		Obj("AdsManager").AddComponent<AdsManager>();
	}

	static void Menu()
	{
		// The camera sits at z = -10 and looks along +z, so anything at a smaller z is nearer to
		// it and is met first by a ray cast from it.
		Camera("Menucam", new Vector3(0, 0, -10));
		Ads();
		var ui = Obj("MenuUI").transform;
		var menu = Obj("Menu").AddComponent<Premenu>();
		menu.Settingpage = Obj("Settingpage", ui, new Vector3(0, 0, -1));
		Text("Settingstitle", menu.Settingpage.transform, 0, 2, "Settings");
		// This button has the same x and y as SettingsBtn but sits at z = -1, one unit nearer the
		// camera. While the page is active, a ray at (6, 3) meets this box first.
		Button("HomeBtn_setting", menu.Settingpage.transform, 6, 3);
		var quit = Obj("Quit").AddComponent<QuitPage>();
		quit.Page = Obj("Quitpage", ui, new Vector3(0, 0, -1));
		Text("Quittext", quit.Page.transform, 0, 2, "Do you want to quit?");
		Button("Exit_Yes", quit.Page.transform, -2, -2);
		Button("Exit_No", quit.Page.transform, 2, -2);
		var sounds = Obj("ButtonSounds").AddComponent<ButtonSounds>();
		// The AudioSource gets no clip of its own; the two clips reach ButtonSounds through its
		// fields instead.
		Sound(sounds.gameObject);
		sounds.Clicksound = Clip("Click");
		sounds.Gplussound = Clip("Gplus");
		Button("MenuPlay", ui, 0, 0);
		Button("SettingsBtn", ui, 6, 3);
		Button("FShare", ui, -6, 3);
		var plus = Obj("Gplusbuttons").AddComponent<PlusButtonsAPIExample>();
		// The sign-in button signs out when pressed again, and stays to sign in again.
		Button("g_signin", ui, -6, -3);
		// Only LB and Ach go into the array; the sign-in button is built beside them but is kept
		// out of it.
		plus.Buttons = new[] { Button("LB", ui, -3, -3), Button("Ach", ui, 3, -3) };
	}

	static void Garage()
	{
		Camera("UIcam", new Vector3(0, 0, -10));
		Ads();
		Obj("Store").AddComponent<StoreManager>();
		Obj("Purchases").AddComponent<InAppPurchaseManager>();
		var ui = Obj("GarageUI").transform;

		var garage = Obj("Garage");
		Sound(garage, "Garagemusic", 30);
		var page = garage.AddComponent<Menupage>();
		// This is found by name, so it depends on the UIcam camera that is built at the top of
		// this method.
		page.Cam = GameObject.Find("UIcam");
		page.CamPoint = Obj("CamPoint", null, new Vector3(-2.28f, 1, -1.14f));
		// Its local z of 10 under CamPoint puts it at world (-2.28, 1, 8.86).
		page.Maincam = Obj("Maincam", page.CamPoint.transform, new Vector3(0, 0, 10));
		page.Totalcarset = Obj("Totalcarset", null, new Vector3(0, 0, 20));
		// Left empty as in the scene: Start fills it from the cars that carry Playerinstantiatin.
		page.Totalcars = new GameObject[0];
		// The twenty blanks, Car1 to Car20, all sit at the Totalcarset point (0, 0, 20).
		for (int i = 1; i <= 20; i++)
		{
			var car = Blank("Car" + i, page.Totalcarset.transform);
			car.AddComponent<SetpowerupsCost>();
			car.AddComponent<Playerinstantiatin>();
		}
		// Built with pressable false, these get no onMousePress. They still go into Build.Buttons,
		// so the host lists them when they are on screen.
		page.Leftbutton = Button("Leftbutton", ui, -6, 0, false);
		page.Rightbutton = Button("Rightbutton", ui, 6, 0, false);
		page.PlayBtn = Obj("PlayBtn", ui, new Vector3(0, -3.47f, 0));
		page.SelectBtn = Button("SelectCar", ui, 0, -3.31f, false);
		page.BuyBtn = Button("BuyCar", ui, 2, -3.31f, false);
		page.SelectedBtn = Blank("SelectedBtn", ui);
		page.HomeBtn = Button("HomeBtn", ui, -5, 3.47f);
		page.UpgradeBtn = Button("UpgradeBtn", ui, 5.4f, -2);
		page.CoinsBtn = Obj("CoinsBtn", ui, new Vector3(5, 3.47f, 0));
		// As a child of CoinsBtn it lands at world (6.5, 3.47).
		Button("AddCoins", page.CoinsBtn.transform, 1.5f, 0);
		page.HeaderBar = Blank("HeaderBar", ui, new Vector3(0, 3.47f, 1));
		page.Spotlight = Blank("Spotlight", null);
		page.Base2 = Blank("Base2", null);
		page.CarChangeEffect = Blank("CarChangeEffect", null);
		page.CarDetails = Obj("CarDetails", ui, new Vector3(-1.9f, 1.5f, 0));
		page.CarNameTxt = Text("CarName", page.CarDetails.transform, 0, 0.6f);
		page.CarPowerTxt = Text("CarPower", page.CarDetails.transform, 0, 0.2f);
		page.CarSpeedTxt = Text("CarSpeed", page.CarDetails.transform, 0, -0.2f);
		page.CarCostTxt = Text("CarCost", page.CarDetails.transform, 0, -0.6f);
		page.MsgPatch = Blank("MsgPatch", ui, new Vector3(0, 2, -0.5f));
		page.MsgText = Text("MsgText", page.MsgPatch.transform);

		var upgrade = Obj("UpgradePage", ui, new Vector3(0, 0, -1)).AddComponent<UpgradePage>();
		upgrade.UpgradeBtn = page.UpgradeBtn;
		// The coin count is parented to CoinsBtn, not to the upgrade page, so it sits in the
		// header at (5, 3.47).
		upgrade.coinsText = Text("Cointext", page.CoinsBtn.transform);
		upgrade.Tint = Blank("UpgradeTint", upgrade.transform);
		upgrade.MsgText = Text("UpgradeMsg", upgrade.transform, 0, 3);
		upgrade.AllBtns = new GameObject[0];
		Button("Close_Upgrade", upgrade.transform, 6, 3);
		var booster = Obj("Booster", upgrade.transform, new Vector3(-4, 2, 0)).AddComponent<UpgradeBooster>();
		// Booster has ten bars and the other upgrades have nine. The bars are spaced 0.3 apart, so
		// ten of them run from local x 0 to 2.7, which is world -4 to -1.3. The cost text at 3.5
		// lands at world -0.5.
		booster.Boosterbar = Bars("Boosterbar", booster.transform, 10);
		booster.BoosterAmountText = Text("BoosterCost", booster.transform, 3.5f);
		// Each Plus button shares the y of its upgrade row (2, 1, 0, -1, -2) at world x 4.
		Button("Booster_Plus", upgrade.transform, 4, 2);
		var shield = Obj("Shield", upgrade.transform, new Vector3(-4, 1, 0)).AddComponent<UpgradeShield>();
		shield.ShieldBar = Bars("Shieldbar", shield.transform, 9);
		shield.ShieldCostText = Text("ShieldCost", shield.transform, 3.5f);
		Button("Shield_Plus", upgrade.transform, 4, 1);
		var invisible = Obj("Invisible", upgrade.transform, new Vector3(-4, 0, 0)).AddComponent<UpgradeInvisible>();
		invisible.InvisibleBar = Bars("Invisiblebar", invisible.transform, 9);
		invisible.InvisibleCostText = Text("InvisibleCost", invisible.transform, 3.5f);
		Button("Invisible_Plus", upgrade.transform, 4, 0);
		var magnet = Obj("Magnet", upgrade.transform, new Vector3(-4, -1, 0)).AddComponent<UpgradeMagnet>();
		magnet.MagnetBar = Bars("Magnetbar", magnet.transform, 9);
		magnet.MagnetCostText = Text("MagnetCost", magnet.transform, 3.5f);
		Button("Magnet_Plus", upgrade.transform, 4, -1);
		var doubler = Obj("Doubler", upgrade.transform, new Vector3(-4, -2, 0)).AddComponent<Upgrade2X>();
		doubler.TwoxBar = Bars("Twoxbar", doubler.transform, 9);
		doubler.TwoxCostText = Text("TwoxCost", doubler.transform, 3.5f);
		Button("2X_Plus", upgrade.transform, 4, -2);

		StoreScreen(ui);
	}

	/// <summary>The coin store: seven packs and a close button, parked off screen until shown.</summary>
	static void StoreScreen(Transform ui)
	{
		var store = Obj("StorePage", ui, new Vector3(0, 0, -2)).AddComponent<StorePage>();
		store.Tint = Blank("StoreTint", store.transform);
		// The packs run along x = -6 + 2(i - 1): Buy1 is at -6 and Buy7 is at 6.
		for (int i = 1; i <= 7; i++) Button("Buy" + i, store.transform, -6 + 2 * (i - 1), 1);
		// This sits at the same x and y as Close_Upgrade, but at z = -2 instead of -1, so a ray
		// from the camera meets it first.
		Button("Close_Store", store.transform, 6, 3);
	}

	static void LoadingScene()
	{
		Camera("Loadingcam", new Vector3(0, 0, -10));
		var loading = Obj("Loading").AddComponent<Loading>();
		// Both backgrounds sit at the world origin with no parent.
		loading.LoadingBg = new[] { Blank("LoadingBg1", null), Blank("LoadingBg2", null) };
		loading.Textobj = Text("Loadingtext", null);
	}
}
