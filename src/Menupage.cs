/*
 * Runs the car selection screen. Start builds the list of car models under Totalcarset, and the
 * screen then shows one car at a time by a 1-based Count, filling the name, power, speed and cost
 * labels from four parallel arrays. Each frame Update reads the mouse and raycasts presses into
 * Clickcontrols, which dispatches on the name of the hit object to browse, buy or select a car.
 * Update also turns drags into an orbiting camera with inertia, and a double tap toggles a view
 * that slides the interface off screen. Ownership lives in a saved string array where "Unlock"
 * marks an owned car, and selecting a car writes static values on Playercontrols before the
 * loading scene opens.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class Menupage : MonoBehaviour {
    public GameObject Cam, Leftbutton, Rightbutton, Totalcarset, HomeBtn, CoinsBtn, HeaderBar, PlayBtn, UpgradeBtn, Spotlight, Base2;
    public GameObject[] Totalcars;
    public GameObject Maincam, CamPoint, BuyBtn, SelectBtn, SelectedBtn, MsgPatch, CarDetails;
    public TextMesh CarNameTxt, CarPowerTxt, CarSpeedTxt, CarCostTxt, MsgText;
    /// <summary>
    /// Display data for each car, indexed by Count - 1. The four arrays run in parallel and hold 20
    /// entries each, so the car list built in Start must not exceed 20.
    /// </summary>
    string[] CarName = new string[] {   "Dodger",
                                                "Mulner",
                                                "Speedracer",
                                                "Trailblazer",
                                                "Cammier ZT",
                                                "Zoomer 600",
                                                "Flame",       
                                                "Amazonian",  
                                                "Stingrush",   
                                                "Dragonfly",   
                                                "Zeusstar",    
                                                "Mountaineer", 
                                                "Luxuria",     
                                                "Safariqueen", 
                                                "Darkhorse",   
                                                "Stardust",    
                                                "Mintrush",    
                                                "Slingshot",   
                                                "VMW Razor",
                                                "Motor Blade"
                                            };
    string[] CarPower = new string[] {   "809kW",
                                                "813kW",
                                                "815kW",
                                                "820kW",
                                                "824kW",
                                                "838kW",
                                                "865kW",
                                                "870kW",
                                                "882kW",
                                                "897kW",
                                                "914kW",
                                                "915kW",
                                                "919kW",
                                                "946kW",
                                                "956kW",
                                                "993kW",
                                                "1000kW",
                                                "1029kW",
                                                "1176kW",
                                                "1316kW"
                                            };
    string[] CarSpeed = new string[] {   "186mph",
                                                "233mph",
                                                "253mph",
                                                "261mph",
                                                "257mph",
                                                "261mph",
                                                "250mph",
                                                "256mph",
                                                "248mph",
                                                "233mph",
                                                "242mph",
                                                "270mph",
                                                "236mph",
                                                "256mph",
                                                "239mph",
                                                "248mph",
                                                "267mph",
                                                "248mph",
                                                "230mph",
                                                "255mph"
                                            };
    /// <summary>
    /// Entry 0 is shown as the cost label for any owned car; the other entries are parsed as
    /// integer prices in BuyCar.
    /// </summary>
    string[] CarCost = new string[] {    "Available",
                                                "5000",
                                                "10000",
                                                "25000",
                                                "40000",
                                                "50000",
                                                "75000",
                                                "100000",
                                                "110000",
                                                "125000",
                                                "140000",
                                                "150000",
                                                "155000",
                                                "170000",
                                                "175000",
                                                "180000",
                                                "180000",
                                                "190000",
                                                "200000",
                                                "200000"
                                            };
    public GameObject CarChangeEffect;
    /// <summary>
    /// 1-based index of the shown car; Totalcars[Count - 1] is the visible model and the camera's
    /// look target.
    /// </summary>
    int Count = 1;
    bool Isclicked;
    /// <summary>
    /// One entry per car, where "Unlock" marks a car as owned; the list is saved back under
    /// StoreManager.UnlockCars after each change.
    /// </summary>
    string[] UnlockCarsList;
    /// <summary>
    /// Whichever of the Select or Buy button is showing, so the double-tap animation slides the
    /// visible one.
    /// </summary>
    GameObject newbtn;
    /// <summary>
    /// Static, so it keeps counting across reloads of this scene; Start uses it for the popup
    /// cycle.
    /// </summary>
    static int CountForRatepopup = 0;
    int sensitivity = 300;

    RaycastHit hit;
    Ray Newray;
    bool isDown;
    /// <summary>
    /// Drag state: initx and inity hold the pointer position from the previous frame, and offsetx
    /// and offsety hold the per-frame turn and lift applied to the camera pivot.
    /// </summary>
    float offsetx, offsety, xdiff, ydiff, initx, inity;

    float Posx1, Posx2, Posy1, Posy2, Xdiff, Ydiff;

    Vector2 initMouse;
    float releaseDiff;
    /// <summary>
    /// True while a double tap has slid the interface off screen.
    /// </summary>
    bool DoubbleTap;
    /// <summary>
    /// Set when a press hits a menu button, so a quick tap on a button cannot start the hidden
    /// view. Any release that is not a double tap clears it.
    /// </summary>
    public static bool onButtonClick;
    float Doubletaptimer;
    Vector2 initialTouch_position;

    /// <summary>
    /// Last instance to wake, reachable from other scripts.
    /// </summary>
    public static Menupage obj= null;

    void Awake(){
        obj = this;
        CarChangeEffect.SetActive(false);
    }

    void Start () {
        Time.timeScale = 1;
        Count = 1;
        Checkcars(1);
        MsgText.text = string.Empty;
        MsgPatch.SetActive(false);
        int i = 0;        
        // Sized by every Playerinstantiatin component under Totalcarset, including nested ones,
        // but filled only with direct children that carry SetpowerupsCost. The two counts need to
        // match for every slot to be filled.
        Totalcars = new GameObject[Totalcarset.GetComponentsInChildren<Playerinstantiatin>().Length];
        foreach (Transform car in Totalcarset.transform){
            if(car.GetComponent<SetpowerupsCost>()){
                Totalcars[i] = car.gameObject;
                // Activating each car once before hiding it lets Unity run its first-activation
                // callbacks. Only the first car stays visible.
                car.gameObject.SetActive(true);
                car.gameObject.SetActive(false);

                if (i == 0){
                    car.gameObject.SetActive(true);
                }

                i++;
            }
        }

        if (GetComponent<AudioSource>()){
            GetComponent<AudioSource>().Play();
        }

        onButtonClick = false;

        // On first run no list is saved, so the call yields 20 entries defaulting to "0". The
        // first car is then marked owned and the list is saved at once, so car 1 starts
        // selectable.
        if (!PlayerPrefs.HasKey(StoreManager.UnlockCars)){
            UnlockCarsList = PlayerPrefsX.GetStringArray(StoreManager.UnlockCars, "0", 20);
            UnlockCarsList[0] = "Unlock";
            PlayerPrefsX.SetStringArray(StoreManager.UnlockCars, UnlockCarsList);
        }
        else{
            UnlockCarsList = PlayerPrefsX.GetStringArray(StoreManager.UnlockCars, "0", 20);
        }

        // The screen opens on car 1, which is owned, so Select shows and Buy stays hidden.
        CarNameTxt.text = CarName[0];
        CarPowerTxt.text = CarPower[0];
        CarSpeedTxt.text = CarSpeed[0];
        CarCostTxt.text = CarCost[0];
        SelectBtn.SetActive(true);
        if (SelectBtn.GetComponent<BoxCollider>()){
            SelectBtn.GetComponent<BoxCollider>().enabled = true;
        }

        SelectedBtn.SetActive(false);
        BuyBtn.SetActive(false);
        newbtn = SelectBtn;
        
        if (GetComponent<AudioSource>()){
            GetComponent<AudioSource>().Play();
        }

        // The static counter starts at 0 and is checked before it is incremented. The popup
        // therefore first appears on the fifth start of this screen and then on every fourth: the
        // values seen go 0, 1, 2, 3, 4 (shown, reset), then 1, 2, 3, 4 (shown) again.
        if (CountForRatepopup >= 4){
            CountForRatepopup = 0;
            if (gameConfigs.mee)
                gameConfigs.mee.showCustomPopup(gameConfigs.mee.unlockAllBikeText, "Yes", "Not Now");
        }
        CountForRatepopup++;
        // Clears the repair counter on RepairCar each time the menu opens.
        RepairCar.RepairCount = 0;
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetMouseButton(0)){
            Posx2 = Input.mousePosition.x;
            Posy2 = Input.mousePosition.y;
            Xdiff = (Posx2 - Posx1);
            Ydiff = (Posy2 - Posy1);
        }

        // A release counts as a double tap when it comes within 0.75 s of the previous release and
        // the pointer moved less than one pixel since the press. Entering the hidden view also
        // requires that the tap hit no button here and no held onMousePress object; leaving the
        // view needs only the double tap.
        if (Input.GetMouseButtonUp(0)){
            isDown = false;
            releaseDiff = Vector2.Distance(initMouse, Input.mousePosition);
            if ((Time.time < (Doubletaptimer + 0.75f)) && (releaseDiff < 1f)){
                if (!DoubbleTap && !onButtonClick && !onMousePress.OnmouseDown){
                    DoubbleTap = true;
                    OnDoubleTap();
                }
                else if (DoubbleTap){
                    DoubbleTap = false;
                    OnDoubleTap();
                }
            }
            else
            {
                // A slow or moved release clears the button flag, so the next double tap can hide
                // the interface again.
                onButtonClick = false;
            }
            // Every release restarts the window, so a third quick tap counts as another double tap
            // and toggles the view back.
            Doubletaptimer = Time.time;
        }

        // Buttons are hit-tested only while the interface is visible. The ray reaches 100 units,
        // and its result is kept in hit for Clickcontrols.
        if (Input.GetMouseButtonDown(0) && !DoubbleTap){
            Newray = Cam.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(Newray, out hit, 100)){
            Clickcontrols();
            }

        }

        // Recording the press position here lets the release test above measure how far the
        // pointer travelled.
        if (Input.GetMouseButtonDown(0)){
            isDown = true;
            initx = Input.mousePosition.x;
            inity = Input.mousePosition.y;
            initMouse = Input.mousePosition;

        }


        // Offsets come from the movement since the previous frame. A 10-pixel horizontal move
        // gives offsetx 0.3 degrees of turn, and a 10-pixel vertical move gives offsety 0.13 units
        // of lift.
        if (isDown){
            xdiff = Input.mousePosition.x - initx;
            initx = Input.mousePosition.x;
            offsetx = xdiff * 0.03f;

            ydiff = Input.mousePosition.y - inity;
            inity = Input.mousePosition.y;
            offsety = ydiff * 0.013f;
        }
        else{
            offsetx = offsetx * 0.95f;
            offsety = offsety * 0.95f;
        }

        // The camera is left alone while an onMousePress object is held. Otherwise the pivot moves
        // vertically against the drag, stays pinned to a fixed x and z with its height clamped
        // between -0.23 and 2.5, and turns about its vertical axis, while the main camera keeps
        // facing the shown car.
        if (!onMousePress.OnmouseDown){
            CamPoint.transform.Translate(0, -offsety, 0);
            CamPoint.transform.position = new Vector3(-2.28f, Mathf.Clamp(CamPoint.transform.position.y, -0.23f, 2.5f), -1.14f);
            Maincam.transform.LookAt(Totalcars[Count-1].transform);
            CamPoint.transform.Rotate(0, offsetx, 0);
        }
    }

    /// <summary>
    /// With DoubbleTap set, slides the buttons, header and car details out to off-screen local
    /// positions and pulls the camera to z 6. Otherwise it returns every element to its resting
    /// layout with the camera at z 10. The resting coordinates here have to match the scene layout,
    /// or restoring the view would shift the interface.
    /// </summary>
    void OnDoubleTap(){
        if (DoubbleTap)
        {
            iTween.MoveTo(HomeBtn, iTween.Hash("x", -15, "time", 1, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeInSine));
            iTween.MoveTo(CarDetails, iTween.Hash("x", -15, "time", 1, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeInSine));
            iTween.MoveTo(newbtn, iTween.Hash("y", -9, "time", 1, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeInSine));
            iTween.MoveTo(CoinsBtn, iTween.Hash("x", 15, "time", 1, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeInSine));
            iTween.MoveTo(HeaderBar, iTween.Hash("y", 8, "time", 1, "delay", 0.2, "islocal", true, "easetype", iTween.EaseType.easeInSine));
            iTween.MoveTo(Leftbutton, iTween.Hash("x", -15, "time", 1, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeInSine));
            iTween.MoveTo(Rightbutton, iTween.Hash("x", 15, "time", 1, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeInSine));
            iTween.MoveTo(PlayBtn, iTween.Hash("y", -8, "time", 1, "delay", 0.2, "islocal", true, "easetype", iTween.EaseType.easeInSine));
            iTween.MoveTo(UpgradeBtn, iTween.Hash("x", 15, "time", 1, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeInSine));
            iTween.MoveTo(Maincam, iTween.Hash("z", 6, "time", 1, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeInSine));
        }

        else{
            
            iTween.MoveTo(HomeBtn, iTween.Hash("x", -5, "time", 0.5f, "delay", 0.2, "islocal", true, "easetype", iTween.EaseType.easeOutSine));
            iTween.MoveTo(CarDetails, iTween.Hash("x", -1.9f, "time", 1, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeInSine));
            iTween.MoveTo(newbtn, iTween.Hash("y",-3.31f, "time", 1, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeInSine));
            iTween.MoveTo(CoinsBtn, iTween.Hash("x", 5, "time", 0.5f, "delay", 0.2, "islocal", true, "easetype", iTween.EaseType.easeOutSine));
            iTween.MoveTo(HeaderBar, iTween.Hash("y", 3.47f, "time", 0.5f, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeOutSine));
            iTween.MoveTo(Leftbutton, iTween.Hash("x",-2.94f, "time", 0.5f, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeOutSine));
            iTween.MoveTo(Rightbutton, iTween.Hash("x", 2.81f, "time", 0.5f, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeOutSine));
            iTween.MoveTo(PlayBtn, iTween.Hash("y", -3.47f, "time", 0.5f, "delay", 0.2, "islocal", true, "easetype", iTween.EaseType.easeOutSine));
            iTween.MoveTo(UpgradeBtn, iTween.Hash("x", 5.4f, "time", 0.5f, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeOutSine));
            iTween.MoveTo(Maincam, iTween.Hash("z", 10, "time", 1, "delay", 0, "islocal", true, "easetype", iTween.EaseType.easeOutSine));
        }
    }

    /// <summary>
    /// Shows the car change effect for 0.35 s.
    /// </summary>
    void ActiveEffect(){
        CarChangeEffect.SetActive(true);
        Invoke("DeactivateEffect",0.35f);
    }

    void DeactivateEffect(){
        CarChangeEffect.SetActive(false);
    }

    /// <summary>
    /// Dispatches on the name of the object stored in hit by the raycast in Update. Nothing happens
    /// while an onMousePress object is held.
    /// </summary>
    void Clickcontrols()
    {
        if (onMousePress.OnmouseDown){
            return;
        }
        // Steps one car back and stops at car 1. Each button press sets onButtonClick so that the
        // press cannot start a double tap.
        if (hit.transform.name == "Leftbutton"){
            onButtonClick = true;
            if (Count > 1){
                Count--;
                HideAllCars();
                Checkcars(Count);

                // Stopping any running tween and snapping the panel to its resting x before
                // MoveFrom makes the details slide in from x -15 on every change, even when
                // presses come quickly.
                iTween.Stop(CarDetails);
                Vector3 pos1 = CarDetails.transform.position;
                pos1.x = -1.9f;
                CarDetails.transform.position = pos1;
                iTween.MoveFrom(CarDetails, iTween.Hash("x", -15, "time", 0.5f,"islocal",true ));
                Hidelight();
                CarNameTxt.text = CarName[Count- 1];
                CarPowerTxt.text = CarPower[Count- 1];
                CarSpeedTxt.text = CarSpeed[Count- 1];

                // Owned cars show the cost array's first entry as the label, together with the
                // Select button. Other cars show their price with a dollar prefix and the Buy
                // button, and newbtn follows whichever button is visible.
                if (UnlockCarsList[Count - 1] == "Unlock"){
                    CarCostTxt.text = CarCost[0];
                    BuyBtn.SetActive(false);
                    SelectBtn.SetActive(true);
                    newbtn = SelectBtn;
                }
                else{
                    CarCostTxt.text = "$ " + CarCost[Count - 1];
                    BuyBtn.SetActive(true);
                    newbtn = BuyBtn;
                    SelectBtn.SetActive(false);
                }
            }
        }

        // Mirror of the left button, stopping at the last entry in Totalcars.
        if (hit.transform.name == "Rightbutton"){
            onButtonClick = true;
            if (Count < Totalcars.Length){
                Count++;
                HideAllCars();                
                Checkcars(Count);

                iTween.Stop(CarDetails);
                Vector3 pos1 = CarDetails.transform.position;
                pos1.x = -1.9f;
                CarDetails.transform.position = pos1;
                iTween.MoveFrom(CarDetails, iTween.Hash("x", -15, "time", 0.5f,"islocal",true ));
                Hidelight();
                CarNameTxt.text = CarName[Count- 1];
                CarPowerTxt.text = CarPower[Count- 1];
                CarSpeedTxt.text = CarSpeed[Count- 1];

                if (UnlockCarsList[Count - 1] == "Unlock"){
                    CarCostTxt.text = CarCost[0];
                    BuyBtn.SetActive(false);
                    SelectBtn.SetActive(true);
                    newbtn = SelectBtn;
                }
                else
                {
                    CarCostTxt.text = "$ "+CarCost[Count - 1];
                    BuyBtn.SetActive(true);
                    newbtn = BuyBtn;
                    SelectBtn.SetActive(false);
                }
            }
        }

        // Disabling the collider stops further presses from selecting again. Carselected receives
        // the 1-based Count, and each power-up duration is its upgrade value plus 5, held in
        // static fields so the values survive the scene change.
        if (hit.transform.name == "SelectCar" && !Isclicked){
            if (SelectBtn.GetComponent<BoxCollider>()){
                SelectBtn.GetComponent<BoxCollider>().enabled = false;
            }
            Playercontrols.Carselected = Count;
            Gotolevel();
            if (gameObject && gameObject.GetComponent<AudioSource>()){
                // Fades the menu music to silence over 1.5 s.
                iTween.AudioTo(gameObject, iTween.Hash("volume", 0, "time", 1.5));
            }

            Playercontrols.Boostercount = UpgradeBooster.GetBoosterValue();
            Playercontrols.Mangettime = UpgradeMagnet.obj.GetMagnetVal() + 5;
            Playercontrols.Shieldtime = UpgradeShield.obj.GetShieldValue() + 5;
            Playercontrols.Inivisibletime = UpgradeInvisible.obj.GetInvisibleVal() + 5;
            Playercontrols.Doubletime = Upgrade2X.obj.GetTwoXVal() + 5;
            onButtonClick = true;
        }

        if (hit.transform.name == "BuyCar"){
            onButtonClick = true;
            BuyCar();
        }
    }

    void HideAllCars()
    {
        for (int i = 0; i < Totalcars.Length; i++){
            Totalcars[i].SetActive(false);
        }
    }

    /// <summary>
    /// Shows only the car whose 1-based number is Carnumber and hides the rest. A number outside 1
    /// to Totalcars.Length hides every car.
    /// </summary>
    void Checkcars(int Carnumber){
        for (int i = 0; i < Totalcars.Length; i++){

            if (Carnumber == i + 1){
                Totalcars[i].SetActive(true);
            }
            else{
                Totalcars[i].SetActive(false);
            }
        }
    }
    /// <summary>
    /// Charges the shown car's price through StoreManager. The price is parsed from CarCost, so the
    /// shown car's entry has to be a number. On success the car is marked owned and saved, the coin
    /// label on the upgrade page is refreshed, and Select replaces Buy.
    /// </summary>
    public void BuyCar(){
        if(StoreManager.CHECK_COINS_AND_DEDUCT(int.Parse(CarCost[Count -1]))) {
            CarCostTxt.text = CarCost[0];
            BuyBtn.SetActive(false);
            SelectBtn.SetActive(true);
            // The Select button now shows, so a double tap moves it.
            newbtn = SelectBtn;
            UnlockCarsList[Count - 1] = "Unlock";
            PlayerPrefsX.SetStringArray(StoreManager.UnlockCars, UnlockCarsList);
            UpgradePage.obj.coinsText.text = StoreManager.SHOWCOINS().ToString();
            ShowMsgText("Bought");
        }
        else{
            MsgPatch.SetActive(true);
            ShowMsgText("Not Enough Coins");
        }
    }

    /// <summary>
    /// Pops the message patch in from zero scale over 0.6 s; stopping any earlier tween and
    /// resetting the scale first lets a new message restart cleanly. When the pop-in ends,
    /// DeActivate shrinks the patch and DeactivateMsgtext hides it, a chain of about 1.2 s.
    /// </summary>
    void ShowMsgText(string Msg = ""){
        MsgText.text = Msg;
        MsgPatch.SetActive(true);
        iTween.Stop(MsgPatch);
        MsgPatch.transform.localScale = Vector3.one;
        iTween.ScaleFrom(MsgPatch, iTween.Hash("x", 0, "y", 0, "time", 0.6, "onComplete", "DeActivate", "onCompleteTarget", gameObject));
    }

    void DeActivate(){
        iTween.Stop(MsgPatch);
        // ScaleBy with factors of 0 shrinks the patch to nothing over 0.6 s.
        iTween.ScaleBy(MsgPatch, iTween.Hash("x", 0, "y", 0, "time", 0.6, "onComplete", "DeactivateMsgtext", "onCompleteTarget", gameObject));
    }

    void DeactivateMsgtext(){
        iTween.Stop(MsgPatch);
        // Restoring the scale to one leaves the patch ready for the next ShowMsgText.
        MsgPatch.transform.localScale = Vector3.one;
        MsgPatch.SetActive(false);
        MsgText.text = string.Empty;
    }

    /// <summary>
    /// Sways the camera to x -5 over 8 s, then to x -5.3 over the next 8 s, and schedules itself
    /// again after 16 s, so once started it keeps looping.
    /// </summary>
    void Camanim()
    { 
        iTween.MoveTo(Maincam, iTween.Hash("x", -5,"time",8,"easetype", "easeInOutBack"));
        iTween.MoveTo(Maincam, iTween.Hash("x", -5.3,"time", 8, "delay",8, "easetype", "easeInOutBack"));
        Invoke("Camanim", 16);
    }

    /// <summary>
    /// Stores the game scene's name in Loading's static field, then opens the Loading scene.
    /// </summary>
    void Gotolevel()
    {
        Loading.Levelname = "Loopscene1";
        Application.LoadLevel("Loading");
    }

    void Showlight()
    {
		Spotlight.SetActive (true);
        Base2.SetActive(false);
    }
    /// <summary>
    /// Turns the spotlight off on each car change and back on 0.25 s later. Cancelling the pending
    /// call first means rapid presses push the return to 0.25 s after the last press.
    /// </summary>
    void Hidelight(){
        Spotlight.SetActive (false);
        Base2.SetActive (true);
        CancelInvoke ("Showlight");
        Invoke ("Showlight",0.25f);
    }
}
