/*
 * Plays the start screen's open or close animation, chosen by this object's name, with a click
 * sound when sound is on.
 */
using UnityEngine;

public class SliderUD : MonoBehaviour
{

	public Animation startScreen;

	void OnMouseDown()
	{
		if (gameObject.name == "SliderUp")
		{
			if (PlayerPrefs.GetInt("SoundBoolean") == 0)
			{
				gameObject.GetComponent<AudioSource>().Play();
			}
			startScreen.Play("StartScreenOpen");
		}
		if (gameObject.name == "SliderDown")
		{
			if (PlayerPrefs.GetInt("SoundBoolean") == 0)
			{
				gameObject.GetComponent<AudioSource>().Play();
			}
			startScreen.Play("StartScreenClosure");
		}
	}
}
