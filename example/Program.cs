// The start: does the engine's part and no more. Builds the scene named on the command line
// (default 0), runs its frames and takes one command a line from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		// Lets float.Parse read "0.5" with a dot on any machine, and makes the time scale and the
		// angle print with dots too.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scenes.Register();
		// Load builds the scene registered under that index at once; the Step then runs the first
		// frame, so scripts get Start before any command is read.
		Engine.Load(args.Length > 0 ? int.Parse(args[0]) : 0);
		Engine.Step();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			switch (words.FirstOrDefault())
			{
				case "down":
				case "move":
				case "up":
					// Down and move hold the button and up releases it. Input takes the change on
					// the next Step, which then sends OnMouseDown or OnMouseUp.
					Input.SetPointer(Number(words[1]), Number(words[2]), words[0] != "up");
					Engine.Step();
					break;
				case "wait":
					// Each frame stands for 1/60 s, so wait 0.5 runs about 30 frames.
					for (float time = 0f; time < Number(words[1]); time += 1f / 60f)
					{
						Engine.Step();
					}
					break;
				case "press":
					Press(words[1], words[2]);
					Engine.Step();
					break;
				case "scene":
					Engine.Load(int.Parse(words[1]));
					Engine.Step();
					break;
				case "show":
					Show();
					break;
				// A blank line has no first word and is ignored.
				case null:
					break;
				default:
					Console.WriteLine("commands: down X Y, move X Y, up X Y, wait S, press OBJECT METHOD, scene N, show");
					break;
			}
		}
	}

	static float Number(string text)
	{
		return float.Parse(text);
	}

	// A UI button's click: the public method of that name on the object's script, in this frame.
	static void Press(string objectName, string methodName)
	{
		GameObject obj = GameObject.Find(objectName);
		// Only the object's first script is searched for the method.
		MonoBehaviour script = obj == null ? null : obj.GetComponent<MonoBehaviour>();
		// GetMethod with no flags finds only public methods, so a private handler is reported as
		// missing.
		MethodInfo method = script == null ? null : script.GetType().GetMethod(methodName);
		if (method == null)
		{
			Console.WriteLine("no active " + objectName + " with a public " + methodName);
			return;
		}
		method.Invoke(script, null);
		Console.WriteLine("pressed " + objectName + "." + methodName);
	}

	// Each active object: name, position, angle, and what its parts show.
	static void Show()
	{
		Console.WriteLine("time scale " + Time.timeScale);
		foreach (GameObject obj in Engine.sceneObjects.Where(obj => obj.activeInHierarchy))
		{
			string parts = "";
			SpriteRenderer sprite = obj.GetComponent<SpriteRenderer>();
			if (sprite != null)
			{
				parts += sprite.enabled ? " sprite " + sprite.sprite.name + " " + sprite.color : " sprite off";
			}
			Text text = obj.GetComponent<Text>();
			if (text != null)
			{
				parts += " text " + text.text;
			}
			BoxCollider2D box = obj.GetComponent<BoxCollider2D>();
			if (box != null)
			{
				parts += " box " + box.size + (box.enabled ? "" : " off");
			}
			CircleCollider2D circle = obj.GetComponent<CircleCollider2D>();
			if (circle != null)
			{
				parts += " circle " + circle.radius + (circle.enabled ? "" : " off");
			}
			LineRenderer lineRenderer = obj.GetComponent<LineRenderer>();
			if (lineRenderer != null)
			{
				parts += " line " + lineRenderer.GetPosition(0) + " to " + lineRenderer.GetPosition(1) + (lineRenderer.material == null ? "" : " " + lineRenderer.material.name);
			}
			// Brings the angle into -180 to 180 even when z is negative or past 360. For 270, 810
			// % 360 = 90, and minus 180 gives -90. For -30, 510 % 360 = 150, and minus 180 gives
			// -30.
			float angle = (obj.transform.rotation.eulerAngles.z % 360f + 540f) % 360f - 180f;
			Console.WriteLine(obj.name + " " + obj.transform.position + " " + angle.ToString("0.#") + "°" + parts);
		}
	}
}
