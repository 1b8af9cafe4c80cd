/*
 * Drives a traffic car along a fixed path and plays its reaction when the player hits it. Awake
 * stores this instance in obj and copies the path point positions into pathval. It hides the path
 * points and hit triggers, makes them triggers, names them by index, and switches off the back
 * lights. MoveCar runs the path tween. carCrashed picks a knock-away motion from the vehicle tag,
 * the trigger name and the player's direction, then lights the back lights. Reset returns the car
 * to its start and re-arms the triggers.
 */
using UnityEngine;

public class EnemyCar : MonoBehaviour
{
	public bool isMoving;
    public float time=6;
    /// <summary>
    /// Static handle; with several cars in a scene it holds whichever one ran Awake last.
    /// </summary>
    public static EnemyCar obj;
    public float delay;
    private Vector3 initPosi;
    /// <summary>
    /// World positions of pathPoints, captured once in Awake, so moving the points afterwards does
    /// not change the path.
    /// </summary>
    private Vector3[] pathval;
	public Transform[] pathPoints;
	public GameObject[] Triggers;
	public GameObject ExplosionEffect;
	public Light BackLight_Right;
	public Light BackLight_Left;
	public bool isLocal;
	public GameObject Starttriggerobj;
	void Awake ()
    { 
        obj = this;
        initPosi = transform.position;
		// Allocated even for zero points, so pathval is then an empty array rather than null.
		pathval = new Vector3[pathPoints.Length];     
		if (ExplosionEffect != null) {
			ExplosionEffect.SetActive(false);
		}
		if (pathPoints.Length > 0) {
			
			for (int i=0; i<pathPoints.Length; i++) {
				if(pathPoints[i].GetComponent<MeshRenderer>()){
					pathPoints[i].GetComponent<MeshRenderer>().enabled=false;
				}
				pathval[i]=pathPoints[i].transform.position;
				if(pathPoints[i].GetComponent<Collider>()){
					pathPoints[i].GetComponent<Collider>().isTrigger=true;
				}
			}
		}
		for (int a=0; a<Triggers.Length; a++) {
			if(Triggers[a]!=null){
				if(Triggers[a].GetComponent<MeshRenderer>()){
					Triggers[a].GetComponent<MeshRenderer>().enabled=false;
				}
				if(Triggers[a].GetComponent<Collider>()){
					Triggers[a].GetComponent<Collider>().isTrigger=true;
				}
				// The index decides the role: triggers 0 and 1 become FrontNBack and index 2 and
				// up become Side_Hit. carCrashed branches on these exact names.
				if(a<2){
					Triggers[a].name="FrontNBack";
				}else{
					Triggers[a].name="Side_Hit";
				}
			}else{
				if(Triggers[a]==null){
					Debug.LogError("Please assign Tiggers to EnemyCar....:="+gameObject.name);
				}
			}


		}
		if (BackLight_Right != null) {
					// MoveTowards lowers the intensity by at most 0.5, for example from 8 to 7.5,
					// before the light object is deactivated.
					BackLight_Right.intensity=Mathf.MoveTowards(BackLight_Right.intensity,0f,0.5f);
					BackLight_Right.gameObject.SetActive(false);
				}
			if (BackLight_Left != null) {
					BackLight_Left.intensity=Mathf.MoveTowards(BackLight_Left.intensity,0f,0.5f);
					BackLight_Left.gameObject.SetActive(false);
				}
        
    }
	void Start(){
		if(Starttriggerobj && Starttriggerobj.GetComponent<Renderer>()){
			Starttriggerobj.GetComponent<Renderer>().enabled=false;
		}
	}
	public void MoveCar(){
		if (isMoving) {
			// Only cars with isMoving follow the path. After delay seconds they pass through every
			// point in pathval over time seconds at constant speed, and stopiTween ends their
			// tweens on arrival.
			iTween.MoveTo (gameObject, iTween.Hash ("path", pathval, "time", time, "delay", delay, "islocal", isLocal, "easetype", iTween.EaseType.linear, "onComplete", "stopiTween", "onCompleteTarget", gameObject));
		}
    }
	void stopiTween(){
		iTween.Stop (gameObject);
	}
	public void carCrashed(string name,Vector3 carpos){
		// While the player is invisible, a hit has no effect at all, not even on the back lights.
		if (Playercontrols.Mee.Isinvisible) {
			return;
		}
		Debug.Log("Name:="+name+":=tag:="+gameObject.tag);
		// Stops the path tween so that the knock-away tween below starts from the car's current
		// position.
		iTween.Stop(gameObject);
		// Tags other than LightVehicle and HeavyVehicle skip all motion and only light the back
		// lights.
		if(gameObject.tag=="LightVehicle"){
			// A side hit removes every trigger and throws the car toward a point 20 units ahead of
			// the camera in the travel direction and 2 below it. Reset then returns the car to its
			// start after one second.
			if(name=="Side_Hit"){
				DisableTriggers(true);
				if(Playercontrols.Mee.Direction==Playercontrols.Carstate.Forward){

				iTween.MoveTo(gameObject,iTween.Hash("x",Playercam.Mee.transform.position.x,"y",Playercam.Mee.transform.position.y-2f,"z",Playercam.Mee.transform.position.z+20f,
				                                     "islocal",isLocal,"time",1,"easetype",iTween.EaseType.linear,"onComplete","Reset","onCompleteTarget",gameObject));
				}else if(Playercontrols.Mee.Direction==Playercontrols.Carstate.Right){
					iTween.MoveTo(gameObject,iTween.Hash("x",Playercam.Mee.transform.position.x+20f,"y",Playercam.Mee.transform.position.y-2f,"z",Playercam.Mee.transform.position.z,
					                                     "islocal",isLocal,"time",1,"easetype",iTween.EaseType.linear,"onComplete","Reset","onCompleteTarget",gameObject));

				}else if(Playercontrols.Mee.Direction==Playercontrols.Carstate.Left){
					iTween.MoveTo(gameObject,iTween.Hash("x",Playercam.Mee.transform.position.x-20f,"y",Playercam.Mee.transform.position.y-2f,"z",Playercam.Mee.transform.position.z,
					                                     "islocal",isLocal,"time",1,"easetype",iTween.EaseType.linear,"onComplete","Reset","onCompleteTarget",gameObject));

				}
			}else if(name=="FrontNBack"){
				if(Playercontrols.Mee.Direction==Playercontrols.Carstate.Forward){
					// Position pushes the car 15 units away from the player, and this adds 45 more
					// along the travel axis and 5 to the side, in 0.3 s.
					iTween.MoveTo (gameObject, iTween.Hash ("x", transform.position.x+5f, "y", transform.position.y, "z",Position(carpos,transform.position).z+45f,
					                                        "time", 0.3, "easetype", iTween.EaseType.linear, "islocal", isLocal));
				}else if(Playercontrols.Mee.Direction==Playercontrols.Carstate.Right){
					iTween.MoveTo (gameObject, iTween.Hash ("x",Position(carpos,transform.position).x+45f, "y", transform.position.y, "z",transform.position.z+5f,
					                                        "time", 0.3, "easetype", iTween.EaseType.linear, "islocal", isLocal));
				}else if(Playercontrols.Mee.Direction==Playercontrols.Carstate.Left){
					iTween.MoveTo (gameObject, iTween.Hash ("x",Position(carpos,transform.position).x-45f, "y", transform.position.y, "z",transform.position.z-5f,
					                                        "time", 0.3, "easetype", iTween.EaseType.linear, "islocal", isLocal));
				}
				// Light front or back hits also remove the triggers and start the player's
				// slowdown coroutine, but do not reset the car.
				DisableTriggers(true);
				StartCoroutine(Playercontrols.Mee._Collsionref.Reducespeedofcar());
			}
		}else if(gameObject.tag=="HeavyVehicle"){
			// A heavy vehicle hit from the side is only nudged 10 units past its pushed-back
			// point, with easeOutExpo. Nothing here resets it afterwards.
			if(name=="Side_Hit"){
				DisableTriggers(true);

				if(Playercontrols.Mee.Direction==Playercontrols.Carstate.Forward){
					iTween.MoveTo (gameObject, iTween.Hash ("x",Position(carpos,transform.position).x, "y", transform.position.y, "z",Position(carpos,transform.position).z+10f,
					                                        "time", 0.3, "easetype", iTween.EaseType.easeOutExpo, "islocal", isLocal));
				}else if(Playercontrols.Mee.Direction==Playercontrols.Carstate.Right){
					iTween.MoveTo (gameObject, iTween.Hash ("x",Position(carpos,transform.position).x+10f, "y", transform.position.y, "z",Position(carpos,transform.position).z,
					                                        "time", 0.3, "easetype", iTween.EaseType.easeOutExpo, "islocal", isLocal));
				}else if(Playercontrols.Mee.Direction==Playercontrols.Carstate.Left){
					iTween.MoveTo (gameObject, iTween.Hash ("x",Position(carpos,transform.position).x-10f, "y", transform.position.y, "z",Position(carpos,transform.position).z,
					                                        "time", 0.3, "easetype", iTween.EaseType.easeOutExpo, "islocal", isLocal));
				}
			}else if(name=="FrontNBack"){
				// A front or back hit on a heavy vehicle stops and crashes the player. Its
				// triggers stay active but turn solid, and the car moves only 2 units past its
				// pushed-back point.
				StopPlayer();
				Playercollisions.Mee.Carcrashed();
				DisableTriggers(false);
				if(Playercontrols.Mee.Direction==Playercontrols.Carstate.Forward){
					iTween.MoveTo (gameObject, iTween.Hash ("x",transform.position.x, "y", transform.position.y, "z",Position(carpos,transform.position).z+2f,
					                                        "time", 0.3, "easetype", iTween.EaseType.easeOutExpo, "islocal", isLocal));
				}else if(Playercontrols.Mee.Direction==Playercontrols.Carstate.Right){
					iTween.MoveTo (gameObject, iTween.Hash ("x",Position(carpos,transform.position).x+2f, "y", transform.position.y, "z",transform.position.z,
					                                        "time", 0.3, "easetype", iTween.EaseType.easeOutExpo, "islocal", isLocal));
				}else if(Playercontrols.Mee.Direction==Playercontrols.Carstate.Left){
					iTween.MoveTo (gameObject, iTween.Hash ("x",Position(carpos,transform.position).x-2f, "y", transform.position.y, "z",transform.position.z,
					                                        "time", 0.3, "easetype", iTween.EaseType.easeOutExpo, "islocal", isLocal));
				}
			}
		}
		// Runs for every hit that passes the invisibility check, whatever the tag or trigger name.
		extracted ();
	}
	void StopPlayer(){
		// Besides the Isstop flag, raising the vehicle's rigidbody drag to 5 brakes the player's
		// car physically.
		Playercontrols.Mee.Isstop = true;
		Playercontrols.Mee._AIcar.Isfollow = false;
		Playercontrols.Mee.Vehicle.GetComponent<Rigidbody> ().drag = 5f;
    }
    public void CarExplosion()
    {
		// The triggers turn solid, and the effect is re-parented to the car's parent so it does
		// not travel with the car. MoveFrom then animates the car from 10 up and 30 further along
		// z back to its current spot over 2 s after a 1.5 s delay. AfterExplosion puts the effect
		// back under the car.
		DisableTriggers (false);
		if (ExplosionEffect != null) {
			ExplosionEffect.SetActive (true);
			ExplosionEffect.transform.parent = gameObject.transform.parent;
		}
					iTween.MoveFrom(gameObject,iTween.Hash("x",transform.position.x,"y",transform.position.y+10f,"z",transform.position.z+30f,
				                                        "time",2,"delay",1.5,"islocal",isLocal,"onComplete","AfterExplosion","onCompleteTarget",gameObject));
        Debug.Log("Car Explosion....");
    }
	void AfterExplosion(){
		iTween.Stop (gameObject);
		if (ExplosionEffect != null) {
			ExplosionEffect.SetActive (false);
			ExplosionEffect.transform.parent = gameObject.transform;
		}
	}
	void extracted(){
		if (BackLight_Right != null) {

				BackLight_Right.gameObject.SetActive(true);
				BackLight_Right.intensity=Mathf.MoveTowards(BackLight_Right.intensity,8f,0.5f);
				
			}
			if (BackLight_Left != null) {

				BackLight_Left.gameObject.SetActive(true);
				BackLight_Left.intensity=Mathf.MoveTowards(BackLight_Left.intensity,8f,0.5f);
			
				}
	}
	/// <summary>
	/// Returns posi2 moved 15 units directly away from posi1. Example: posi1 (0,0,0) and posi2
	/// (0,0,10) give direction (0,0,-1) and result (0,0,25). If the two points are equal, the
	/// normalized direction is zero and posi2 comes back unchanged.
	/// </summary>
	Vector3 Position(Vector3 posi1,Vector3 posi2){
		
		Vector3 Obtainedpos = posi2;
		Obtainedpos.y = posi1.y;
		Vector3 Direction = posi1 - posi2;
		Direction.Normalize ();
		Vector3 Newpos = posi2 - Direction * 15.0f;
		return Newpos;
	}

	/// <summary>
	/// true deactivates every trigger object; false leaves them active but makes their colliders
	/// solid.
	/// </summary>
	void DisableTriggers(bool isTrigger=false){
		if (isTrigger) {
			for ( int i=0; i<Triggers.Length; i++) {
				Triggers[i].SetActive(false);
			}
		}else if(!isTrigger){
			for ( int i=0; i<Triggers.Length; i++) {
				if(Triggers[i].GetComponent<Collider>()){
					Triggers[i].GetComponent<Collider>().isTrigger=false;
				}

				Debug.Log("Disable triggers...");
			}
		}	
	}
	public void StopCar(){
		iTween.Stop (gameObject);
	}
	/// <summary>
	/// Undoes both DisableTriggers modes by reactivating every trigger and making its collider a
	/// trigger again. It also returns the car to its Awake world position and re-activates
	/// Starttriggerobj.
	/// </summary>
	public void Reset(){
		gameObject.transform.position=initPosi;
		for ( int i=0; i<Triggers.Length; i++) {
			Triggers[i].SetActive(true);
		}
		for ( int i=0; i<Triggers.Length; i++) {
			if(Triggers[i].GetComponent<Collider>()){
				Triggers[i].GetComponent<Collider>().isTrigger=true;
			}
		}
		if (Starttriggerobj) {
			Starttriggerobj.SetActive (true);
		}
	}

	void Update(){
	}
}
