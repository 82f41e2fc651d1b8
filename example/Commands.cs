/*
 * Splits each typed line into a command word and the rest of the text, then acts on the engine
 * host. The tap, key, click and load commands inject input or load a scene and then step frames so
 * the effect gets processed, while show and inspect only print state. Send calls a method on an
 * object without stepping any frames. Frames is the one place that advances time, and it stops
 * early once a quit is requested. Unknown words print a usage line.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The typed commands: frames, seconds, tap, key, click, send, load, show and inspect.
/// </summary>
public static class Commands
{
	public static void Run (string line)
	{
		// Empty entries are dropped, so "  tap   Bus0 " gives ["tap", "Bus0"], and a blank line
		// returns before any lookup.
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// Rest keeps its inner spaces, so a multi-word argument such as "scigalka lm" reaches load
		// whole; words[0] always starts the trimmed line, so cutting its length off is exact.
		string rest = line.Trim().Substring(words[0].Length).Trim();

		switch (words[0])
		{
			// A missing or non-numeric count makes int.Parse throw, and nothing in Run catches it.
			case "frames": Frames(int.Parse(rest)); break;
			// Seconds become frames at 60 per second, rounded: "1.5" gives 90 frames and "0.01"
			// gives 0.6, which rounds to 1. The invariant culture means the decimal mark is always
			// '.'.
			case "seconds": Frames((int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) * 60f)); break;
			case "tap": Tap(rest); break;
			case "key":
				// The key name is matched ignoring case, so "space" works; an unknown name throws.
				// One frame then runs so the press is seen.
				EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
				Frames(1);
				break;
			case "click":
				// A frame is stepped even when no button matched.
				if (!EngineHost.ClickGui(rest)) Console.WriteLine("no GUI button: " + rest);
				Frames(1);
				break;
			case "send": Send(words); break;
			case "load":
				Application.LoadLevel(rest);
				Frames(1);
				break;
			case "show": Show(); break;
			case "inspect": Inspect(rest); break;
			default: Console.WriteLine("commands: frames N, seconds S, tap NAME, key KEY, click TEXT, send NAME METHOD [ARG], load SCENE, show, inspect NAME"); break;
		}
	}

	static void Frames (int n)
	{
		// A count of zero or less runs no frames.
		for (int i = 0; i < n && !EngineHost.QuitRequested; i++) EngineHost.RunFrame();
	}

	/// <summary>A touch at the object's screen point, ended the next frame.</summary>
	static void Tap (string name)
	{
		GameObject go = GameObject.Find(name);
		// Tapping needs an active object found by name and a main camera to project it through.
		if (go == null || Camera.main == null)
		{
			Console.WriteLine("nothing to tap: " + name);
			return;
		}
		BoxCollider box = go.GetComponent<BoxCollider>();
		// When there is a box collider, the target point is moved by its centre offset, so the tap
		// lands on the collider rather than on the object's origin.
		Vector3 point = Camera.main.WorldToScreenPoint(box != null ? go.transform.position + box.center : go.transform.position);
		// A z at or below 0 means the point is behind the camera. The x and y values must lie in
		// [0, width) and [0, height).
		if (point.z <= 0f || point.x < 0f || point.x >= Screen.width || point.y < 0f || point.y >= Screen.height)
		{
			Console.WriteLine("not on the screen: " + name);
			return;
		}
		Vector2 position = new Vector2(point.x, point.y);
		// Began and Ended go out on separate frames with the same finger and position, so touch
		// handlers see a full press and release.
		EngineHost.SetTouches(new Touch { fingerId = 0, position = position, phase = TouchPhase.Began });
		Frames(1);
		EngineHost.SetTouches(new Touch { fingerId = 0, position = position, phase = TouchPhase.Ended });
		Frames(1);
	}

	static void Send (string[] words)
	{
		// At least NAME and METHOD are needed; with fewer words, or no active object by that name,
		// only the usage line prints.
		GameObject go = words.Length > 2 ? GameObject.Find(words[1]) : null;
		if (go == null)
		{
			Console.WriteLine("usage: send NAME METHOD [ARG], with NAME an active object");
			return;
		}
		// Every word after METHOD is joined back with single spaces into one string argument, and
		// null is passed when there are none.
		go.SendMessage(words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
	}

	static string F (float f)
	{
		// Always two decimals with '.': 3.14159 prints "3.14".
		return f.ToString("F2", CultureInfo.InvariantCulture);
	}

	static void Show ()
	{
		Console.WriteLine("scene: " + EngineHost.CurrentScene);
		if (MainMenuManager.instance != null) Console.WriteLine("menu: " + MainMenuManager.instance.currentId);

		// The bus, truck and MobManager lines are read only while a GameManager exists; the race
		// scene sets all three up together with it.
		GameManager game = SingletonBehaviour<GameManager>.instance;
		if (game != null)
		{
			CarBehaviour bus = game.playerCarBehaviour;
			Console.WriteLine("bus: lane " + bus.currentTrack + " x " + F(bus.transform.position.x) + " z " + F(bus.transform.position.z)
				+ " speed " + F(bus.speedMultipler) + " nitro " + F(bus.nitro) + " hp " + F(game.playerHP));
			CoinTruckBehaviour truck = game.coinTruckBehaviour;
			Console.WriteLine("truck: no " + SingletonBehaviour<MobManager>.instance.truckNo + " hp " + F(truck.hitPoints)
				+ " lane " + truck.currentTrack + " z " + F(truck.transform.position.z));
		}

		// Only objects active in the hierarchy are listed, and one object can print up to three
		// lines.
		foreach (GameObject go in EngineHost.Objects.Where(g => g.activeInHierarchy))
		{
			TextMesh mesh = go.GetComponent<TextMesh>();
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			if (mesh != null) Console.WriteLine("text " + go.name + ": " + mesh.text);
			if (label != null) Console.WriteLine("text " + go.name + ": " + label.text);
			if (sprite != null) Console.WriteLine("bar " + go.name + ": " + F(sprite.fillAmount));
		}

		string drawn = string.Join(" | ", EngineHost.GuiDrawn);
		if (drawn.Length > 0) Console.WriteLine("gui: " + drawn);

		// Lists every AudioSource that is playing on an active object, with its name and volume.
		string playing = string.Join(", ", EngineHost.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<AudioSource>())
			.Where(a => a.isPlaying).Select(a => a.name + " " + F(a.volume)));
		if (playing.Length > 0) Console.WriteLine("playing: " + playing);
	}

	/// <summary>The object's components with their public fields and properties.</summary>
	static void Inspect (string name)
	{
		// Unlike tap and send, this searches EngineHost.Objects by exact name, so inactive objects
		// are found too. When names repeat, the first match wins.
		GameObject go = EngineHost.Objects.FirstOrDefault(g => g.name == name);
		if (go == null)
		{
			Console.WriteLine("no object: " + name);
			return;
		}
		Console.WriteLine(go.name + " active " + go.activeInHierarchy + " tag " + go.tag + " position " + go.transform.position);
		foreach (Component c in go.GetComponents<Component>())
		{
			Console.WriteLine("  " + c.GetType().Name);
			foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public))
			{
				// Only members declared on UnityEngine.Object or Component are skipped; members
				// from other base classes, such as Behaviour, still print.
				if (m.DeclaringType == typeof(UnityEngine.Object) || m.DeclaringType == typeof(Component)) continue;
				object value = null;
				try
				{
					// Indexed properties and non-data members are skipped. A getter that throws
					// drops its member silently instead of ending the listing.
					if (m is FieldInfo) value = ((FieldInfo)m).GetValue(c);
					else if (m is PropertyInfo && ((PropertyInfo)m).GetIndexParameters().Length == 0) value = ((PropertyInfo)m).GetValue(c);
					else continue;
				}
				catch (Exception) { continue; }
				// Arrays print their elements in brackets; other values go through string
				// concatenation, where null shows as empty.
				Array array = value as Array;
				Console.WriteLine("    " + m.Name + " = " + (array != null ? "[" + string.Join(", ", array.Cast<object>()) + "]" : value));
			}
		}
	}
}
