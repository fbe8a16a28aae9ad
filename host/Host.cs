// The host's part of Unity: starts the house, runs frames, feeds a finger in (taps, presses and
// drags) and the tvOS remote's clicks, looks at objects and gizmos, and moves objects, as the screen and editor would.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using HedgehogTeam.EasyTouch;
using landaRia.Project;

namespace landaRia.Host
{
	public static class Host
	{
		/// <summary>Starts the house from an empty world and runs it until its start scenes have loaded.</summary>
		public static void Start(int seed = 0)
		{
			Player.Reset();
			EasyTouch.Reset();
			UnityEngine.Random.InitState(seed);
			House.Register();
			SceneManager.LoadScene("House");
			Wait(3f);
		}

		public static void Wait(float seconds) => Player.Run(seconds);

		/// <summary>Opens a demo scene on its own, as a developer opens it: an empty world, then that scene, up to its Start.</summary>
		public static void Scene(string name, int seed = 0)
		{
			Player.Reset();
			EasyTouch.Reset();
			UnityEngine.Random.InitState(seed);
			House.Register();
			SceneManager.LoadScene(name);
			Player.Step();
			Player.Step();
		}

		/// <summary>Sends the camera straight to the scene of that index, as DESintro does, and waits until the room is shown.</summary>
		public static void Visit(int index)
		{
			landaRia.System.Client.DESsnap.Instance.SetChange(index, 0.5f);
			Wait(3f);
		}

		/// <summary>The active object of that name, or null.</summary>
		public static GameObject Find(string name) => GameObject.Find(name);

		/// <summary>A finger down on the centre of the object's collider, kept down; false when there is no such object.</summary>
		public static bool Press(string name)
		{
			GameObject target = Find(name);
			Collider2D collider = target?.GetComponentsInChildren<Collider2D>().OrderBy(c => c.name.Contains("touch") ? 0 : 1).FirstOrDefault();
			if (collider == null) return false;
			Vector3 screen = Camera.main.WorldToScreenPoint(collider.bounds.center);
			EasyTouch.Press(new Vector2(screen.x, screen.y));
			Player.Step();
			return true;
		}

		/// <summary>The finger lifted.</summary>
		public static void Release()
		{
			EasyTouch.Release();
			Player.Step();
		}

		/// <summary>A finger down and up on the centre of the object's collider; false when there is no such object.</summary>
		public static bool Tap(string name)
		{
			if (!Press(name)) return false;
			Player.Step();
			Release();
			return true;
		}

		/// <summary>The tvOS remote's click on the cursor target of that name; false when there is none.</summary>
		public static bool Select(string name)
		{
			DEStvos target = Find(name)?.GetComponent<DEStvos>();
			target?.SetTouch();
			return target != null;
		}

		/// <summary>
		/// What the screen would show of the object, also an inactive one: its world position, z angle,
		/// scale, whether it is active and shown; null when there is no such object.
		/// </summary>
		public static string Look(string name)
		{
			GameObject game = Player.FindAny(name);
			if (game == null) return null;
			Transform t = game.transform;
			Vector3 p = t.position, s = t.lossyScale;
			Renderer renderer = game.GetComponent<Renderer>();
			return FormattableString.Invariant($"{Trace.Path(t)} at ({p.x:F2}, {p.y:F2}, {p.z:F2}) angle {t.eulerAngles.z:F1} scale ({s.x:F2}, {s.y:F2}, {s.z:F2}) ")
				+ (game.activeInHierarchy ? "active" : "inactive") + (renderer == null ? "" : renderer.enabled ? " shown" : " hidden");
		}

		/// <summary>The scene view's drag: puts the object at that local position; false when there is no such object.</summary>
		public static bool Move(string name, float x, float y)
		{
			Transform t = Player.FindAny(name)?.transform;
			if (t != null) t.localPosition = new Vector3(x, y, t.localPosition.z);
			return t != null;
		}

		/// <summary>A finger moved by dx, dy screen pixels from the middle of the screen over a few frames.</summary>
		public static void Drag(float dx, float dy)
		{
			var start = new Vector2(Screen.width / 2f, Screen.height / 2f);
			const int steps = 8;
			for (int i = 0; i <= steps; i++)
			{
				EasyTouch.Press(start + new Vector2(dx, dy) * ((float)i / steps));
				Player.Step();
			}
			EasyTouch.Release();
			Player.Step();
		}

		/// <summary>Runs one typed command; false when it was not understood.</summary>
		public static bool Command(string line)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return true;
			string name = line.Trim().Substring(words[0].Length).Trim();
			switch (words[0])
			{
				case "tap" when name != "":
					if (!Tap(name)) Console.WriteLine("no object named " + name + " to tap");
					return true;
				case "press" when name != "":
					if (!Press(name)) Console.WriteLine("no object named " + name + " to press");
					return true;
				case "release" when words.Length == 1:
					Release();
					return true;
				case "look" when name != "":
					Console.WriteLine(Look(name) ?? "no object named " + name);
					return true;
				case "select" when name != "":
					if (!Select(name)) Console.WriteLine("no cursor target named " + name);
					return true;
				case "gizmos" when words.Length == 1:
					Player.DrawGizmos();
					return true;
				case "move" when words.Length >= 4 && float.TryParse(words[^2], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
					&& float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y):
					string moved = string.Join(" ", words, 1, words.Length - 3);
					if (!Move(moved, x, y)) Console.WriteLine("no object named " + moved + " to move");
					return true;
				case "drag" when words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float dx)
					&& float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float dy):
					Drag(dx, dy);
					return true;
				case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
					Wait(seconds);
					return true;
				case "scene" when words.Length == 2:
					if (House.Demos.Contains(words[1])) Scene(words[1]);
					else Console.WriteLine("no demo scene named " + words[1]);
					return true;
			}
			Console.WriteLine("unknown command: " + line.Trim() + " (tap NAME, press NAME, release, look NAME, select NAME, gizmos, move NAME X Y, drag DX DY, wait SECONDS, scene NAME)");
			return false;
		}
	}
}
