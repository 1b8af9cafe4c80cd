using UnityEngine;

public class Roller : MonoBehaviour {
	public Rigidbody Myobj;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		Myobj.AddForce(Myobj.transform.forward * 10.0f);
	}
}
