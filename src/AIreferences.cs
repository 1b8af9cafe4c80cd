/*
 * Collects the AI car controllers under this object and the path managers under its parent once in
 * Start, then relays calls to them. Outside code starts the cars, resets cars and tracks, and
 * mutes or unmutes their audio, while OnDisable resets everything on its own. LateUpdate ticks
 * every collected car each frame, so their late updates run through here. Setdifficulty only
 * switches on two optional objects, based on a static difficulty string.
 */
using UnityEngine;

public class AIreferences : MonoBehaviour {

/// <summary>
/// Filled by GetAIreference in Start, so the public methods act on these lists only after Start has
/// run.
/// </summary>
public AIenemycarcontrol[] AIenemycarref;
public MovingAICar[] MovingAIcarref;

public GameObject Mediumdifficulty;
public GameObject Harddifficulty;

/// <summary>
/// Local position and Euler angles of each enemy car at Start, by the same index as AIenemycarref.
/// </summary>
public Vector3[] AIenemypos;
public Vector3[] AIenemyrot;

public Pathmanager[] Pathmanagerref;



void Start () {
	
GetAIreference();

}//start




void OnDisable()
{

ResetAI();

}

void GetAIreference()
{
	// GetComponentsInChildren without the inactive flag skips inactive children, so cars activated
	// after Start are not in these arrays; with no cars, the arrays stay empty and every loop
	// below does nothing.
	AIenemycarref=new AIenemycarcontrol[transform.GetComponentsInChildren<AIenemycarcontrol>().Length];
	AIenemypos=new Vector3[transform.GetComponentsInChildren<AIenemycarcontrol>().Length];
	AIenemyrot=new Vector3[transform.GetComponentsInChildren<AIenemycarcontrol>().Length];
	
		if(AIenemycarref.Length>0)
		{
		// Both queries return the same set in the same order, so index i here matches
		// AIenemypos[i] and AIenemyrot[i].
		AIenemycarref=transform.GetComponentsInChildren<AIenemycarcontrol>();
		}
		for(int i=0;i<AIenemycarref.Length;i++)
		{
		AIenemypos[i]=AIenemycarref[i].transform.localPosition;
		AIenemyrot[i]=AIenemycarref[i].transform.localEulerAngles;
		}
 
 
 
 
 
 MovingAIcarref=new MovingAICar[transform.GetComponentsInChildren<MovingAICar>().Length];
		if(MovingAIcarref.Length>0)
		{
		MovingAIcarref=transform.GetComponentsInChildren<MovingAICar>();
		}		
 
 
 
 
// Searches from the parent, so path managers on sibling objects are collected too; this object
// must have a parent.
Pathmanagerref=new Pathmanager[transform.parent.GetComponentsInChildren<Pathmanager>().Length];
		if(Pathmanagerref.Length>0)
		{
		Pathmanagerref=transform.parent.GetComponentsInChildren<Pathmanager>();
		}

}





/// <summary>
/// Resets enemy cars, then moving cars, then every collected track.
/// </summary>
public void ResetAI()
{

if(AIenemycarref.Length>0)
		{
				for(int i=0;i<AIenemycarref.Length;i++)
				{
				AIenemycarref[i].Resetcar();
				}
		
		}



if(MovingAIcarref.Length>0)
		{
				for(int i=0;i<MovingAIcarref.Length;i++)
				{
				MovingAIcarref[i].Resetcar();
				}
		
		}

if(Pathmanagerref.Length>0)
		{
				for(int i=0;i<Pathmanagerref.Length;i++)
				{
				Pathmanagerref[i].Resettrack();
				}
		
		}



}





/// <summary>
/// Starts only the cars; path managers are not touched.
/// </summary>
public void StartAIVehicles()
{

if(AIenemycarref.Length>0)
		{
				for(int i=0;i<AIenemycarref.Length;i++)
				{
				AIenemycarref[i].MoveAIenemyCar();
				}
		}



if(MovingAIcarref.Length>0)
		{
				for(int i=0;i<MovingAIcarref.Length;i++)
				{
				MovingAIcarref[i].MoveAIenemyCar();
				}
		}



}




/// <summary>
/// "Hard" turns on both objects, "Medium" only the medium one, and any other value changes nothing;
/// nothing is ever switched off here.
/// </summary>
public void Setdifficulty()
{

if(Loopmanager.Leveldifficulty=="Hard")
{
if(Mediumdifficulty){
Mediumdifficulty.SetActive(true);
}
if(Harddifficulty){
Harddifficulty.SetActive(true);
}
}
else if(Loopmanager.Leveldifficulty=="Medium")
{
if(Mediumdifficulty){
Mediumdifficulty.SetActive(true);
}
}
}



public void Muteall()
{

if(AIenemycarref.Length>0)
		{
				for(int i=0;i<AIenemycarref.Length;i++)
				{
				AIenemycarref[i].Muteaudio();
				}
		
		}



if(MovingAIcarref.Length>0)
		{
				for(int i=0;i<MovingAIcarref.Length;i++)
				{
				MovingAIcarref[i].Muteaudio();
				}
		
		}



}



public void Unmuteall()
{

if(AIenemycarref.Length>0)
		{
				for(int i=0;i<AIenemycarref.Length;i++)
				{
				AIenemycarref[i].Unmuteaudio();
				}
		
		}



if(MovingAIcarref.Length>0)
		{
				for(int i=0;i<MovingAIcarref.Length;i++)
				{
				MovingAIcarref[i].Unmuteaudio();
				}
		
		}



}





/// <summary>
/// Moving cars are ticked before enemy cars, and the Unity null check skips destroyed entries.
/// </summary>
public void LateUpdate () {

if(MovingAIcarref.Length>0)
{
for(int i=0;i<MovingAIcarref.Length;i++)
{
if(MovingAIcarref[i])
{
MovingAIcarref[i].LateUpdateMe();
}
}
}


if(AIenemycarref.Length>0)
{
for(int i=0;i<AIenemycarref.Length;i++)
{
if(AIenemycarref[i])
{
AIenemycarref[i].LateUpdateMe();
}
}
}

}



}
