using UnityEngine;

/// <summary>
/// Keeps spare coins; a coin taken by the magnet is counted by putting a spare one where it was
/// and collecting that.
/// </summary>
public class Poolmanager : MonoBehaviour
{
	public static Poolmanager Mee;
	public GameObject[] Coins;
	int Nextcoin;

	void Awake()
	{
		Mee = this;
	}

	public void Checkcoins(Vector3 Position, Vector3 Angles)
	{
		if (Coins.Length == 0)
		{
			return;
		}
		GameObject Coin = Coins[Nextcoin];
		Nextcoin = (Nextcoin + 1) % Coins.Length;
		Coin.SetActive(true);
		Coin.transform.position = Position;
		Coin.transform.eulerAngles = Angles;
		Coin.GetComponent<Disableit>().onCoinHit();
	}
}
