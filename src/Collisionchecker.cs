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
	/// The engine calls it on each new contact with a solid collider.
	/// </summary>
	void OnCollisionEnter(Collision col) {
		if (col.gameObject.tag == "Obstacle") {
			if(!_playerref.Isshield && !_playerref.Isinvisible ){
			if(!_playerref.Iscrashed){
				_playerref._Collsionref.Carcrashed();
			}
			}
		} 
	}
}
