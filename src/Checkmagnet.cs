/*
 * Hides each coin this trigger touches, reports its position and rotation to Poolmanager, and
 * reactivates it ten seconds later.
 */
using UnityEngine;
using System.Collections;

public class Checkmagnet : MonoBehaviour {

void Start () {
	
}

void OnTriggerEnter(Collider Col)
{
	if(Col.tag=="Coin")
	{
		Col.gameObject.SetActive(false);
		// The timer runs on this object, so deactivating it within the ten seconds leaves the coin
		// hidden.
		StartCoroutine(Enabelnow(Col.gameObject));
	Poolmanager.Mee.Checkcoins(Col.gameObject.transform.position,Col.transform.eulerAngles);
}
}


IEnumerator Enabelnow(GameObject obj)
{
yield return new WaitForSeconds(10.0f);
obj.SetActive(true);
}



}
