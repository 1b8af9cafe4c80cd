/*
 * Plays a lob. Bomb rises 5 local units in half of lobTime with an ease-out, then drops 5 units in
 * the second half. Meanwhile this object moves linearly to (0,0,5) over the full lobTime.
 */
using UnityEngine;

public class demo : MonoBehaviour
{
	public GameObject Bomb;

	private float lobTime = 3f;

	private void Start()
	{
		Vector3 position = new Vector3(0f, 0f, 5f);
		iTween.MoveBy(this.Bomb.gameObject, iTween.Hash(new object[]
		{
			"y",
			5,
			"time",
			this.lobTime / 2f,
			"islocal",
			true,
			"easeType",
			iTween.EaseType.easeOutQuad
		}));
		// The delay equals the rise time: with lobTime 3, the rise runs from 0 to 1.5 s and the
		// fall from 1.5 to 3 s.
		iTween.MoveBy(this.Bomb.gameObject, iTween.Hash(new object[]
		{
			"y",
			-5,
			"time",
			this.lobTime / 2f,
			"delay",
			this.lobTime / 2f,
			"islocal",
			true,
			"easeType",
			iTween.EaseType.easeInCubic
		}));
		iTween.MoveTo(base.gameObject, iTween.Hash(new object[]
		{
			"position",
			position,
			"time",
			this.lobTime,
			"easeType",
			iTween.EaseType.linear
		}));
	}

	private void Update()
	{
	}
}
