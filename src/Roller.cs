using UnityEngine;

public class Roller : MonoBehaviour {
	public Rigidbody Myobj;
	// Use this for initialization
	void Start () {
		
	}
	
	// FixedUpdate is called once per physics step, so the push does not depend on the frame rate
	void FixedUpdate () {
		// Default ForceMode.Force: a heavier body accelerates less from the same push.
		Myobj.AddForce(Myobj.transform.forward * 10.0f);
	}
}
