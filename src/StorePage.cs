/*
 * Slides the store panel with iTween between an off-screen x of -20 and 0, fading a tint overlay
 * in to 0.6 alpha and back out. When the closing fade ends, the tint is hidden and a RepairCar
 * countdown starts if that object exists.
 */
using UnityEngine;

public class StorePage : MonoBehaviour {
	public static StorePage obj;

	void Start () {
		obj=this;
		gameObject.transform.localPosition=new Vector3(-20.0f,
															gameObject.transform.localPosition.y,
															gameObject.transform.localPosition.z);
		
		Tint.SetActive(false);
	}

	public GameObject Tint;
	public void ShowStorepage()
	{	
		Tint.SetActive(true);
		iTween.MoveTo(gameObject,iTween.Hash("x",0,"time",1,"delay",0.2,"islocal",true,"onComplete","showAllBtns","onCompleteTarget",gameObject));
		// Snaps the tint to transparent first so the following fade always starts from 0.
		iTween.FadeTo(Tint,iTween.Hash("alpha",0,"time",0,"delay",0,"islocal",true));	
		iTween.FadeTo(Tint,iTween.Hash("alpha",0.6,"time",1,"delay",0.2,"islocal",true));		
	}

	public void CloseStorepage()
	{
		iTween.MoveTo(gameObject,iTween.Hash("x",-20,"time",1,"islocal",true));
		iTween.FadeTo(Tint,iTween.Hash("alpha",0,"time",1,"delay",0.2,"islocal",true,"onComplete","fadeimg","onCompleteTarget",gameObject));
	}

	void fadeimg()
	{
		Tint.SetActive(false);
		if(RepairCar.obj)
		{
			RepairCar.obj.CountDownStart();
		}
	}

	void Update () {
	}
}
