/*
 * Cycles which of three parts is active: the object named LeftSlider steps
 * part1→part3→part2→part1, RightSlider steps part1→part2→part3→part1, one step per press and
 * release.
 */
using UnityEngine;

public class SliderLR : MonoBehaviour
{
	public GameObject part1, part2, part3;
	/// <summary>
	/// Allows one step per release. Without it the checks would cascade, e.g. part1→part3,
	/// then part3→part2 in the same release.
	/// </summary>
	bool stepAllowed;

	void OnMouseDown()
	{
		if (PlayerPrefs.GetInt("SoundBoolean") == 0)
		{
			gameObject.GetComponent<AudioSource>().Play();
		}
		// The press tints the slider grey and arms one step; release restores white and performs
		// it.
		gameObject.GetComponent<SpriteRenderer>().color = new Color(0.6f, 0.6f, 0.6f, 1f);
		stepAllowed = true;
	}

	void OnMouseUp()
	{
		gameObject.GetComponent<SpriteRenderer>().color = Color.white;
		if (gameObject.name == "LeftSlider")
		{
			// Checks run in part order, so if more than one part is active only the first found is
			// switched; if none is, nothing changes.
			if ((part1.activeSelf) && (stepAllowed))
			{
				part1.SetActive(false);
				part3.SetActive(true);
				stepAllowed = false;
			}
			if ((part2.activeSelf) && (stepAllowed))
			{
				part2.SetActive(false);
				part1.SetActive(true);
				stepAllowed = false;
			}
			if ((part3.activeSelf) && (stepAllowed))
			{
				part3.SetActive(false);
				part2.SetActive(true);
				stepAllowed = false;
			}
		}
		if (gameObject.name == "RightSlider")
		{
			if ((part1.activeSelf) && (stepAllowed))
			{
				part1.SetActive(false);
				part2.SetActive(true);
				stepAllowed = false;
			}
			if ((part2.activeSelf) && (stepAllowed))
			{
				part2.SetActive(false);
				part3.SetActive(true);
				stepAllowed = false;
			}
			if ((part3.activeSelf) && (stepAllowed))
			{
				part3.SetActive(false);
				part1.SetActive(true);
				stepAllowed = false;
			}
		}

	}
}
