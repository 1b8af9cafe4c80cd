/*
 * Shows and sells shield upgrade levels for the selected car. Levels for all cars live in one int
 * array of 20 under the SHIELDPOWER PlayerPrefs key, indexed by Carselected minus one. Start and
 * ShowShield light as many ShieldBar objects as the car's level. ShowShield also caches the car's
 * price list from SetpowerupsCost and shows the next price, or "Full" once the level reaches the
 * list length. AddShield uses the price list and index cached by ShowShield, so ShowShield must
 * run for the current car before AddShield.
 */
using UnityEngine;

public class UpgradeShield : MonoBehaviour
{
	public static UpgradeShield obj;

	public GameObject[] ShieldBar;

	public TextMesh ShieldCostText;

	private int[] ShieldCost;

	private int[] ShieldVal;

	private int index;

	private void Awake()
	{
		UpgradeShield.obj = this;
		for (int i = 0; i < this.ShieldBar.Length; i++)
		{
			this.ShieldBar[i].SetActive(false);
		}
	}

	private void Start()
	{
		// On first run the key is missing, so a default array of 20 zeros is written back to
		// create it.
		if (!PlayerPrefs.HasKey(StoreManager.SHIELDPOWER))
		{
			this.ShieldVal = PlayerPrefsX.GetIntArray(StoreManager.SHIELDPOWER, 0, 20);
			PlayerPrefsX.SetIntArray(StoreManager.SHIELDPOWER, this.ShieldVal);
		}
		else
		{
			this.ShieldVal = PlayerPrefsX.GetIntArray(StoreManager.SHIELDPOWER, 0, 20);
		}
		this.index = Playercontrols.Carselected - 1;
		// The car's stored level must not exceed ShieldBar.Length, or this loop indexes past the
		// bars.
		for (int i = 0; i < this.ShieldVal[this.index]; i++)
		{
			this.ShieldBar[i].SetActive(true);
		}
	}

	public void ShowShield()
	{
		for (int i = 0; i < this.ShieldBar.Length; i++)
		{
			this.ShieldBar[i].SetActive(false);
		}
		this.index = Playercontrols.Carselected - 1;
		this.ShieldVal = PlayerPrefsX.GetIntArray(StoreManager.SHIELDPOWER, 0, 20);
		for (int j = 0; j < this.ShieldVal[this.index]; j++)
		{
			this.ShieldBar[j].SetActive(true);
		}
		if (Menupage.obj.Totalcars[Playercontrols.Carselected - 1] != null)
		{
			this.ShieldCost = Menupage.obj.Totalcars[Playercontrols.Carselected - 1].GetComponent<SetpowerupsCost>().ShieldCost;
			if (this.ShieldVal[this.index] < this.ShieldCost.Length)
			{
				// The price shown is for the next level. With level 2 and five prices this shows
				// ShieldCost[2]; at level 5 it shows "Full".
				this.ShieldCostText.text = this.ShieldCost[this.ShieldVal[this.index]].ToString();
			}
			else
			{
				this.ShieldCostText.text = "Full";
			}
		}
	}

	public void AddShield()
	{
		// This is a hard cap of nine levels, whatever the price list length.
		if (this.ShieldCostText.text == "Full" || this.ShieldVal[this.index] >= 9)
		{
			return;
		}
		this.index = Playercontrols.Carselected - 1;
		// Coins are deducted only inside CHECK_COINS_AND_DEDUCT, and only when it succeeds is the
		// level raised and saved.
		if (this.ShieldVal[this.index] < 9 && StoreManager.CHECK_COINS_AND_DEDUCT(this.ShieldCost[this.ShieldVal[this.index]]))
		{
			this.ShieldVal[this.index]++;
			PlayerPrefsX.SetIntArray(StoreManager.SHIELDPOWER, this.ShieldVal);
			for (int i = 0; i < this.ShieldVal[this.index]; i++)
			{
				this.ShieldBar[i].SetActive(true);
			}
			UpgradePage.obj.ShowCoins();
		}
		else
		{
			UpgradePage.obj.ShowMsgText("YOU DON'T HAVE ENOUGH COINS");
		}
		// The price text is refreshed only when an object named "Car" plus the selected number
		// exists in the scene.
		if (GameObject.Find("Car" + Playercontrols.Carselected))
		{
			if (this.ShieldVal[this.index] < this.ShieldCost.Length)
			{
				this.ShieldCostText.text = this.ShieldCost[this.ShieldVal[this.index]].ToString();
			}
			else
			{
				this.ShieldCostText.text = "Full";
			}
		}
	}

	public int GetShieldValue()
	{
		this.index = Playercontrols.Carselected - 1;
		this.ShieldVal = PlayerPrefsX.GetIntArray(StoreManager.SHIELDPOWER, 0, 20);
		return this.ShieldVal[this.index];
	}

	private void Update()
	{
	}
}
