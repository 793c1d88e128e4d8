/*
 * Clicking this object destroys its parent, and so itself, unless the game is paused.
 */
using UnityEngine;

public class LineRemoval : MonoBehaviour
{
	public Transform p;

	void OnMouseDown()
	{
		if (Time.timeScale > 0.0f)
		{
			p = transform.parent;
			Destroy(p.gameObject);
		}
	}
}
