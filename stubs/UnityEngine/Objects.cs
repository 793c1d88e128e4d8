// Stand-in for the Unity engine (not the engine itself): objects, components, transforms and the
// messages that Unity sends to scripts by name.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// Takes effect at the end of the frame; a GameObject's children go with it.
		public static void Destroy(Object obj)
		{
			Engine.toDestroy.Add(obj);
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.tag = original.tag;
			copy.SetActive(original.activeSelf);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component component in original.components)
			{
				if (!(component is Transform))
				{
					copy.Attach(component.Clone());
				}
			}
			return copy;
		}

		// As in Unity, a destroyed object counts as false.
		public static implicit operator bool(Object obj)
		{
			return obj != null && !obj.destroyed;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Attach(new T());
		}

		internal Component Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			component.SendMessage("Awake");
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return null;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		// The first active object of that name, or null.
		public static GameObject Find(string name)
		{
			return Engine.objects.Find(obj => obj.name == name && obj.activeInHierarchy);
		}

		// Calls the method of that name, private or public, on each script of this object.
		internal void SendMessage(string methodName, params object[] args)
		{
			foreach (Component component in components.ToArray())
			{
				component.SendMessage(methodName, args);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public bool enabled = true;
		internal bool started;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal void SendMessage(string methodName, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
			{
				method.Invoke(this, args);
			}
		}

		internal Component Clone()
		{
			Component copy = (Component)MemberwiseClone();
			copy.started = false;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
	}

	// Position and angle about z, local to the parent; the world values go through the parents.
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;

		// Setting the parent keeps the world position and angle.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				parentTransform = value;
				position = worldPosition;
				rotation = worldRotation;
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + Turn(localPosition, parent.rotation.eulerAngles.z); }
			set { localPosition = parent == null ? value : Turn(value - parent.position, -parent.rotation.eulerAngles.z); }
		}

		public Quaternion rotation
		{
			get
			{
				Quaternion world = localRotation;
				if (parent != null)
				{
					world.eulerAngles.z += parent.rotation.eulerAngles.z;
				}
				return world;
			}
			set
			{
				localRotation = value;
				if (parent != null)
				{
					localRotation.eulerAngles.z -= parent.rotation.eulerAngles.z;
				}
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation.eulerAngles += new Vector3(xAngle, yAngle, zAngle);
		}

		// v turned by degrees about z.
		internal static Vector3 Turn(Vector3 v, float degrees)
		{
			float radians = degrees * Mathf.Deg2Rad;
			float cos = Mathf.Cos(radians), sin = Mathf.Sin(radians);
			return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
		}
	}
}
