using UnityEngine;

/// <summary>
/// Repeats an iTween value animation of the texture offset every 2 s, ignoring time scale.
/// </summary>
public class Helparrow : MonoBehaviour {
	public Material Thismat;

	private float Offsetval;
	// Use this for initialization
	void Start () {
		Thismat = GetComponent<Renderer> ().material;
		Vector2 Tempval = Thismat.mainTextureOffset;
		Offsetval = Tempval.x;
		InvokeRepeating ("Seteverytime", 0f, 2f);
	}
	void Seteverytime(){
		// Each update is sent to Setoffset, which moves the texture offset.
		iTween.ValueTo (gameObject, iTween.Hash ("from", Offsetval, "to", Offsetval + 5, "time", 2, "delay", 0, "onupdatetarget", gameObject, "onupdate", "Setoffset", "ignoretimescale", true, "easetype", iTween.EaseType.easeInOutBounce));
	}
    /// <summary>
    /// Sets the x offset to the tween's value, so each tween slides it on from Offsetval by 5.
    /// </summary>
    void Setoffset(float newval)
    {
		Vector2 Tempval = Thismat.mainTextureOffset;
		Offsetval = newval;
		Tempval = new Vector2 (Offsetval, Tempval.y);

		Thismat.mainTextureOffset=Tempval;
	}

	void Update () {
	
	}
}
