/*
 * A MonoBehaviour holding drift move points and a drift time; its methods are empty.
 */
using UnityEngine;

public class Cardrifting : MonoBehaviour
{
	public GameObject[] Movepoints;

	public float Timetodrift = 5f;

	private void Start()
	{
	}

	private void Update()
	{
	}

	private void Makecardrift()
	{
	}
}
