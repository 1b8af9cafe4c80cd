using UnityEngine;

/// <summary>
/// The main menu: the settings page, the way to the garage, and the sign-in buttons after a
/// sign-out.
/// </summary>
public class Premenu : MonoBehaviour
{
	public static Premenu obj;
	public GameObject Settingpage;

	void Awake()
	{
		obj = this;
	}

	void Start()
	{
		Time.timeScale = 1;
		Settingpage.SetActive(false);
	}

	public void ShowSettingPage()
	{
		Settingpage.SetActive(true);
	}

	public void HideSettingPage()
	{
		Settingpage.SetActive(false);
	}

	public void GotoLevel()
	{
		Loading.Levelname = "Upgradecar";
		Application.LoadLevel("Loading");
	}

	public void CheckGoogleSignOut()
	{
		if (!Prime31.PlayGameServices.isSignedIn())
		{
			AdsManager.mee.HideGplus();
		}
	}
}
