/*
 * Undoes PauseButton on release: re-enables its sprite and collider, hides the pause controls
 * including this button itself, and sets timeScale back to 1.
 */
using UnityEngine;

public class SmallPlayButton : MonoBehaviour
{

	public GameObject restartButton, pauseButton, menuButton, blackLine;

	void OnMouseUp()
	{
		if (PlayerPrefs.GetInt("SoundBoolean") == 0)
		{
			gameObject.GetComponent<AudioSource>().Play();
		}
		pauseButton.GetComponent<SpriteRenderer>().enabled = true;
		pauseButton.GetComponent<CircleCollider2D>().enabled = true;
		restartButton.SetActive(false);
		gameObject.SetActive(false);
		menuButton.SetActive(false);
		blackLine.SetActive(false);
		Time.timeScale = 1.0f;
	}
}
