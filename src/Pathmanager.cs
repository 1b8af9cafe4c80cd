/*
 * Moves the player's vehicle between parallel waypoint paths held in Pathsets. Start caches the
 * player and the AIcontrol on the player's vehicle, and hides the markers of every path set.
 * SetpathLeft and SetpathRight read the current lane from AIcontrol.Playerindex and step it by one
 * within the bounds of Pathsets. They push the vehicle sideways with a force and an iTween
 * rotation, then give the new waypoint container to AIcontrol and reload its waypoints. A short
 * Istrackchanged flag marks that a lane change is in progress.
 */
using UnityEngine;

public class Pathmanager : MonoBehaviour {

    public GameObject[] Pathsets;
    /// <summary>
    /// The lane number, counted from 1. Each lane change recomputes it from Playerindex, so a value
    /// written here from outside is overwritten.
    /// </summary>
    public int count;
    public static Pathmanager Obj;

    AIcontrol _AIref;
    Playercontrols _playerref;
    
    //-------------------------
    //--- Initializing
    //------------------------
    void Awake(){

        // The static Obj points to the last instance to run Awake, so other scripts reach that
        // one.
        Obj = this;
    }
    
    void Start(){  
           
        // Without Playercontrols.Mee both references stay null, and every path method below
        // depends on them.
        if(Playercontrols.Mee) { _playerref = Playercontrols.Mee; _AIref = Playercontrols.Mee.Vehicle.GetComponent<AIcontrol>(); }

        // Only the direct children of each path set and of this object are hidden. The objects
        // stay active; only their drawing is turned off.
        for(int i=0;i<Pathsets.Length;i++){
            foreach (Transform child in Pathsets[i].transform) {
                if(child.GetComponent<Renderer>()) { child.GetComponent<Renderer>().enabled = false; }
            }
        }

        foreach (Transform child in transform) {
           if(child.GetComponent<Renderer>()) { child.GetComponent<Renderer>().enabled = false; }
        }
    }
    
    /// <summary>
    /// Localcount counts from 1, so 1 selects Pathsets[0]. A value of 0 or one above
    /// Pathsets.Length is out of range. Getwaypoints must come after the container is assigned so
    /// that AIcontrol reloads from the new set.
    /// </summary>
    public void Setpath(int Localcount){
        _AIref.Waypointcontainer = Pathsets[Localcount-1];
        _AIref.Getwaypoints();
    }

    //-------------------------
    //--- Left And Right Path Change
    //------------------------
    public void SetpathLeft() {
        // Converts Playerindex, which counts from 0, to a lane that counts from 1. For example,
        // Playerindex 2 gives count 3, the move lowers it to 2, and below Pathsets[1] and
        // Playerindex 1 are set.
        count = _AIref.Playerindex + 1;

        if(count > 1) {
            count = count - 1;

            _playerref.Istrackchanged = true;
            // Cancelling first restarts the 0.25 s timer on repeated presses, so the flag clears
            // 0.25 s after the last change.
            CancelInvoke("Maketrackfalse");
            Invoke("Maketrackfalse",0.25f);

            // Scaling the force by mass gives the same sideways acceleration for any vehicle mass.
            // The push is weaker in the air (150 against 500), and the negative factor on the
            // right vector pushes left.
            if (!_playerref._Collsionref.Inair) {
                _playerref.Vehicle.GetComponent<Rigidbody>().AddForce((_playerref.Vehicle.transform.right * (_playerref.Vehicle.GetComponent<Rigidbody >(). mass)) * -500);
            }
            else {
                _playerref.Vehicle.GetComponent<Rigidbody>().AddForce((_playerref.Vehicle.transform.right * (_playerref.Vehicle.GetComponent<Rigidbody>().mass)) * -150);
            }
            
            //--- Rotation For Player Turning
            if(!_playerref.Stuntover) {
                // In the air the body rolls to z 30 over 0.5 s. On the ground it yaws to
                // Rotationvalue, then to Rotationvalue minus the AI car's Rotationvalue.
                if(_playerref._Collsionref.Inair) {
                    iTween.RotateTo(_playerref.Vehicle.gameObject, iTween.Hash("z", 30, "time", 0.5, "easetype", "Linear"));
                }
                else {
                    iTween.RotateTo(_playerref.Vehicle.gameObject, iTween.Hash("y", (_playerref.Rotationvalue), "time", 0.05, "easetype", "Linear"));
                    iTween.RotateTo(_playerref.Vehicle.gameObject, iTween.Hash("y", ((-_playerref._AIcar.Rotationvalue) + _playerref.Rotationvalue), "time", 0.15, "easetype", "Linear"));
                }
            }
        }

        // This runs even at the leftmost lane. There count stays 1, so path 0 is assigned again
        // and its waypoints reload.
        _AIref.Waypointcontainer = Pathsets[count - 1];
        _AIref.Playerindex = count - 1;
        if (AIcontrol.Currentpoint < _AIref.Waypointcontainer.transform.childCount - 1) {
        }
        _AIref.Getwaypoints();
    }
    
    public void SetpathRight() {
        count = _AIref.Playerindex + 1;
        // This mirrors SetpathLeft. The upper bound is Pathsets.Length, and the forces and the
        // roll and yaw offsets take the opposite sign.
        if(count < Pathsets.Length) {
            count = count + 1;

            _playerref.Istrackchanged = true;
            CancelInvoke("Maketrackfalse");
            Invoke("Maketrackfalse", 0.25f);

            if (!_playerref._Collsionref.Inair) {
                _playerref.Vehicle.GetComponent<Rigidbody>().AddForce((_playerref.Vehicle.transform.right * (_playerref.Vehicle.GetComponent<Rigidbody>().mass)) * 500);
            }
            else {
                _playerref.Vehicle.GetComponent<Rigidbody>().AddForce((_playerref.Vehicle.transform.right * (_playerref.Vehicle.GetComponent<Rigidbody>().mass)) * 150);
            }
            
            //--- Rotation For Player Turning
            if(!_playerref.Stuntover) {
                if(_playerref._Collsionref.Inair) {
                    iTween.RotateTo(_playerref.Vehicle.gameObject, iTween.Hash("z", -30, "time", 0.5, "easetype", "Linear"));
                }
                else {
                    iTween.RotateTo(_playerref.Vehicle.gameObject, iTween.Hash("y", (_playerref.Rotationvalue), "time", 0.05, "easetype", "Linear"));
                    iTween.RotateTo(_playerref.Vehicle.gameObject, iTween.Hash("y", (_playerref._AIcar.Rotationvalue + _playerref.Rotationvalue), "time", 0.15, "easetype", "Linear"));
                }
            }
        }
        // At the rightmost lane count equals Pathsets.Length, so the last set is assigned again.
        _AIref.Waypointcontainer = Pathsets[count - 1];
        _AIref.Playerindex = count - 1;
        if (AIcontrol.Currentpoint < _AIref.Waypointcontainer.transform.childCount - 1) {
        }
        _AIref.Getwaypoints();
    }

    /// <summary>
    /// It is reached only through Invoke by its string name. Renaming it means updating the Invoke
    /// and CancelInvoke strings too.
    /// </summary>
    void Maketrackfalse() {
        _playerref.Istrackchanged = false;
    }

    public void Resettrack() {
        // ---- Enabling Pathcolliders On Track Change
        foreach (Transform child in transform) {
            // Each direct child tagged Path needs a Collider. Disablepathcolliders reverses this.
            if (child.tag == "Path") { child.GetComponent<Collider>().enabled = true; }
        }
    }

    public void Disablepathcolliders() {
        // ---- Disabling Pathcolliders On Crash
        foreach (Transform child in transform) {
            if (child.tag == "Path") { child.GetComponent<Collider>().enabled = false; }
        }
    }
}
