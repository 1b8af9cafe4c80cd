using UnityEngine;

public class Skidmarks : MonoBehaviour
{
	private int indexShift; //An index for our array of mark segments
	private int numMarks; //Total number of nonempty Mark segments in our array
	private markSection[] skidmarks; //Our array of mark segments
	private bool updated; //Set whenever we update a mark structure
	public bool skidmake;
    public int maxMarks = 1024; //Maximum number of high res mark segments
    public float markWidth = 0.275f; //Determines how wide tire skid marks are
    public float groundOffset = 0.02f; //Determines height off ground of marks
    public float minDistance = 0.1f; //Minimum distance a car must travel in one frame before emitting marks

    void Start()
    //Called when the object levels in to the scene
    //Resets this object's position to zero
    {
		// Mark positions are world coordinates used as mesh vertices, so the object is kept at the
		// origin.
		if (transform.position != new Vector3(0, 0, 0)) transform.position = new Vector3(0, 0, 0);
    }

    void Awake()
    //Called as the object loads in
    //Initializes our marks array and itself as a mesh
    {
        skidmarks = new markSection[maxMarks];
        for (int i = 0; i < maxMarks; i++) skidmarks[i] = new markSection();
        //Initializing the object as a mesh  
		if (GetComponent<MeshFilter>().mesh == null) 
			GetComponent<MeshFilter>().mesh = new Mesh();
    }

	public int AddSkidMark(Vector3 pos, Vector3 normal, float intensity, int lastIndex)
	{
		if (intensity > 1.0f) intensity = 1.0f;
		// -1 means no mark was made. Passing -1 as lastIndex starts a new strip.
		if (intensity < 0.0f) return -1;

		// The marks form a ring buffer: once maxMarks marks exist, the oldest slot is reused. With
		// 1024, mark 1030 goes to slot 6.
		markSection curr = skidmarks[numMarks % maxMarks];
		curr.pos = pos + normal * groundOffset;
		curr.normal = normal;
		curr.intensity = intensity;
		curr.lastIndex = lastIndex;

		if (lastIndex != -1)
		{
			
			markSection last = skidmarks[lastIndex % maxMarks];
			Vector3 dir = curr.pos - last.pos;

			//Calculating Binormal (Cross of dir and normal)
			Vector3 Binormal = Vector3.Cross(dir, normal).normalized;

			//Calculating Binormals(for each section)
			curr.posl = curr.pos + (Binormal * markWidth / 2);
			curr.posr = curr.pos - (Binormal * markWidth / 2);
			curr.tangent = new Vector4(Binormal.x, Binormal.y, Binormal.z, 1);

			// The first segment of a strip has no predecessor, so its edges take the second
			// segment's direction.
			if (last.lastIndex == -1)
			{
				last.tangent = curr.tangent;
				last.posl = last.pos + (Binormal * markWidth / 2);
				last.posr = last.pos - (Binormal * markWidth / 2);
			}
		}
		numMarks++;
		updated = true;

		// This returns the running count, not the slot. Pass it back as lastIndex to continue the
		// strip.
		return (numMarks - 1);
	}

    private class markSection //Section of high resolution skidmarks
    {
        public Vector3 pos = Vector3.zero; //Position
        public Vector3 normal = Vector3.zero; //Normal
        public Vector4 tangent = Vector4.zero; //Tangent
        public Vector3 posl = Vector3.zero; //Left position point for extrusion
        public Vector3 posr = Vector3.zero; //Right position point for extrusion
        public float intensity; //Darkness of mark
        public int lastIndex; //Previous segment
    }
}
