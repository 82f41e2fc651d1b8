// Stand-in for the Vungle video-ad SDK: ads are "played" at once (logged) and always watched to the end.
using System;
using UnityEngine;

public static class Vungle
{
	public static event Action<double, double> onAdViewedEvent;
	static bool initialised;
	const double adLength = 15.0;

	public static void init (string androidAppId, string iosAppId)
	{
		initialised = true;
		Debug.Log("Vungle: init " + androidAppId);
	}

	public static bool isAdvertAvailable ()
	{
		return initialised;
	}

	public static void displayAdvert (bool showClose)
	{
		Debug.Log("Vungle: ad shown");
		Viewed();
	}

	public static void displayIncentivizedAdvert (bool showClose, string user)
	{
		Debug.Log("Vungle: incentivized ad shown for " + user);
		Viewed();
	}

	static void Viewed ()
	{
		if (onAdViewedEvent != null) onAdViewedEvent(adLength, adLength);
	}
}
