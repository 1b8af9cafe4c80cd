/*
 * Shows a loading screen and starts loading the level named in the static Levelname. It picks a
 * random background and animates a dotted "Loading" text while it waits.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
    public GameObject[] LoadingBg;
    public TextMesh Textobj;
    public static string Levelname= string.Empty;
    // Use this for initialization
    void Start()
    {
        // Reset here so a paused previous scene cannot freeze WaitForSeconds.
        Time.timeScale = 1;
        for (int i = 0; i < LoadingBg.Length; i++)
        {
            LoadingBg[i].SetActive(false);
        }

        int _val = Random.Range(0, LoadingBg.Length);
        // The index is clamped to 1, so only the first two backgrounds can ever be shown.
        if (_val > 1)
        {
            _val = 1;
        }
        LoadingBg[_val].SetActive(true);
        StopAllCoroutines();
        CancelInvoke();
        StartCoroutine(Loadingtext());
        Loadnow();
    }
    void Loadnow()
    {
        // If Levelname is empty, the screen just keeps animating.
        if (Levelname != string.Empty)
        {
        Application.LoadLevel(string.Empty+ Levelname);
        }
    }

    IEnumerator Loadingtext()
    {
        Textobj.text = "Loading...";
        yield return new WaitForSeconds(0.25f);
        Textobj.text = "Loading..";
        yield return new WaitForSeconds(0.25f);
        Textobj.text = "Loading...";
        yield return new WaitForSeconds(0.25f);
		
		// Restarts itself, so the text cycles every 0.75 s until the scene changes.
		StartCoroutine(Loadingtext());

    }
}
