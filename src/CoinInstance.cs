/*
 * Hides its own renderer, if any, and spawns Coinprefab at its pose as a same-named child.
 */
using UnityEngine;

public class CoinInstance : MonoBehaviour {
	public GameObject Coinprefab;
	void Start () {
		if (GetComponent<Renderer>()) {
			GetComponent<Renderer>().enabled = false;
		}

		GameObject Temp = (GameObject)Instantiate (Coinprefab, transform.position, transform.rotation);
		Temp.name = gameObject.name;
		Temp.transform.parent = transform;
	}
}
