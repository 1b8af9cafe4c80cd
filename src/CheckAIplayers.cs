/*
 * Runs as a hidden sensor child of an AI car whose parent carries either an AIenemycarcontrol or a
 * MovingAICar, and turns trigger contacts into changes on that controller. Start hides the
 * renderer, tunes the audio and builds a raycast mask that leaves out layer 8. Once the player has
 * crashed, contacts are ignored. Otherwise, touching another AI car either stops this car, if the
 * other has stopped, or raises drag on both for one second. Path triggers hand the car new
 * waypoint sets, ground-like tags mark it grounded, and obstacles, the player and lane, ramp or
 * jump triggers bring it to a stop.
 */
using UnityEngine;
using System.Collections;

public class CheckAIplayers : MonoBehaviour {

/// <summary>
/// Reused by Checkground for the downward raycast.
/// </summary>
RaycastHit hit;
LayerMask Maskval;


void Start () {

if(GetComponent<Renderer>())
{
GetComponent<Renderer>().enabled=false;
}

if(GetComponent<AudioSource>())
{
// Doppler is off, and the audible range is set between 3 and 4 units.
AudioSource AisrcA=GetComponent<AudioSource>();
AisrcA.dopplerLevel=0;
AisrcA.volume=0.75f;
AisrcA.maxDistance=4.0f;
AisrcA.minDistance=3.0f;
}


// 256 is 1<<8, so after inverting, the mask hits every layer except 8, the AI car layer.
Maskval=256;
Maskval=~Maskval;
}

void OnTriggerEnter(Collider col)
{
// Both car types ignore all contacts once Playercontrols.Mee reports a crash.
if(transform.parent.GetComponent<AIenemycarcontrol>() && Playercontrols.Mee.Iscrashed)
{
return;
}
if(transform.parent.GetComponent<MovingAICar>() && Playercontrols.Mee.Iscrashed)
{
return;
}


if(transform.parent.parent.name.Contains("AI_Moving_Van_Heavy"))
{
}

// The other collider must have a parent, since its parent is checked for a controller.
if(col.transform.gameObject.layer==8)//AIcar Layer
{


if(col.transform.parent.GetComponent<AIenemycarcontrol>())
{
		// The other car has stopped, so this car stops too; the Isslowdown check makes this happen
		// once.
		if(!col.transform.parent.GetComponent<AIenemycarcontrol>().Ismoving)
		{
			if(transform.parent.GetComponent<AIenemycarcontrol>() && !transform.parent.GetComponent<AIenemycarcontrol>().Isslowdown && transform.parent.GetComponent<AIenemycarcontrol>().GetComponent<Rigidbody>())
			{
			transform.parent.GetComponent<AIenemycarcontrol>().Isslowdown=true;
			transform.parent.GetComponent<AIenemycarcontrol>().Ismoving=false;
			transform.parent.GetComponent<AIenemycarcontrol>().Setwheelstatus(false);
			transform.parent.GetComponent<AIenemycarcontrol>().GetComponent<Rigidbody>().drag=5;
			// Normalizing keeps the direction but cuts the speed to 1; for example, (0,0,20)
			// becomes (0,0,1), and a zero velocity stays zero.
			transform.parent.GetComponent<AIenemycarcontrol>().GetComponent<Rigidbody>().velocity=transform.parent.GetComponent<AIenemycarcontrol>().GetComponent<Rigidbody>().velocity.normalized;
			}
		}
		else if(transform.parent.GetComponent<AIenemycarcontrol>() && transform.parent.GetComponent<AIenemycarcontrol>().GetComponent<Rigidbody>()){
		// The current drag is read before it is set to 5, so ResetDrag can put it back after one
		// second.
		StartCoroutine(ResetDrag(transform.parent.GetComponent<AIenemycarcontrol>().GetComponent<Rigidbody>().drag,transform.parent.GetComponent<AIenemycarcontrol>().gameObject));
		transform.parent.GetComponent<AIenemycarcontrol>().GetComponent<Rigidbody>().drag=5;
		}
}

if(transform.parent.GetComponent<AIenemycarcontrol>() && col.transform.parent.GetComponent<MovingAICar>() && col.transform.parent.GetComponent<MovingAICar>().GetComponent<Rigidbody>()){
// The other car gets the same one-second drag rise as this one; the block below does it for a
// MovingAICar's sensor, so each car's drag is saved and raised once.
StartCoroutine(ResetDrag(col.transform.parent.GetComponent<MovingAICar>().GetComponent<Rigidbody>().drag,col.transform.parent.GetComponent<MovingAICar>().gameObject));
col.transform.parent.GetComponent<MovingAICar>().GetComponent<Rigidbody>().drag=5;
}

}




// The car receives the manager's Pathsets array itself, not a copy. The index is the trigger's
// name from its fifth character on, parsed as an integer minus one, so a trailing "3" gives index
// 2. A name that is too short or not numeric there throws.
if(col.transform.tag=="Path" && col.transform.parent.GetComponent<Pathmanager>() && transform.parent.GetComponent<AIenemycarcontrol>())
{
transform.parent.GetComponent<AIenemycarcontrol>().waypointContainer=new GameObject[col.transform.parent.GetComponent<Pathmanager>().Pathsets.Length];
transform.parent.GetComponent<AIenemycarcontrol>().waypointContainer=col.transform.parent.GetComponent<Pathmanager>().Pathsets;
transform.parent.GetComponent<AIenemycarcontrol>().index=int.Parse(col.transform.name.Substring(4))-1;
transform.parent.GetComponent<AIenemycarcontrol>().GetWaypointsAI();
}



// Enemy cars count Ground, Coin, Savepoint, StartTrigger and Player contacts as grounding, while
// moving cars (below) count only Ground and Coin.
if(col.transform.tag=="Ground" || col.transform.tag=="Coin" || col.transform.tag=="Savepoint" || col.transform.name=="StartTrigger" || col.gameObject.tag=="Player")
{
	if(transform.parent.GetComponent<AIenemycarcontrol>())
	{
	transform.parent.GetComponent<AIenemycarcontrol>().Isgrounded=true;
	}
}



// Stops the car the same way as a stopped neighbour does: slowdown flag, wheels off, drag 5 and
// unit speed.
if(col.transform.tag=="Obstacle" && transform.parent.GetComponent<AIenemycarcontrol>() && transform.parent.GetComponent<AIenemycarcontrol>().GetComponent<Rigidbody>() && !transform.parent.GetComponent<AIenemycarcontrol>().Isslowdown)
{
transform.parent.GetComponent<AIenemycarcontrol>().Isslowdown=true;
transform.parent.GetComponent<AIenemycarcontrol>().Ismoving=false;
transform.parent.GetComponent<AIenemycarcontrol>().Setwheelstatus(false);
transform.parent.GetComponent<AIenemycarcontrol>().GetComponent<Rigidbody>().drag=5;
transform.parent.GetComponent<AIenemycarcontrol>().GetComponent<Rigidbody>().velocity=transform.parent.GetComponent<AIenemycarcontrol>().GetComponent<Rigidbody>().velocity.normalized;
}





// Same handling as the layer-8 block above, for a sensor on a MovingAICar.
if(col.transform.gameObject.layer==8)//ai car layer
{


if(col.transform.parent.GetComponent<MovingAICar>())
{
				if(!col.transform.parent.GetComponent<MovingAICar>().Ismoving)
				{
					if(transform.parent.GetComponent<MovingAICar>() && !transform.parent.GetComponent<MovingAICar>().Isslowdown && transform.parent.GetComponent<MovingAICar>().GetComponent<Rigidbody>())
					{
					transform.parent.GetComponent<MovingAICar>().Isslowdown=true;
					transform.parent.GetComponent<MovingAICar>().Ismoving=false;
					transform.parent.GetComponent<MovingAICar>().Setwheelstatus(false);
					transform.parent.GetComponent<MovingAICar>().GetComponent<Rigidbody>().drag=5;
					transform.parent.GetComponent<MovingAICar>().GetComponent<Rigidbody>().velocity=transform.parent.GetComponent<MovingAICar>().GetComponent<Rigidbody>().velocity.normalized;
					}
				}
				else if(transform.parent.GetComponent<MovingAICar>() && transform.parent.GetComponent<MovingAICar>().GetComponent<Rigidbody>())
				{
				StartCoroutine(ResetDrag(transform.parent.GetComponent<MovingAICar>().GetComponent<Rigidbody>().drag,transform.parent.GetComponent<MovingAICar>().gameObject));
				transform.parent.GetComponent<MovingAICar>().GetComponent<Rigidbody>().drag=5;
				}
}
if(transform.parent.GetComponent<MovingAICar>() && col.transform.parent.GetComponent<MovingAICar>() && col.transform.parent.GetComponent<MovingAICar>().GetComponent<Rigidbody>()){
StartCoroutine(ResetDrag(col.transform.parent.GetComponent<MovingAICar>().GetComponent<Rigidbody>().drag,col.transform.parent.GetComponent<MovingAICar>().gameObject));
col.transform.parent.GetComponent<MovingAICar>().GetComponent<Rigidbody>().drag=5;
}
}




// Unlike the enemy-car case, no waypoint index is set here before GetWaypointsAI.
if(col.transform.tag=="Path" && col.transform.parent.GetComponent<Pathmanager>() && transform.parent.GetComponent<MovingAICar>())
{
transform.parent.GetComponent<MovingAICar>().waypointContainer=new GameObject[col.transform.parent.GetComponent<Pathmanager>().Pathsets.Length];
transform.parent.GetComponent<MovingAICar>().waypointContainer=col.transform.parent.GetComponent<Pathmanager>().Pathsets;
transform.parent.GetComponent<MovingAICar>().GetWaypointsAI();
}


if(col.transform.tag=="Ground" || col.transform.tag=="Coin")
{
	if(transform.parent.GetComponent<MovingAICar>())
	{
	transform.parent.GetComponent<MovingAICar>().Isgrounded=true;
	}
}


if(col.transform.tag=="Obstacle" && transform.parent.GetComponent<MovingAICar>() && !transform.parent.GetComponent<MovingAICar>().Isslowdown && transform.parent.GetComponent<MovingAICar>().GetComponent<Rigidbody>())
{
transform.parent.GetComponent<MovingAICar>().Isslowdown=true;
transform.parent.GetComponent<MovingAICar>().Ismoving=false;
transform.parent.GetComponent<MovingAICar>().Setwheelstatus(false);
transform.parent.GetComponent<MovingAICar>().GetComponent<Rigidbody>().drag=5;
transform.parent.GetComponent<MovingAICar>().GetComponent<Rigidbody>().velocity=transform.parent.GetComponent<MovingAICar>().GetComponent<Rigidbody>().velocity.normalized;
}



// Only a collider whose root carries Playercontrols stops the car.
if(col.tag=="Player" && col.transform.root.GetComponent<Playercontrols>())
{
Stopvehicle();
}

if(col.transform.tag=="Lefttrigger" || col.transform.tag=="Rampbegin" || col.transform.tag=="Righttrigger" || col.tag=="Jump")
{
Stopvehicle();
}

}






void OnTriggerExit(Collider col)
{
if(col.transform.tag=="Ground" &&  transform.parent.GetComponent<AIenemycarcontrol>()){
}

if(col.transform.tag=="Ground" &&  transform.parent.GetComponent<MovingAICar>()){
}
}




/// <summary>
/// Applies the stop sequence to whichever controller the parent has; while Isslowdown stays true,
/// further calls do nothing.
/// </summary>
void Stopvehicle()
{
if(transform.parent.GetComponent<MovingAICar>() && !transform.parent.GetComponent<MovingAICar>().Isslowdown)
{
transform.parent.GetComponent<MovingAICar>().Isslowdown=true;
transform.parent.GetComponent<MovingAICar>().Ismoving=false;
transform.parent.GetComponent<MovingAICar>().Setwheelstatus(false);
transform.parent.GetComponent<MovingAICar>().GetComponent<Rigidbody>().drag=5;
transform.parent.GetComponent<MovingAICar>().GetComponent<Rigidbody>().velocity=transform.parent.GetComponent<MovingAICar>().GetComponent<Rigidbody>().velocity.normalized;
}

if(transform.parent.GetComponent<AIenemycarcontrol>() && !transform.parent.GetComponent<AIenemycarcontrol>().Isslowdown)
{
transform.parent.GetComponent<AIenemycarcontrol>().Isslowdown=true;
transform.parent.GetComponent<AIenemycarcontrol>().Ismoving=false;
transform.parent.GetComponent<AIenemycarcontrol>().Setwheelstatus(false);
transform.parent.GetComponent<AIenemycarcontrol>().GetComponent<Rigidbody>().drag=5;
transform.parent.GetComponent<AIenemycarcontrol>().GetComponent<Rigidbody>().velocity=transform.parent.GetComponent<AIenemycarcontrol>().GetComponent<Rigidbody>().velocity.normalized;
}
}




/// <summary>
/// Waits one second, then writes back the saved drag if the object still has a Rigidbody.
/// </summary>
IEnumerator ResetDrag(float value,GameObject obj)
{

yield return new WaitForSeconds(1.0f);
if(obj.GetComponent<Rigidbody>())
{
obj.GetComponent<Rigidbody>().drag=value;
}

}





/// <summary>
/// Casts 2 units down, ignoring layer 8. A Ground hit marks the car grounded, and any other hit
/// changes nothing. With no hit, the car is marked ungrounded and pushed down with a force of 1000.
/// </summary>
void Checkground()
{
Vector3 tempVec=transform.position;

if(Physics.Raycast(tempVec,-transform.up,out hit,2,Maskval))
{
	if(hit.transform.tag=="Ground")
	{
		if(transform.parent.GetComponent<AIenemycarcontrol>())
		{
		transform.parent.GetComponent<AIenemycarcontrol>().Isgrounded=true;
		}
		if(transform.parent.GetComponent<MovingAICar>())
		{
		transform.parent.GetComponent<MovingAICar>().Isgrounded=true;
		}
	}
}

else{
	if(transform.parent.GetComponent<AIenemycarcontrol>())
	{
	transform.parent.GetComponent<AIenemycarcontrol>().Isgrounded=false;
	if(transform.parent.GetComponent<AIenemycarcontrol>().GetComponent<Rigidbody>()){
	transform.parent.GetComponent<AIenemycarcontrol>().GetComponent<Rigidbody>().AddForce(transform.up*-1000);
	}
	}
	if(transform.parent.GetComponent<MovingAICar>())
	{
	transform.parent.GetComponent<MovingAICar>().Isgrounded=false;	
	if(transform.parent.GetComponent<MovingAICar>().GetComponent<Rigidbody>()){
	transform.parent.GetComponent<MovingAICar>().GetComponent<Rigidbody>().AddForce(transform.up*-1000);
	}
	}
}

}




}
