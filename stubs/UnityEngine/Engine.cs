// Stand-in for the Unity engine (not the engine itself): the frame loop, time, pointer input, plain
// physics, scene loads, PlayerPrefs and the log. The host registers the scenes and steps the frames.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		// The host's builder for each scene index.
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static int loadedScene, pendingScene = -1;
		static GameObject pressed;
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static readonly MainThreadContext mainThread = new MainThreadContext();

		public static IReadOnlyList<GameObject> sceneObjects
		{
			get { return objects; }
		}

		// Drops every object and builds the scene at once, on the main thread.
		public static void Load(int index)
		{
			SynchronizationContext.SetSynchronizationContext(mainThread);
			objects.Clear();
			toDestroy.Clear();
			touching.Clear();
			pressed = null;
			loadedScene = index;
			pendingScene = -1;
			Console.WriteLine("scene loaded: " + index);
			scenes[index]();
		}

		// Keeps an object out of the scene, for Instantiate only.
		public static void MakePrefab(GameObject prefab)
		{
			objects.Remove(prefab);
		}

		// One frame: pointer, mouse messages, Start/Update, what was posted to the main thread, physics,
		// destroys, a pending scene load.
		public static void Step()
		{
			Input.NextFrame();
			if (Input.GetMouseButtonDown(0))
			{
				pressed = UnderPointer();
				pressed?.SendMessage("OnMouseDown");
			}
			else if (Input.GetMouseButtonUp(0) && pressed)
			{
				pressed.SendMessage("OnMouseUp");
				pressed = null;
			}
			foreach (GameObject obj in objects.ToArray())
			{
				foreach (MonoBehaviour script in obj.components.OfType<MonoBehaviour>().ToArray())
				{
					if (obj.activeInHierarchy && script.enabled)
					{
						if (!script.started)
						{
							script.started = true;
							script.SendMessage("Start");
						}
						script.SendMessage("Update");
					}
				}
			}
			mainThread.Run();
			Physics();
			foreach (Object obj in toDestroy)
			{
				obj.destroyed = true;
				(obj as Component)?.gameObject.components.Remove((Component)obj);
			}
			toDestroy.Clear();
			objects.RemoveAll(IsDestroyed);
			if (pendingScene >= 0)
			{
				Load(pendingScene);
			}
		}

		static bool IsDestroyed(GameObject obj)
		{
			Transform parent = obj.transform.parent;
			obj.destroyed |= parent != null && IsDestroyed(parent.gameObject);
			return obj.destroyed;
		}

		// The topmost enabled collider under the pointer: nearest the camera, then the newest.
		static GameObject UnderPointer()
		{
			Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			GameObject top = null;
			foreach (Collider2D collider in Colliders())
			{
				if (collider.Distance(point) <= 0f && (top == null || collider.transform.position.z <= top.transform.position.z))
				{
					top = collider.gameObject;
				}
			}
			return top;
		}

		static List<Collider2D> Colliders()
		{
			return objects.Where(obj => obj.activeInHierarchy).SelectMany(obj => obj.components.OfType<Collider2D>()).Where(collider => collider.enabled).ToList();
		}

		// Gravity and velocity, then OnTriggerEnter2D to both objects the first frame a circle overlaps
		// another collider.
		static void Physics()
		{
			foreach (Rigidbody2D body in objects.Where(obj => obj.activeInHierarchy).Select(obj => obj.GetComponent<Rigidbody2D>()))
			{
				if (body != null && !body.isKinematic)
				{
					body.velocity.y -= 9.81f * Time.deltaTime;
					body.transform.position = body.transform.position + (Vector3)(body.velocity * Time.deltaTime);
				}
			}
			List<Collider2D> colliders = Colliders();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					CircleCollider2D circle = a as CircleCollider2D ?? b as CircleCollider2D;
					Collider2D other = circle == a ? b : a;
					if (circle == null || a.gameObject == b.gameObject || other.Distance(circle.transform.position) >= circle.radius)
					{
						continue;
					}
					now.Add((a, b));
					if (!touching.Contains((a, b)))
					{
						a.gameObject.SendMessage("OnTriggerEnter2D", b);
						b.gameObject.SendMessage("OnTriggerEnter2D", a);
					}
				}
			}
			touching = now;
		}
	}

	// What other threads post to the main thread, run once a frame after Update.
	class MainThreadContext : SynchronizationContext
	{
		readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();

		public override void Post(SendOrPostCallback callback, object state)
		{
			posted.Enqueue(() => callback(state));
		}

		internal void Run()
		{
			while (posted.TryDequeue(out Action action))
			{
				action();
			}
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;

		public static float deltaTime
		{
			get { return timeScale / 60f; }
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition { get; private set; }
		static Vector3 nextPosition;
		static bool held, wasHeld, nextHeld;

		// The pointer in screen pixels for the next frame.
		public static void SetPointer(float x, float y, bool pressed)
		{
			nextPosition = new Vector3(x, y, 0f);
			nextHeld = pressed;
		}

		internal static void NextFrame()
		{
			mousePosition = nextPosition;
			wasHeld = held;
			held = nextHeld;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return held && !wasHeld;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return !held && wasHeld;
		}

		public static bool GetMouseButton(int button)
		{
			return held;
		}
	}

	// Ints kept in a small text file under the user's application-data folder.
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;

		static string FilePath
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity-stand-in", "playerprefs.txt"); }
		}

		static Dictionary<string, int> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, int>();
					if (File.Exists(FilePath))
					{
						foreach (string[] pair in File.ReadAllLines(FilePath).Select(line => line.Split('=')))
						{
							values[pair[0]] = int.Parse(pair[1]);
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key)
		{
			return Values.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllLines(FilePath, Values.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public static class Application
	{
		public static int loadedLevel
		{
			get { return Engine.loadedScene; }
		}

		public static void LoadLevel(int index)
		{
			SceneManagement.SceneManager.LoadScene(index);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("error: " + message);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	// The load happens at the end of the frame.
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex)
		{
			Engine.pendingScene = sceneBuildIndex;
		}

		public static Scene GetActiveScene()
		{
			return new Scene { buildIndex = Engine.loadedScene };
		}
	}
}
