/*
 * Cycles three lights so that one is on at a time, in the order L1, L2, L3 and back. Each step
 * schedules the next after gap seconds, starting from Start.
 */
using UnityEngine;

public class coplight : MonoBehaviour
{
	public GameObject L1;

	public GameObject L2;

	public GameObject L3;

	public float gap = 0.1f;

	private void Start()
	{
		this.fisrtEnable();
	}

	private void fisrtEnable()
	{
		this.L1.SetActive(true);
		this.L3.SetActive(false);
		this.L2.SetActive(false);
		// Invoke looks the method up by its name string, so renaming a step method silently breaks
		// the cycle.
		base.Invoke("secondeEnabel", this.gap);
	}

	private void secondeEnabel()
	{
		this.L1.SetActive(false);
		this.L3.SetActive(false);
		this.L2.SetActive(true);
		base.Invoke("thirdeEnabel", this.gap);
	}

	private void thirdeEnabel()
	{
		this.L1.SetActive(false);
		this.L3.SetActive(true);
		this.L2.SetActive(false);
		base.Invoke("fisrtEnable", this.gap);
	}

	private void Update()
	{
	}
}
