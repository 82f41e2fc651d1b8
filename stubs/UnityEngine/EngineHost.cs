// Not part of Unity: the host's side of the engine stand-in. The program that plays the game registers
// its scene builders here, feeds each frame's touches, keys and GUI click, runs frames and sees Quit.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>Set when the game calls Application.Quit.</summary>
		public static bool QuitRequested;

		/// <summary>Registers the code that builds a scene, under its name and build index.</summary>
		public static void RegisterScene (string name, int index, Action build)
		{
			Engine.builders[name] = build;
			Engine.sceneIndex[name] = index;
		}

		/// <summary>Loads a scene at once, as the player does with the first scene.</summary>
		public static void LoadScene (string name)
		{
			Engine.pendingLevel = name;
			Engine.LoadNow();
		}

		public static string CurrentScene { get { return Application.loadedLevelName; } }

		/// <summary>Runs one frame of 1/60 s.</summary>
		public static void RunFrame () { Engine.Frame(); }

		/// <summary>The touches the next frame reads.</summary>
		public static void SetTouches (params Touch[] touches) { Input.frameTouches = touches; }

		/// <summary>The key is down for the next frame.</summary>
		public static void PressKey (KeyCode key) { Input.down.Add(key); }

		/// <summary>Clicks the GUI button the last OnGUI drew with that text, in the next frame; false if none was drawn.</summary>
		public static bool ClickGui (string text)
		{
			foreach (KeyValuePair<Rect, string> item in GUI.lastDrawn)
			{
				if (item.Value == "[" + text + "]")
				{
					GUI.click = new Vector2(item.Key.x + item.Key.width / 2f, item.Key.y + item.Key.height / 2f);
					return true;
				}
			}
			return false;
		}

		/// <summary>What the last OnGUI drew: labels as their text, buttons as [text].</summary>
		public static IEnumerable<string> GuiDrawn { get { return GUI.lastDrawn.Select(d => d.Value); } }

		/// <summary>Every live object, in creation order.</summary>
		public static IEnumerable<GameObject> Objects { get { return Engine.objects.Where(g => !g.destroyed).ToList(); } }

		/// <summary>Takes an object out of the scene so it serves only as a prefab for Instantiate.</summary>
		public static GameObject Prefab (GameObject go)
		{
			go.prefab = true;
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) Engine.objects.Remove(t.gameObject);
			return go;
		}
	}
}
