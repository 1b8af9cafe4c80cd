using UnityEngine;

/// <summary>Plays the sign-in button's sound or the plain click.</summary>
public class ButtonSounds : MonoBehaviour
{
	public static ButtonSounds obj;
	public AudioClip Clicksound, Gplussound;

	void Awake()
	{
		obj = this;
	}

	public void PlayGplusSound(bool Isgplus)
	{
		GetComponent<AudioSource>().clip = Isgplus ? Gplussound : Clicksound;
		GetComponent<AudioSource>().Play();
	}
}
