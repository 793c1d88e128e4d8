/*
 * Toggles the saved SoundBoolean setting, where 0 means sound on and the other scripts play audio
 * only then; PlayerPrefs returns 0 for an unset key, so sound starts on.
 */
using UnityEngine;

public class SoundButton : MonoBehaviour
{

	int numberOfTouch;
	float cooldown = 1.0f;
	void Start()
	{
		if (PlayerPrefs.GetInt("SoundBoolean") == 0)
		{
			numberOfTouch = 0;
			gameObject.GetComponent<SpriteRenderer>().color = Color.white;
		}
		// A stored value other than 0 or 1 leaves numberOfTouch at 0 and the colour unchanged.
		if (PlayerPrefs.GetInt("SoundBoolean") == 1)
		{
			numberOfTouch = 1;
			gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.1f);
		}
	}

	void OnMouseDown()
	{
		// cooldown is reset to 1 on each toggle and lowered by 0.1 per frame, so further taps
		// are ignored for about 10 frames.
		if (cooldown <= 0)
		{
			if (numberOfTouch == 0)
			{
				cooldown = 1.0f;
				numberOfTouch = 1;
				// The click is played only when switching sound off, before that setting is saved.
				gameObject.GetComponent<AudioSource>().Play();
				gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3f);
				PlayerPrefs.SetInt("SoundBoolean", 1);
				PlayerPrefs.Save();
			}
			else if (numberOfTouch == 1)
			{
				cooldown = 1.0f;
				numberOfTouch = 0;
				gameObject.GetComponent<SpriteRenderer>().color = Color.white;
				PlayerPrefs.SetInt("SoundBoolean", 0);
				PlayerPrefs.Save();
			}
		}

	}

	void Update()
	{
		if (cooldown >= 0)
		{
			cooldown -= 0.1f;
		}
	}
}
