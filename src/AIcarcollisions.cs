using UnityEngine;

/// <summary>On a cop's body: while the player drifts, the cop heads for the turn instead of the player.</summary>
public class AIcarcollisions : MonoBehaviour
{
	public void DriftAIobject(GameObject Turnobject)
	{
		if (transform.parent.GetComponent<AIcopcontrol>())
		{
			transform.parent.GetComponent<AIcopcontrol>().Targetobject = Turnobject;
		}
	}
}
