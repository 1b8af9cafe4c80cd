/*
 * Activates only the child named "Wheel" followed by the selected car number, deactivates the
 * rest, and hides this object's own renderer. It remembers that wheel's material, so
 * ChangeInvisible can swap in Invisiblemat on layer 4 and Resetmat can restore it on layer 1.
 */
using UnityEngine;

public class Enablewheels : MonoBehaviour {
	public Material Invisiblemat;
	public Material Originalmat;
	private GameObject Wheelobj;
	// Use this for initialization
	void Start () {
		if (GetComponent<Renderer>()) {
			GetComponent<Renderer>().enabled = false;
		}
		foreach(Transform child in this.transform){
			if(child.name == "Wheel"+Playercontrols.Carselected){
				child.gameObject.SetActive(true);
				Wheelobj=child.gameObject;
				if(Wheelobj.GetComponent<Renderer>()){
					Originalmat=Wheelobj.GetComponent<Renderer>().material;
				}
			}else{
				child.gameObject.SetActive(false);
			}
		}
	}
	public void ChangeInvisible(){
		if (Wheelobj && Wheelobj.GetComponent<Renderer>()) {
			Wheelobj.GetComponent<Renderer>().material=Invisiblemat;
			Wheelobj.layer=4;
		}
	}
	public void Resetmat(){
		if (Wheelobj && Wheelobj.GetComponent<Renderer>()) {
			Wheelobj.GetComponent<Renderer>().material=Originalmat;
			Wheelobj.layer=1;
		}
	}
}
