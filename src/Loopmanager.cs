/*
 * Builds a looping track from a comma-separated layout string and then reuses its pieces as the
 * player moves along it. Start picks the layout (a random entry of Randomstrings when any are set)
 * and splits it into tokens. For each token it asks Checkobjects for the named prefab and
 * instantiates it at the previous piece's Attachposition child, adding it to Pathcreated. After
 * that, each call to Checkpathnow moves the next piece in Pathcreated (wrapping to the start) to
 * the end of the current one and shows it, and CheckTracks hides the pieces outside a small
 * window. Trackindex, Addposition and Isjoint carry state between these calls, and
 * Playercontrols.Mee receives the current piece's Attachtrack child.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class Loopmanager : MonoBehaviour
{
	public GameObject[] BeachStraight;
	public GameObject[] BeachLeft;
	public GameObject[] BeachRight;
	public GameObject[] BeachStraightjoint;
	public GameObject[] BeachLeftjoint;
	public GameObject[] BeachRightjoint;
	
	public GameObject[] CityStraight;
	public GameObject[] CityLeft;
	public GameObject[] CityRight;
	public GameObject[] CityStraightjoint;
	public GameObject[] CityLeftjoint;
	public GameObject[] CityRightjoint;
	
	public GameObject[] DesertStraight;
	public GameObject[] DesertLeft;
	public GameObject[] DesertRight;
	public GameObject[] DesertStraightjoint;
	public GameObject[] DesertLeftjoint;
	public GameObject[] DesertRightjoint;
	
	public GameObject[] ForestStraight;
	public GameObject[] ForestLeft;
	public GameObject[] ForestRight;
	public GameObject[] ForestStraightjoint;
	public GameObject[] ForestLeftjoint;
	public GameObject[] ForestRightjoint;
	
	public GameObject[] SnowStraight;
	public GameObject[] SnowLeft;
	public GameObject[] SnowRight;
	public GameObject[] SnowStraightjoint;
	public GameObject[] SnowLeftjoint;
	public GameObject[] SnowRightjoint;
	
	/// <summary>
	/// Each token is read by position: character 1 is the theme digit (1 Beach to 5 Snow),
	/// character 2 is the type S, L or R, and character 3 is the track number. A five-character
	/// token such as T1SJ2 has a two-letter joint type SJ, LJ or RJ at 2 and 3 and the number at 4.
	/// Character 0 is not read, and each number is a single digit.
	/// </summary>
	public string Loopstring="T1S1,T1L1,T1S1,T1R1";
	public static string Leveldifficulty="Easy";//Medium,Hard
	
	public  string[] Substrings;
	/// <summary>
	/// Parsing state for the hand-written comma split in Start: the index of the piece being filled
	/// and the index of the character where it begins.
	/// </summary>
	int stringcount=0;
	int charcount=0;
	int j=0;
	int temp=0;
	/// <summary>
	/// Point where the next piece is placed; Start and Checkpathnow set it to the Attachposition
	/// child of the piece just placed or just left.
	/// </summary>
	public Vector3 Addposition;
	/// <summary>
	/// Prefabs chosen by Checkobjects for the token being built and read right after; they keep
	/// their last value when a lookup assigns nothing.
	/// </summary>
	GameObject Straightobj;
	GameObject Leftobj;
	GameObject Rightobj;
	GameObject Jointobj;
	/// <summary>
	/// Every built piece in layout order; Checkpathnow treats it as a ring and moves existing
	/// pieces forward instead of creating new ones.
	/// </summary>
	public List<GameObject> Pathcreated;	
	/// <summary>
	/// Index in Pathcreated of the newest piece placed ahead by Checkpathnow; 0 after Start, and it
	/// wraps from the last index back to 0.
	/// </summary>
	public int Trackindex=0;
	
	/// <summary>
	/// Set in Start to this instance, so other scripts reach the manager through it.
	/// </summary>
	public static Loopmanager Mee;
	public string[] Randomstrings;
	
	public List<AIreferences> _AllAIref=new List<AIreferences>();
	// Use this for initialization
	void Start () 
	{
		Mee=this;
		if(Randomstrings.Length>0)
		{
			Loopstring=Randomstrings[Random.Range(0,Randomstrings.Length)];
		}
		// Splits Loopstring on commas by hand. Each comma closes the piece before it, and once
		// only the last piece is left, the characters after the final comma are appended to it.
		// With "T1S1,T1L1" the result is "T1S1" and "T1L1"; a string without a comma is one piece.
		char[] charArray = Loopstring.ToCharArray ();

		// The piece count is one more than the number of commas; Split is used only to get this
		// count.
		int commacount = Loopstring.Split (',').Length;
		Substrings = new string[commacount];
		if (commacount == 1) {
			Substrings [0] = Loopstring;
		}
		for (int i = 0; i < charArray.Length; i++) {

			if (charArray [i] == ',') {
				j = charcount;
				while (j < i) {
					Substrings [stringcount] += charArray [j];
					j++;
				}
				stringcount++;
				charcount = i + 1;
				if (stringcount == commacount - 1) {
					for(int k=charcount;k<charArray.Length;k++)
					{
						Substrings[commacount-1]+=charArray[k];
					}
				}
			}
		}
		for (int i = 0; i < Substrings.Length; i++) {
			char[] chararr = Substrings [i].ToCharArray ();
			// Four-character tokens are plain pieces and longer ones are joints. For T1L1,
			// Checkobjects(1, 1, "L") selects BeachLeft[0], which is placed turned -90 degrees
			// about Y and named L1; R pieces turn +90 and S pieces are unrotated.
			if (chararr.Length < 5) {
				Checkobjects(int.Parse(chararr[1].ToString()),int.Parse(chararr[3].ToString()),chararr[2].ToString());
				if (chararr [2] == 'S') {
					GameObject creategob=(GameObject)Instantiate (Straightobj,Addposition, Quaternion.Euler( new Vector3(0,0,0)));
					
					// The new piece's Attachposition child marks where the following piece begins,
					// so pieces chain end to end.
					Addposition=creategob.transform.FindChild("Attachposition").transform.position;
					creategob.name=""+ chararr [2]+""+ chararr [3];
					Pathcreated.Add( (GameObject)creategob);
					CheckallAIref();
					// Only the first piece is visible at start; Checkpathnow reveals the others
					// one by one.
					if(i==0){creategob.SetActive(true);}
					else{creategob.SetActive(false);}
				}else if (chararr [2] == 'L') {
					GameObject creategob=(GameObject)Instantiate (Leftobj, Addposition,  Quaternion.Euler( new Vector3(0,-90,0)));
					creategob.name=""+ chararr [2]+ ""+chararr [3];
					Addposition=creategob.transform.FindChild("Attachposition").transform.position;
					Pathcreated.Add((GameObject) creategob);
					CheckallAIref();
					if(i==0){creategob.SetActive(true);}
					else{creategob.SetActive(false);}
				}else if (chararr [2] == 'R') {
					GameObject creategob=(GameObject)Instantiate (Rightobj, Addposition, Quaternion.Euler( new Vector3(0,90,0)));
					creategob.name=""+ chararr [2]+ ""+chararr [3];
					Addposition=creategob.transform.FindChild("Attachposition").transform.position;
					Pathcreated.Add((GameObject)creategob);
					CheckallAIref();
					if(i==0){creategob.SetActive(true);}
					else{creategob.SetActive(false);}
				}
			} else {
				// For T2SJ3, Checkobjects(2, 3, "SJ") selects CityStraightjoint[2] (or the last
				// entry if the array is shorter), and the piece is named SJ3. The J in that name
				// is what Checkpathnow later tests.
				Checkobjects(int.Parse(chararr[1].ToString()),int.Parse(chararr[4].ToString()),""+chararr [2]+""+chararr[3]);
				GameObject creategob=(GameObject) Instantiate (Jointobj, Addposition, Jointobj.transform.rotation);
				// A straight joint that follows a turn shows only one side. After a token
				// containing L it shows Rightside, and after one containing R it shows Leftside.
				// It then moves its Attachposition to that side's Attachpos so the next piece
				// starts there. Both branches require the joint to have a Leftside child.
				if(chararr[2]=='S' && i>0)
				{
					
					if(Substrings[i-1].Contains("L"))
					{
						if(creategob.transform.FindChild("Leftside"))
						{
							creategob.transform.FindChild("Leftside").gameObject.SetActive(false);
							creategob.transform.FindChild("Rightside").gameObject.SetActive(true);
							creategob.transform.FindChild("Attachposition").transform.position=creategob.transform.FindChild("Rightside").transform.FindChild("Attachpos").transform.position;
						}
					}	
					if(Substrings[i-1].Contains("R"))
					{
						if(creategob.transform.FindChild("Leftside"))
						{
						creategob.transform.FindChild("Rightside").gameObject.SetActive(false);
						creategob.transform.FindChild("Leftside").gameObject.SetActive(true);
						creategob.transform.FindChild("Attachposition").transform.position=creategob.transform.FindChild("Leftside").transform.FindChild("Attachpos").transform.position;
						}
					}	
				}
				
				Addposition=creategob.transform.FindChild("Attachposition").transform.position;
				creategob.name=""+ chararr [2]+""+ chararr [3]+""+chararr [4];
				Pathcreated.Add((GameObject) creategob);
				CheckallAIref();
				// Joints always start hidden, even when one is the first token.
				creategob.SetActive(false);
			
			}
		}
		// The player's collision reference starts on the first piece's Attachtrack child, so the
		// first piece needs one.
		Trackindex=0;
		if(Pathcreated.Count>0)
		{
			Playercontrols.Mee._Collsionref.Attachtrackobj=Pathcreated[0].transform.FindChild("Attachtrack").gameObject;
		}
		
	}
	
	/// <summary>
	/// Picks a prefab from the theme's arrays. Themes 1 to 5 are Beach, City, Desert, Forest and
	/// Snow, and the type decides whether Straightobj, Leftobj, Rightobj or Jointobj is set.
	/// Numbers count from 1, and one above the array length is clamped to the last entry, so 4 with
	/// a two-entry array gives index 1. An empty array, any other theme number or any other type
	/// leaves the target field unchanged.
	/// </summary>
	void Checkobjects(int ThemeNumber,int Tracknumber,string Tracktype)
	{
		switch(ThemeNumber)
		{
			case 1:
			if(Tracknumber>BeachStraight.Length && Tracktype=="S")
			{Tracknumber=BeachStraight.Length;}
			if(BeachStraight.Length>0 && Tracktype=="S"){
			Straightobj=BeachStraight[Tracknumber-1].gameObject;}
			if(Tracknumber>BeachLeft.Length && Tracktype=="L")
			{Tracknumber=BeachLeft.Length;}
					Debug.Log(BeachLeft.Length+"..."+ThemeNumber);
					if(BeachLeft.Length>0 && Tracktype=="L"){
					Leftobj=BeachLeft[Tracknumber-1].gameObject;		}
			if(Tracknumber>BeachRight.Length && Tracktype=="R")
			{Tracknumber=BeachRight.Length;}
			if(BeachRight.Length>0 && Tracktype=="R"){
			Rightobj=BeachRight[Tracknumber-1].gameObject;}
			if(Tracktype=="SJ")
			{
				if(Tracknumber>BeachStraightjoint.Length)
				{
				Tracknumber=BeachStraightjoint.Length;}
				if(BeachStraightjoint.Length>0){
				Jointobj=BeachStraightjoint[Tracknumber-1];}
			}
			if(Tracktype=="RJ")
			{
				if(Tracknumber>BeachRightjoint.Length)
				{
				Tracknumber=BeachRightjoint.Length;}
				if(BeachRightjoint.Length>0){
				Jointobj=BeachRightjoint[Tracknumber-1];}
			}
			if(Tracktype=="LJ")
			{
				if(Tracknumber>BeachLeftjoint.Length)
				{
				Tracknumber=BeachLeftjoint.Length;}
				if(BeachLeftjoint.Length>0){
				Jointobj=BeachLeftjoint[Tracknumber-1];}
			}
			break;
			
			case 2:
			if(Tracknumber>CityStraight.Length && Tracktype=="S")
			{Tracknumber=CityStraight.Length;}
			if(CityStraight.Length>0 && Tracktype=="S"){
			Straightobj=CityStraight[Tracknumber-1].gameObject;}
			if(Tracknumber>CityLeft.Length && Tracktype=="L")
			{Tracknumber=CityLeft.Length;}
					if(CityLeft.Length>0 && Tracktype=="L"){
					Leftobj=CityLeft[Tracknumber-1].gameObject;		}
			if(Tracknumber>CityRight.Length && Tracktype=="R")
			{Tracknumber=CityRight.Length;}
			if(CityRight.Length>0 && Tracktype=="R"){
			Rightobj=CityRight[Tracknumber-1].gameObject;}
			if(Tracktype=="SJ")
			{
				if(Tracknumber>CityStraightjoint.Length)
				{
				Tracknumber=CityStraightjoint.Length;}
				if(CityStraightjoint.Length>0){
				Jointobj=CityStraightjoint[Tracknumber-1];}
			}
			if(Tracktype=="RJ")
			{
				if(Tracknumber>CityRightjoint.Length)
				{
				Tracknumber=CityRightjoint.Length;}
				if(CityRightjoint.Length>0){
				Jointobj=CityRightjoint[Tracknumber-1];}
			}
			if(Tracktype=="LJ")
			{
				if(Tracknumber>CityLeftjoint.Length)
				{
				Tracknumber=CityLeftjoint.Length;}
				if(CityLeftjoint.Length>0){
				Jointobj=CityLeftjoint[Tracknumber-1];}
			}
			break;
			
			case 3:
			if(Tracknumber>DesertStraight.Length && Tracktype=="S")
			{Tracknumber=DesertStraight.Length;}
			if(DesertStraight.Length>0 && Tracktype=="S"){
			Straightobj=DesertStraight[Tracknumber-1].gameObject;}
			if(Tracknumber>DesertLeft.Length && Tracktype=="L")
			{Tracknumber=DesertLeft.Length;}
					if(DesertLeft.Length>0 && Tracktype=="L"){
					Leftobj=DesertLeft[Tracknumber-1].gameObject;		}
			if(Tracknumber>DesertRight.Length && Tracktype=="R")
			{Tracknumber=DesertRight.Length;}
			if(DesertRight.Length>0 && Tracktype=="R"){
			Rightobj=DesertRight[Tracknumber-1].gameObject;}
			if(Tracktype=="SJ")
			{
				if(Tracknumber>DesertStraightjoint.Length)
				{
				Tracknumber=DesertStraightjoint.Length;}
				if(DesertStraightjoint.Length>0){
				Jointobj=DesertStraightjoint[Tracknumber-1];}
			}
			if(Tracktype=="RJ")
			{
				if(Tracknumber>DesertRightjoint.Length)
				{
				Tracknumber=DesertRightjoint.Length;}
				if(DesertRightjoint.Length>0){
				Jointobj=DesertRightjoint[Tracknumber-1];}
			}
			if(Tracktype=="LJ")
			{
				if(Tracknumber>DesertLeftjoint.Length)
				{
				Tracknumber=DesertLeftjoint.Length;}
				if(DesertLeftjoint.Length>0){
				Jointobj=DesertLeftjoint[Tracknumber-1];}
			}
			break;
			
			case 4:
			if(Tracknumber>ForestStraight.Length && Tracktype=="S")
			{Tracknumber=ForestStraight.Length;}
			if(ForestStraight.Length>0 && Tracktype=="S"){
			Straightobj=ForestStraight[Tracknumber-1].gameObject;}
			if(Tracknumber>ForestLeft.Length && Tracktype=="L")
			{Tracknumber=ForestLeft.Length;}
					if(ForestLeft.Length>0 && Tracktype=="L"){
					Leftobj=ForestLeft[Tracknumber-1].gameObject;		}
			if(Tracknumber>ForestRight.Length && Tracktype=="R")
			{Tracknumber=ForestRight.Length;}
			if(ForestRight.Length>0 && Tracktype=="R"){
			Rightobj=ForestRight[Tracknumber-1].gameObject;}
			if(Tracktype=="SJ")
			{
				if(Tracknumber>ForestStraightjoint.Length)
				{
				Tracknumber=ForestStraightjoint.Length;}
				if(ForestStraightjoint.Length>0){
				Jointobj=ForestStraightjoint[Tracknumber-1];}
			}
			if(Tracktype=="RJ")
			{
				if(Tracknumber>ForestRightjoint.Length)
				{
				Tracknumber=ForestRightjoint.Length;}
				if(ForestRightjoint.Length>0){
				Jointobj=ForestRightjoint[Tracknumber-1];}
			}
			if(Tracktype=="LJ")
			{
				if(Tracknumber>ForestLeftjoint.Length)
				{
				Tracknumber=ForestLeftjoint.Length;}
				if(ForestLeftjoint.Length>0){
				Jointobj=ForestLeftjoint[Tracknumber-1];}
			}
			break;
			
			case 5:
			if(Tracknumber>SnowStraight.Length && Tracktype=="S")
			{Tracknumber=SnowStraight.Length;}
			if(SnowStraight.Length>0 && Tracktype=="S"){
			Straightobj=SnowStraight[Tracknumber-1].gameObject;}
			if(Tracknumber>SnowLeft.Length && Tracktype=="L")
			{Tracknumber=SnowLeft.Length;}
			if(SnowLeft.Length>0 && Tracktype=="L"){
			
					Leftobj=SnowLeft[Tracknumber-1].gameObject;		}
			if(Tracknumber>SnowRight.Length && Tracktype=="R")
			{Tracknumber=SnowRight.Length;}
			if(SnowRight.Length>0 && Tracktype=="R"){
			Rightobj=SnowRight[Tracknumber-1].gameObject;}
			if(Tracktype=="SJ")
			{
				if(Tracknumber>SnowStraightjoint.Length)
				{
				Tracknumber=SnowStraightjoint.Length;}
				if(SnowStraightjoint.Length>0){
				Jointobj=SnowStraightjoint[Tracknumber-1];}
			}
			if(Tracktype=="RJ")
			{
				if(Tracknumber>SnowRightjoint.Length)
				{
				Tracknumber=SnowRightjoint.Length;}
				if(SnowRightjoint.Length>0){
				Jointobj=SnowRightjoint[Tracknumber-1];}
			}
			if(Tracktype=="LJ")
			{
				if(Tracknumber>SnowLeftjoint.Length)
				{
				Tracknumber=SnowLeftjoint.Length;}
				if(SnowLeftjoint.Length>0){
				Jointobj=SnowLeftjoint[Tracknumber-1];}
			}
			break;
		}
	}
	
	/// <summary>
	/// Set by Checkpathnow when the piece being left is a joint; CheckTracks reads it to keep one
	/// extra piece visible, then clears it.
	/// </summary>
	bool Isjoint=false;
	
	void LateUpdate()
	{
	}
	
	/// <summary>
	/// Advances along the loop. The piece at Trackindex is the one being left, and the next piece
	/// in Pathcreated is moved to its Attachposition and activated.
	/// </summary>
	public void Checkpathnow()
	{ 
		
		// Turns off the Attachtrack collider of the piece being left and records whether that
		// piece is a joint, judged by the J in its name.
		if(((GameObject)Pathcreated[Trackindex]).transform.FindChild("Attachtrack")){
		((GameObject)Pathcreated[Trackindex]).transform.FindChild("Attachtrack").GetComponent<Collider>().enabled=false;
		if(((GameObject)Pathcreated[Trackindex]).name.Contains("J"))
		{
			Isjoint=true;
		}}
		Addposition=((GameObject)Pathcreated[Trackindex]).transform.FindChild("Attachposition").transform.position;
		// With 4 pieces, index 3 wraps to 0, so the first piece is reused after the last.
		if(Trackindex<Pathcreated.Count-1)
			Trackindex+=1;
		else
			Trackindex=0;
		
		Pathcreated[Trackindex].transform.position=Addposition;
		Pathcreated[Trackindex].SetActive(true);
		if(Pathcreated[Trackindex].transform.FindChild("Attachtrack"))
		{
			// The new piece's Attachtrack collider stays off until Enablenow turns it on three
			// seconds later.
			Pathcreated[Trackindex].transform.FindChild("Attachtrack").GetComponent<Collider>().enabled=false;
			StartCoroutine(Enablenow(Pathcreated[Trackindex].transform.FindChild("Attachtrack").gameObject));
		}else{
			// A piece without Attachtrack is passed over at once: the recursive call places the
			// piece after it as well, and this call then continues with the Trackindex that the
			// inner call left.
			Checkpathnow();
		}
		
		// With more than two pieces, CheckTracks gets the index before Trackindex (the last index
		// when Trackindex is 0), and the player's reference moves to the new piece's Attachtrack.
		if(Pathcreated.Count>2)
		{
			if(Trackindex!=0)
			{
			CheckTracks(Trackindex-1);
			
			Playercontrols.Mee._Collsionref.Attachtrackobj=Pathcreated[Trackindex].transform.FindChild("Attachtrack").gameObject;
			}
			else
			{			
				CheckTracks(Pathcreated.Count-1);
				
				Playercontrols.Mee._Collsionref.Attachtrackobj=Pathcreated[Trackindex].transform.FindChild("Attachtrack").gameObject;
			}
			
		}
	}
	
	/// <summary>
	/// Started by Checkpathnow for each newly placed piece; waits three seconds, then turns the
	/// given collider back on.
	/// </summary>
	IEnumerator Enablenow(GameObject obj)
	{
		yield return new WaitForSeconds(3f);
		obj.GetComponent<Collider>().enabled=true;
	}
	
	/// <summary>
	/// Keeps the piece at PresentIndex and the one after it active and deactivates the rest. When
	/// Isjoint is set, the piece before PresentIndex also stays active. For example, with 5 pieces
	/// and PresentIndex 2, pieces 2 and 3 stay on, plus piece 1 if Isjoint is set.
	/// </summary>
	void CheckTracks(int PresentIndex)
	{
		if(PresentIndex==0)
		{
			for(int i=0;i<Pathcreated.Count;i++)
			{
				if(i==PresentIndex || i==PresentIndex+1)
				{
					Pathcreated[i].SetActive(true);
				}else{
					if(Isjoint && i==PresentIndex-1)
					{
					Pathcreated[i].SetActive(true);
					}else{
					Pathcreated[i].SetActive(false);
					}
				}
				if(Isjoint)
				{
					// Before piece 0 comes the last piece.
					Pathcreated [Pathcreated.Count - 1].SetActive (true);
						
				}
			}
		}
		
		else if(PresentIndex<Pathcreated.Count-1)
		{
			for(int i=0;i<Pathcreated.Count;i++)
			{
				if(i==PresentIndex || i==PresentIndex+1)
				{
					Pathcreated[i].SetActive(true);
				}else{
					if(Isjoint && i==PresentIndex-1)
					{
					Pathcreated[i].SetActive(true);
					}else{
					Pathcreated[i].SetActive(false);
					}
				}
				if(Isjoint)
				{
					// Runs on every pass, so the piece behind stays active whatever order the loop
					// visits pieces in.
					Pathcreated [PresentIndex - 1].SetActive (true);
						
				}
			}
		}
		
		else if(PresentIndex==Pathcreated.Count-1)
		{
			for(int i=0;i<Pathcreated.Count;i++)
			{
				
				// At the last index the following piece is 0, so piece 0 and the last piece stay
				// on. With 5 pieces and Isjoint set, piece 3 stays on as well.
				if(i==0 || i==Pathcreated.Count-1)
				{
					Pathcreated[i].SetActive(true);
				}else{
					if(Isjoint && i==PresentIndex-1)
					{
					Pathcreated[i].SetActive(true);
					}else{
					Pathcreated[i].SetActive(false);
					}
				}
				if(Isjoint)
				{
					Pathcreated [PresentIndex - 1].SetActive (true);
						
				}
			}
		}
		// Cleared so that only a later Checkpathnow that leaves a joint keeps the extra piece
		// visible again.
		Isjoint=false;
	}
	
	/// <summary>
	/// Calls ResetAI on every AIreferences component found under the piece at the given index.
	/// </summary>
	void ResetAIvehicles(int Tracknumber)
	{
		if(Pathcreated[Tracknumber].transform.GetComponentsInChildren<AIreferences>().Length>0)
		{
			AIreferences[] AIrefs=new AIreferences[Pathcreated[Tracknumber].transform.GetComponentsInChildren<AIreferences>().Length];
			AIrefs=Pathcreated[Tracknumber].transform.GetComponentsInChildren<AIreferences>();
			for(int i=0;i<AIrefs.Length;i++)
			{
				AIrefs[i].ResetAI();
			}
		}
		
	}
	
	/// <summary>
	/// Scans every piece created so far and adds the first AIreferences found under each one to
	/// _AllAIref, once.
	/// </summary>
	void CheckallAIref()
	{
		for(int i=0;i<Pathcreated.Count;i++)
		{
			// GetComponentInChildren without arguments skips inactive objects; Start calls this
			// scan after adding each new piece and before deactivating it.
			if(Pathcreated[i].GetComponentInChildren<AIreferences>() && !_AllAIref.Contains(Pathcreated[i].GetComponentInChildren<AIreferences>()))
			{
				_AllAIref.Add(Pathcreated[i].GetComponentInChildren<AIreferences>());
			}
		}
	}
}
