/*
 * Spins a bird around its parent's pivot until a ball hits it, then shows the dead sprite, drops
 * it under physics and reloads the level after a short countdown.
 */
using UnityEngine;

public class BirdControllerCircle : MonoBehaviour
{

	public GameObject birdAnimation;
	public Sprite deadBird;
	bool rotating = true;
	public Animation curtain;
	public float rotationalSpeed = 1.0f;
	float time = 1.0f;

	void Update()
	{
		if (Time.timeScale > 0.0f)
		{
			if (rotating)
			{
				transform.parent.Rotate(0.0f, 0.0f, -rotationalSpeed);                        //бонус повороты
			}
			// time only falls after a hit sets it to 0.3; at 0.1 per second the curtain window
			// comes after 1 s and the reload after 2.2 s.
			if (time <= 0.3f)
			{
				time -= 0.1f * Time.deltaTime;
			}
			if ((time <= 0.2f) && (time >= 0.19f))
			{
				curtain.Play("CurtainClosure");
			}
			if (time <= 0.08f)
			{
				Application.LoadLevel(Application.loadedLevel);
			}
		}
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.gameObject.tag == "Ball")
		{
			rotating = false;
			birdAnimation.GetComponent<SpriteRenderer>().sprite = deadBird;
			if (PlayerPrefs.GetInt("SoundBoolean") == 0)
			{
				gameObject.GetComponent<AudioSource>().Play();
			}
			gameObject.GetComponent<BoxCollider2D>().enabled = false;
			gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
			gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 100));
			time = 0.3f;
		}

	}
}
