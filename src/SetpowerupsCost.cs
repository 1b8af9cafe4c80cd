using UnityEngine;

public class SetpowerupsCost : MonoBehaviour {
	
	/// <summary>
	/// Nitro has ten levels and the others nine. Values set in the Inspector replace these
	/// defaults.
	/// </summary>
	public int[] NitroCost=new int[]{50,75,100,125,150,175,200,225,250,275};
	public int[] InvisibeCost=new int[]{100,150,200,250,300,350,400,450,500};
	public int[] ShieldCost=new int[]{150,225,300,375,425,500,575,625,700};
	public int[] MagnetCost=new int[]{50,75,100,125,150,175,200,250,300};
	public int[] TwoxCost=new int[]{150,225,300,375,425,500,575,625,700};
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
