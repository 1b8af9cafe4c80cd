using UnityEngine;
/// <summary>
/// Asks the player for a crash on contact with objects tagged "Obstacle", but only while the player
/// is not already crashed.
/// </summary>
public class Collisionchecker : MonoBehaviour {

	private Playercontrols _playerref;
	void Start () {
		if (Playercontrols.Mee) {
			_playerref=Playercontrols.Mee;
		}
	}
	/// <summary>
	/// Unity only calls a method spelled OnCollisionEnter, so this one never runs from the engine;
	/// only an explicit call reaches it.
	/// </summary>
	void OnCollsionEnter(Collision col) {
		if (col.gameObject.tag == "Obstacle") {
			if(!_playerref.Isshield || !_playerref.Isinvisible ){
			if(!_playerref.Iscrashed){
				_playerref._Collsionref.Carcrashed();
			}
			}
		} 
	}
}
