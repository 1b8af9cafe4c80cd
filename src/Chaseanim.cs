/*
 * Plays a timed chase cutscene each time this object is enabled, using iTween. The player car
 * slides to a mark over 1.5 seconds. The first cop follows the child waypoints of Cop1pos and
 * turns, and the second cop drives to two points in turn. The camera follows its own waypoint path
 * for 3 seconds while Update keeps it aimed at the player car. At 1.5 seconds the player car is
 * handed to physics and thrown by an explosion force, and a second force follows a second later.
 */
using UnityEngine;
using System.Collections;

public class Chaseanim : MonoBehaviour {

public GameObject Playercar;
public GameObject Cop1;
public GameObject Cop2;

public GameObject Playerpos;
public GameObject Cop1pos;
public GameObject Cop2pos;
public GameObject Explosionpos;
public GameObject Campos;

public GameObject Maincam;

Vector3[] Movepos;
Vector3[] Movepos1;
Vector3[] Movepos2;


void OnEnable () {

Startanim();

}



void Update () {

Maincam.transform.LookAt(Playercar.transform);

}




void Startanim()
{

//Path for the player
iTween.MoveTo(Playercar,iTween.Hash("position",Playerpos.transform.position,"time",1.5,"easetype","Linear","islocal",false));

//Path for cop1
Movepos=new Vector3[Cop1pos.transform.childCount];
int i=0;
// Waypoint order is the child order of the container, and the array size comes from childCount.
foreach(Transform wp in Cop1pos.transform)
		{
		Movepos[i]=wp.position;
		i++;
		}
iTween.MoveTo(Cop1,iTween.Hash("Path",Movepos,"time",1.5,"easetype","Linear","islocal",false));
	
	// Left gives a yaw of 270, and every other direction gives a yaw of 0.
	if(Playercontrols.Mee.Direction==Playercontrols.Carstate.Left)
	{
	iTween.RotateTo(Cop1,iTween.Hash("y",270,"time",0.75,"delay",0,"easetype","Linear","islocal",false));
	}
	else if(Playercontrols.Mee.Direction==Playercontrols.Carstate.Left)
	{
	iTween.RotateTo(Cop1,iTween.Hash("y",0,"time",0.75,"delay",0,"easetype","Linear","islocal",false));
	}
	else
	{
	iTween.RotateTo(Cop1,iTween.Hash("y",0,"time",0.75,"delay",0,"easetype","Linear","islocal",false));  
	}



//Path for cop2
Movepos1=new Vector3[Cop2pos.transform.childCount];
int j=0;
foreach(Transform wp in Cop2pos.transform)
		{
		Movepos1[j]=wp.position;
		j++;
		}

// Needs at least two children under Cop2pos; the second move starts at 1 second, before the
// 1.15-second first move has ended.
iTween.MoveTo(Cop2,iTween.Hash("position",Movepos1[0],"time",1.15,"easetype","Linear","islocal",false));
iTween.MoveTo(Cop2,iTween.Hash("position",Movepos1[1],"time",0.5,"delay",1,"easetype","Linear","islocal",false));

// The 1.5-second wait in Playerexp matches the end of the player's and first cop's moves.
StartCoroutine(Playerexp());



//Path for the camera
Movepos2=new Vector3[Campos.transform.childCount];
int k=0;
foreach(Transform wp in Campos.transform)
		{
		Movepos2[k]=wp.position;
		k++;
		}
		
iTween.MoveTo(Maincam,iTween.Hash("Path",Movepos2,"time",3,"delay",0,"easetype","Linear","islocal",false));



// These four delayed tweens rock the first cop around z once it arrives at 1.5 seconds.
iTween.RotateTo(Cop1,iTween.Hash("z",-15,"time",0.5,"delay",1.5,"easetype","Linear","islocal",false));
iTween.RotateTo(Cop1,iTween.Hash("z",0,"time",0.3,"delay",2.0,"easetype","Linear","islocal",false));
iTween.RotateTo(Cop1,iTween.Hash("z",-15,"time",0.5,"delay",2.2,"easetype","Linear","islocal",false));
iTween.RotateTo(Cop1,iTween.Hash("z",0,"time",0.3,"delay",2.3,"easetype","Linear","islocal",false));


}




/// <summary>
/// Clearing isKinematic lets the 700 explosion force at Explosionpos (radius 10) move the car; one
/// second later a negative force pulls it toward the child named Explosionforward, which must
/// exist.
/// </summary>
IEnumerator Playerexp()
{
yield return new WaitForSeconds(1.5f);

if(Playercar.GetComponent<Rigidbody>())
{
Playercar.GetComponent<Rigidbody>().isKinematic=false;
Playercar.GetComponent<Rigidbody>().AddExplosionForce(700.0f, Explosionpos.transform.position, 10.0f);
}
yield return new WaitForSeconds(1.0f);
if(Playercar.GetComponent<Rigidbody>())
{
Playercar.GetComponent<Rigidbody>().AddExplosionForce(-250.0f, Explosionpos.transform.FindChild("Explosionforward").transform.position, 10.0f);
}
}






}
