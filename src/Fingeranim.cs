/*
 * On each enable, starts an endless ping-pong tween that ignores time scale. The tween either
 * scales x and y to Movepos or moves x to Movepos, over Timetofinish seconds.
 */
using UnityEngine;

public class Fingeranim : MonoBehaviour {
	public float Movepos;
	public bool Isscale;
	public float Timetofinish=0.5f;
	void OnEnable () {
		if (Isscale) {
						iTween.ScaleTo (gameObject, iTween.Hash ("x", Movepos,"y",Movepos, "time", Timetofinish, "easetype", "Linear", "ignoretimescale", true,"Looptype",iTween.LoopType.pingPong));
				} else {
						iTween.MoveTo (gameObject, iTween.Hash ("x", Movepos, "time", Timetofinish, "easetype", "Linear", "ignoretimescale", true,"Looptype",iTween.LoopType.pingPong));
				}
	}
}
