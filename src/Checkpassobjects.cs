/*
 * When a collider tagged AI enters this trigger, tells each controller on its parent, of either AI
 * car type, to run Checkpassobjsounds with 4.
 */
using UnityEngine;

public class Checkpassobjects : MonoBehaviour {

Playercontrols _playerref;

void Start () {


if(Playercontrols.Mee)
{
_playerref=Playercontrols.Mee;
}

}

void OnTriggerEnter(Collider col)
	{
		if(col.transform.tag=="AI")
	{
		if(col.transform.parent.GetComponent<AIenemycarcontrol>())
		{
		col.transform.parent.GetComponent<AIenemycarcontrol>().Checkpassobjsounds(4);
		}
		if(col.transform.parent.GetComponent<MovingAICar>())
		{
		col.transform.parent.GetComponent<MovingAICar>().Checkpassobjsounds(4);
		}
	}
}


}
