/*
 * Keeps a static handle to the help screen. On start it turns off the collider of the UI's "Pause"
 * child when that child exists. Hideall deactivates every direct child of Allsets.
 */
using UnityEngine;

public class Helppage : MonoBehaviour {
	public static Helppage obj;
	public GameObject Leftswipetxt;
	public GameObject Rightswipetxt;
	public GameObject Rightstunttxt;
	public GameObject Leftstunttxt;
	public GameObject Drifttxt;
	public GameObject Boostertxt;
	public GameObject Useboostertxt;
	public GameObject Usemagnettxt;
	public GameObject Useshieldtxt;
	public GameObject Usecardamagetxt;
	public GameObject Useinvisibletxt;
	public GameObject Helplevelitis;
	public GameObject Allsets;
	public int Helpcount=100;

	void Start () {
		obj = this;
		if (UIcontrol.Mee.transform.FindChild ("Pause")) {
			UIcontrol.Mee.transform.FindChild("Pause").GetComponent<Collider>().enabled=false;
		}
	}
	public void Hideall(){
		foreach (Transform child in Allsets.transform) {
			child.gameObject.SetActive(false);
		}
	}
}
