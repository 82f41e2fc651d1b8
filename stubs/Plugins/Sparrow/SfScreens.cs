// Stand-in for the Sparrow SDK's screens and server settings: the promo, the yes/no dialog, the WP8 message box, user data.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>The promo: while on, it offers its item with Buy and Close buttons.</summary>
public class SfLunaPromo : MonoBehaviour
{
	public string itemId = "NoAdsUnlockAll";
	public bool isOn { get; private set; }

	public void On (bool on)
	{
		isOn = on;
		Debug.Log(on ? "Promo: shown" : "Promo: closed");
	}

	void OnGUI ()
	{
		if (!isOn) return;
		GUI.Label(new Rect(200, 100, 400, 40), "Promo: " + itemId);
		if (GUI.Button(new Rect(200, 200, 180, 80), "Buy"))
		{
			Sparrow.GetInstance().InitiatePurchase(itemId, true);
		}
		else if (GUI.Button(new Rect(420, 200, 180, 80), "Close"))
		{
			On(false);
			Sparrow.GetInstance().PromoNotPurchased(true);
		}
	}
}

/// <summary>A yes/no dialog that stays up until the user answers.</summary>
public class SfStandardDialog : MonoBehaviour
{
	string title, text, yes, no;
	Action onYes, onNo;

	public static SfStandardDialog QuickShowDialogYesNo (string title, string text, string yes, string no, Action onYes, Action onNo)
	{
		SfStandardDialog dialog = new GameObject("SfStandardDialog").AddComponent<SfStandardDialog>();
		dialog.title = title;
		dialog.text = text;
		dialog.yes = yes;
		dialog.no = no;
		dialog.onYes = onYes;
		dialog.onNo = onNo;
		Debug.Log("Dialog: " + title + " " + text);
		return dialog;
	}

	void OnGUI ()
	{
		GUI.Label(new Rect(200, 60, 400, 40), title);
		GUI.Label(new Rect(200, 110, 400, 60), text);
		if (GUI.Button(new Rect(200, 200, 180, 80), yes)) Answer(onYes);
		else if (GUI.Button(new Rect(420, 200, 180, 80), no)) Answer(onNo);
	}

	void Answer (Action action)
	{
		Destroy(gameObject);
		if (action != null) action();
	}
}

/// <summary>The SDK's server settings, read from sparrow-userdata.txt (key=value) next to the program.</summary>
public static class SfLibUserData
{
	static Dictionary<string, string> settings;

	public static string GetConfig (string key, string defaultValue)
	{
		if (settings == null)
		{
			settings = new Dictionary<string, string>();
			string path = Path.Combine(AppContext.BaseDirectory, "sparrow-userdata.txt");
			if (File.Exists(path))
			{
				foreach (string line in File.ReadAllLines(path))
				{
					int eq = line.IndexOf('=');
					if (eq > 0) settings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
				}
			}
		}
		string value;
		return settings.TryGetValue(key, out value) ? value : defaultValue;
	}

	public static int GetConfigInt (string key, int defaultValue)
	{
		int value;
		return int.TryParse(GetConfig(key, string.Empty), out value) ? value : defaultValue;
	}
}

namespace SparrowWP8MessageBox
{
	public static class BelvinixMessageBox
	{
		public static void ShowMessage (string title, string text, string no, string yes)
		{
			Debug.Log("MessageBox: " + title + " - " + text + " [" + no + "] [" + yes + "]");
		}
	}
}

namespace LgGIF
{
	/// <summary>An animated GIF image (a type only here).</summary>
	public class Image { }
}
