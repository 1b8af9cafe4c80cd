/*
 * Plays a drift on the player's car. Driftnow turns the body to Rotationvalue over 0.5 s and back
 * to 0 after Timetofinish, and turns both rear wheels to the same angle in 0.15 s.
 */
using UnityEngine;

public class Driftvalue : MonoBehaviour {
	public float Timetofinish;
	public float Rotationvalue;
	public GameObject Turnpath;
	void Start () {
	
	}
	
	
	public void Driftnow(){
		iTween.RotateTo (Playercontrols.Mee.Vehicle.Bodyobj.gameObject, iTween.Hash ("y", Rotationvalue, "time", 0.5, "easetype", "Linear", "islocal", true));
		iTween.RotateTo (Playercontrols.Mee.Vehicle.Bodyobj.gameObject, iTween.Hash ("y", 0, "time", 0.5, "delay", Timetofinish, "easetype", "Linear", "islocal", true));

		iTween.RotateTo (Playercontrols.Mee.Vehicle.carWheels.wheels.backRight.gameObject, iTween.Hash ("y", Rotationvalue, "time", 0.15, "easetype", "Linear", "islocal", true));
		iTween.RotateTo (Playercontrols.Mee.Vehicle.carWheels.wheels.backLeft.gameObject, iTween.Hash ("y", Rotationvalue, "time", 0.15, "easetype", "Linear", "islocal", true));
	}
}
