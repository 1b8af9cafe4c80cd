using UnityEngine;

/// <summary>The back key shows the quit page; its buttons quit or hide it.</summary>
public class QuitPage : MonoBehaviour
{
	public static QuitPage obj;
	public GameObject Page;

	void Awake()
	{
		obj = this;
	}

	void Start()
	{
		Page.SetActive(false);
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Page.SetActive(true);
		}
	}

	public void QuitGame()
	{
		Application.Quit();
	}

	public void HideQuitPage()
	{
		Page.SetActive(false);
	}
}
