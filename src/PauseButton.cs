/*
 * Pauses on release: hides this button's sprite and collider rather than deactivating it, so
 * SmallPlayButton can restore them, shows the pause controls and sets timeScale to zero.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour
{

	public GameObject restartButton, smallPlayButton, menuButton, blackLine;

	void OnMouseUp()
	{
		if (PlayerPrefs.GetInt("SoundBoolean") == 0)
		{
			gameObject.GetComponent<AudioSource>().Play();
		}
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
		gameObject.GetComponent<CircleCollider2D>().enabled = false;
		restartButton.SetActive(true);
		smallPlayButton.SetActive(true);
		menuButton.SetActive(true);
		blackLine.SetActive(true);
		Time.timeScale = 0.0f;
	}
}
