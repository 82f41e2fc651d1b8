// Stand-in for the Sparrow SDK's ad placements: each placement caches on the first registered integration that serves it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SfAd : MonoBehaviour
{
	public enum AdType { Fullscreen, Video }
	public enum Rewards { None, Custom }
	public enum CustomRewards { VC, VG }

	public string placement = "default";
	public AdType type;
	public Rewards rewards;
	public CustomRewards customRewards;
	public string vgUid = string.Empty;
	public int vgAmount;
	public bool invalid;

	SfLibAdIntegration integration;
	static SfAd showing;

	void Start ()
	{
		integration = SfLibAdPlacementManager.integrations.FirstOrDefault(i => i.checkSupport(type, rewards, customRewards, vgUid, vgAmount));
		if (integration == null)
		{
			invalid = true;
			return;
		}
		integration.cacheAd(placement, type, rewards, customRewards, vgUid, vgAmount);
	}

	public void ShowAd ()
	{
		if (invalid || integration == null || !integration.canShowAd(placement, type, rewards, customRewards, vgUid, vgAmount))
		{
			Debug.Log("SfAd: no ad for " + placement);
			return;
		}
		Debug.Log("SfAd: showing " + placement);
		showing = this;
		integration.showAd(placement, type, rewards, customRewards, vgUid, vgAmount);
	}

	/// <summary>True from an ad's show until its integration says it is done.</summary>
	public static bool IsAdActive ()
	{
		return (object)showing != null;
	}

	internal static void Cached (string placement, bool ok)
	{
		foreach (SfAd ad in FindObjectsOfType(typeof(SfAd)).Cast<SfAd>().Where(a => a.placement == placement))
		{
			if (!ok) ad.invalid = true;
		}
	}

	internal static void ShowDone (string placement)
	{
		if ((object)showing != null && showing.placement == placement) showing = null;
	}
}

public abstract class SfLibAdIntegration
{
	public abstract string getName ();
	public abstract bool checkSupport (SfAd.AdType tp, SfAd.Rewards rw, SfAd.CustomRewards customRw, string vgUid, int vgAmount);
	public abstract void cacheAd (string placement, SfAd.AdType tp, SfAd.Rewards rw, SfAd.CustomRewards customRw, string vgUid, int vgAmount);
	public abstract void showAd (string placement, SfAd.AdType tp, SfAd.Rewards rw, SfAd.CustomRewards customRw, string vgUid, int vgAmount);
	public abstract bool canShowAd (string placement, SfAd.AdType tp, SfAd.Rewards rw, SfAd.CustomRewards customRw, string vgUid, int vgAmount);

	protected void fireCache (string placement)
	{
		SfAd.Cached(placement, true);
	}

	protected void fireCacheFailed (string placement)
	{
		SfAd.Cached(placement, false);
	}

	protected void fireShowDone (string placement)
	{
		SfAd.ShowDone(placement);
	}

	protected void fireShowFailed (string placement)
	{
		Debug.Log("SfAd: show failed " + placement);
		SfAd.ShowDone(placement);
	}
}

public static class SfLibAdPlacementManager
{
	internal static readonly List<SfLibAdIntegration> integrations = new List<SfLibAdIntegration>();

	/// <summary>Registers an integration; placements try them in registration order.</summary>
	public static void addAdIntegration (string name, SfLibAdIntegration integration)
	{
		integrations.RemoveAll(i => i.getName() == name);
		integrations.Add(integration);
	}
}

public class SfTeldanexAdsConfig : MonoBehaviour
{
	public static bool IsAdActive ()
	{
		return SfAd.IsAdActive();
	}
}
