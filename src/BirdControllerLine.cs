/*
 * Moves a bird back and forth between two markers, facing its path, until a ball hits it; the hit
 * then stops the stepping, drops the bird under physics and counts down to closing the curtain and
 * reloading the level.
 */
using UnityEngine;

public class BirdControllerLine : MonoBehaviour
{

	public float speed = 1.0f;
	public GameObject marker1, marker2, bird;
	public Vector3 v_diff;         //Некое значение-расстояние между 2мя точками            
	public float atan2;             //Вычисление угла
	GameObject target;
	public GameObject birdAnimation;
	public Sprite deadBird;
	public Animation curtain;
	float time = 1.0f;


	void Start()
	{
		target = marker1;
	}
	void Update()
	{
		// The order of these two checks makes the target alternate: at marker1 it becomes marker2,
		// and at marker2 it becomes marker1. A hit bird targets itself and so stops stepping.
		if (target != gameObject && Vector3.Distance(gameObject.transform.position, target.transform.position) < 0.5f)
		{
			target = marker1;
		}
		if (target != gameObject && Vector3.Distance(gameObject.transform.position, target.transform.position) < 0.5f)
		{
			target = marker2;
		}
		// The heading is measured from bird rather than this object, and its angle in radians is
		// turned into degrees for the z rotation below.
		v_diff = target.transform.position - bird.transform.position;
		atan2 = Mathf.Atan2(v_diff.y, v_diff.x);
		if (Time.timeScale > 0.0f)
		{
			// Each axis steps by speed per frame, unscaled by time, so the bird moves diagonally
			// until one coordinate matches the target's and then along the other axis.
			if (gameObject.transform.position.x < target.transform.position.x)
			{
				gameObject.transform.position = new Vector3(transform.position.x + speed, transform.position.y, transform.position.z);
				gameObject.transform.rotation = Quaternion.Euler(0.0f, 0.0f, atan2 * Mathf.Rad2Deg);
			}

			if (gameObject.transform.position.x > target.transform.position.x)
			{
				gameObject.transform.position = new Vector3(transform.position.x - speed, transform.position.y, transform.position.z);
				// Moving left, the 180° turn about x mirrors the sprite and the angle is negated
				// to match; e.g. a target up and to the left gives atan2 of 135°, so z becomes
				// -135.
				gameObject.transform.rotation = Quaternion.Euler(180.0f, 0.0f, -atan2 * Mathf.Rad2Deg);
			}
			if (gameObject.transform.position.y < target.transform.position.y)
			{
				gameObject.transform.position = new Vector3(transform.position.x, transform.position.y + speed, transform.position.z);
			}

			if (gameObject.transform.position.y > target.transform.position.y)
			{
				gameObject.transform.position = new Vector3(transform.position.x, transform.position.y - speed, transform.position.z);
			}
		}
		// This countdown sits outside the pause check, but Time.deltaTime is zero while timeScale
		// is zero, so it still halts during pause.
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

	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.gameObject.tag == "Ball")
		{
			target = gameObject;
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
