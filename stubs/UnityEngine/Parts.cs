// Stand-in for the Unity engine (not the engine itself): the parts the scripts use. Nothing is drawn
// and nothing is heard: a sound or an animation is printed as one line. Colliders only report
// overlaps (triggers); there is no collision response, so falling balls pass through drawn lines.
using System;

namespace UnityEngine
{
	// Blank art.
	public class Sprite : Object
	{
	}

	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class LineRenderer : Renderer
	{
		public bool useWorldSpace;
		public float startWidth, endWidth;
		public Color startColor, endColor;
		Vector3[] positions = new Vector3[0];

		public int positionCount
		{
			get { return positions.Length; }
		}

		public void SetVertexCount(int count)
		{
			Array.Resize(ref positions, count);
		}

		public void SetWidth(float start, float end)
		{
			startWidth = start;
			endWidth = end;
		}

		public void SetColors(Color start, Color end)
		{
			startColor = start;
			endColor = end;
		}

		public void SetPosition(int index, Vector3 position)
		{
			positions[index] = position;
		}

		public Vector3 GetPosition(int index)
		{
			return positions[index];
		}
	}

	public abstract class Collider2D : Component
	{
		// How far a world point lies outside the collider, 0 inside.
		internal abstract float Distance(Vector2 point);
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		internal override float Distance(Vector2 point)
		{
			Vector3 local = Transform.Turn(point - transform.position, -transform.rotation.eulerAngles.z);
			float dx = Math.Max(0f, Math.Abs(local.x) - size.x / 2f), dy = Math.Max(0f, Math.Abs(local.y) - size.y / 2f);
			return (float)Math.Sqrt(dx * dx + dy * dy);
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override float Distance(Vector2 point)
		{
			return Math.Max(0f, Vector2.Distance(point, transform.position) - radius);
		}
	}

	// Plain physics: gravity on a non-kinematic body, and its velocity.
	public class Rigidbody2D : Component
	{
		public bool isKinematic;
		public float mass = 1f;
		public Vector2 velocity;

		public void AddForce(Vector2 force)
		{
			velocity = velocity + force * (0.02f / mass);
		}
	}

	public class AudioSource : Component
	{
		public void Play()
		{
			Console.WriteLine("sound: " + gameObject.name);
		}
	}

	public class Animation : Component
	{
		string playing;

		// Playing the clip that already plays does not start it again.
		public bool Play(string animation)
		{
			if (playing != animation)
			{
				playing = animation;
				Console.WriteLine("animation: " + animation + " on " + gameObject.name);
			}
			return true;
		}
	}

	// Orthographic, 100 pixels a unit, an 800x600 screen centred on the camera.
	public class Camera : Component
	{
		public static Camera main
		{
			get
			{
				GameObject found = Engine.objects.Find(obj => obj.activeInHierarchy && obj.GetComponent<Camera>() != null);
				return found == null ? null : found.GetComponent<Camera>();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 at = transform.position;
			return new Vector3(at.x + (position.x - 400f) / 100f, at.y + (position.y - 300f) / 100f, at.z + position.z);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}
}
