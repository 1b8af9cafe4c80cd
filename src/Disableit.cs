/*
 * Handles a pickup that flies off and is later restored. Awake saves the local position, rotation
 * and scale and makes the box collider a trigger. onCoinHit plays a coin sound, adds one or two
 * coins to the UI and mission counters, and starts a shrink-and-fly tween. When that tween ends it
 * calls AddCoins, which refreshes the coin label and schedules resetPosition five seconds later.
 * Separately, with isEffect set, the object switches itself off Timetodisable seconds after each
 * enable, and disabling cancels every pending invoke, a scheduled reset included.
 */
using UnityEngine;

public class Disableit : MonoBehaviour {
	private Vector3 initPosi;
	private Vector3 initScaleVal;
	private Quaternion initRotval;
	private int index;
	public bool isEffect;
	public float Timetodisable=.25f;
		void Awake () {
		if (this.gameObject.GetComponent<BoxCollider> ()) {
			this.gameObject.GetComponent<BoxCollider>().isTrigger=true;
		}
		initPosi = this.transform.localPosition;
		initRotval = this.transform.localRotation;
		initScaleVal = transform.localScale;
		index = 0;
	}
	void Start(){

	}
	public void onCoinHit(){
		if (Playercontrols.Mee.Coinsoundobj) {
			// If the first coin source is already playing, the second one plays instead, so quick
			// pickups can overlap.
			if (Playercontrols.Mee.Coinsoundobj.GetComponent<AudioSource>()&&!Playercontrols.Mee.Coinsoundobj.GetComponent<AudioSource>().isPlaying) {
				Playercontrols.Mee.Coinsoundobj.GetComponent<AudioSource> ().Play ();
			}else{
				if(Playercontrols.Mee.Coinsoundobj1&&Playercontrols.Mee.Coinsoundobj1.GetComponent<AudioSource>()){
					Playercontrols.Mee.Coinsoundobj1.GetComponent<AudioSource> ().Play ();
				}
			}
		}
		if (!Playercontrols.Mee.Isdouble) {
			UIcontrol.Mee.Coinscollected++;
			if(Missiondata.Obj ){
				Missiondata.Obj.Totalcoins ++;
				Missiondata.Obj.Checkmissionstatus("Coin");
			}
		} else {
			UIcontrol.Mee.Coinscollected+=2;
			if(Missiondata.Obj ){
				Missiondata.Obj.Totalcoins +=2;
				Missiondata.Obj.Checkmissionstatus("Coin");
			}

		}
		// Turning the collider off first keeps the coin from being collected again while it flies
		// away.
		gameObject.GetComponent<BoxCollider>().enabled=false;
		iTween.Stop (gameObject);
		iTween.ScaleTo (gameObject, iTween.Hash ("x", 0, "y", 0, "time", 0.5, "islocal", true));
		iTween.MoveTo (gameObject, iTween.Hash ("z", transform.localPosition.z + 40, "y", transform.localPosition.y + 30, "time", 0.8, "easetype", iTween.EaseType.linear, "islocal", true, "onComplete", "AddCoins", "onCompleteTarget", gameObject));
	}

	public void AddCoins(){
		Invoke ("resetPosition", 5f);

		UIcontrol.Mee.Coins.text=""+UIcontrol.Mee.Coinscollected;
	}

	void resetPosition(){
		transform.localPosition = initPosi;
		transform.localRotation = initRotval;
		transform.localScale = initScaleVal;
		if (gameObject.GetComponent<BoxCollider> ()) {
			gameObject.GetComponent<BoxCollider>().enabled=true;
			gameObject.GetComponent<BoxCollider>().isTrigger=true;
		}
	}
	void OnEnable(){
		if (isEffect) {
			Invoke ("Disablenow", Timetodisable);
		}
	}
	void Disablenow(){
		gameObject.SetActive (false);
	}
	void OnDisable(){
		CancelInvoke ();
	}
}
