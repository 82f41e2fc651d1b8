/*
 * Provides two Vungle ad integrations that share reward state through the prompt class's static
 * fields. The prompt integration asks for confirmation in a yes/no dialog before a rewarded video,
 * while the plain one starts the rewarded video at once. Both record what to grant in the statics
 * and set _rewarded. VideoWatched, subscribed in the prompt constructor, grants that reward once a
 * video is watched to its full length. _hasBeenRewarded, cleared at each showAd, blocks a second
 * grant.
 */
using UnityEngine;

public class SfLibAdIntegrationVunglePrompt : SfLibAdIntegration
{	
	public static bool _rewarded = false;
	public static int _rewardVC = 0;
	public static int _rewardVG = 0;
	public static string _rewardVGItem = null;
	public static bool _hasBeenRewarded = false;
	
	public SfLibAdIntegrationVunglePrompt() : base()
	{
		Vungle.onAdViewedEvent += VideoWatched;
	}
	
	public override string getName() {
		return "vungle-prompt";
	}
	
	void VideoWatched(double watched, double length)
	{
		// The reward is granted only when the watched time equals the length exactly, so a video
		// closed early grants nothing.
		if (_rewarded && watched == length)
		{
			Reward();
		}
	}
	
	public override bool checkSupport(SfAd.AdType tp, SfAd.Rewards rw, SfAd.CustomRewards customRw, string vgUid, int vgAmount)
	{
		// no support for videos
		if (tp != SfAd.AdType.Fullscreen)
			return false;
		
		// always supported
		return true;
	}
	
	/// <summary>
	/// Caching does no work of its own; it reports success or failure from whether the plugin has
	/// an ad available right now.
	/// </summary>
	public override void cacheAd(string placement, SfAd.AdType tp, SfAd.Rewards rw, SfAd.CustomRewards customRw, string vgUid, int vgAmount)
	{
		if (Vungle.isAdvertAvailable())
		{
			fireCache(placement);
		}
		else
		{
			fireCacheFailed(placement);
		}
	}
	
	public override void showAd(string placement, SfAd.AdType tp, SfAd.Rewards rw, SfAd.CustomRewards customRw, string vgUid, int vgAmount)
	{
		_hasBeenRewarded = false;
		if (rw == SfAd.Rewards.None)
		{
			_rewarded = false;
			Vungle.displayAdvert(true);
			// Done is reported right after the display call, without waiting for the ad to finish.
			fireShowDone(placement);
		}
		else
		{
			bool found = false;

			Sparrow s = Sparrow.GetInstance();
			string vcName = "Coins";
			string title = SfVungleConfig._confirmVCTitle;
			string descr = SfVungleConfig._confirmVCDescription;
			int amount = SfVungleConfig._vcReward;

			if (customRw == SfAd.CustomRewards.VC)
			{
				if (s != null)
				{
					vcName = s.vcName;
					// Placeholders are filled into the configured text; with vcName "Gems" and
					// amount 10 the default description becomes "Would you like to watch a short
					// video to earn 10 Gems?".
					title = title.Replace("##vc-name##", vcName);
					descr = descr.Replace("##vc-name##", vcName);
					title = title.Replace("##amount##",  "" + amount);
					descr = descr.Replace("##amount##",  "" + amount);
					found = true;
				}

				_rewardVC = amount;
				_rewardVG = 0;
				_rewardVGItem = null;
			}
			else
			{
				string vgName = "Item";
				// For goods, the caller's vgAmount replaces the configured VC amount, and the
				// goods texts are used.
				amount = vgAmount;
				title = SfVungleConfig._confirmVGTitle;
				descr = SfVungleConfig._confirmVGDescription;

				_rewardVC = 0;
				_rewardVG = vgAmount;
				_rewardVGItem = vgUid;


				if (s != null && vgUid != null && vgUid.Length > 0)
				{
					SfVirtualGood vg = s.VgGetItem(vgUid);
					if (vg != null)
					{
						vgName = vg.title;
						vcName = s.vcName;
						title = title.Replace("##vc-name##", vcName);
						descr = descr.Replace("##vc-name##", vcName);
						title = title.Replace("##amount##",  "" + amount);
						descr = descr.Replace("##amount##",  "" + amount);
						title = title.Replace("##vg-name##", vgName);
						descr = descr.Replace("##vg-name##", vgName);
						found = true;
					}
				}
			}

			// found stays false when there is no Sparrow instance or, for goods, when vgUid is
			// empty or VgGetItem returns null; the dialog is then skipped and a show failure is
			// reported.
			if (found)
			{
				SfStandardDialog.QuickShowDialogYesNo(
					title, 
					descr, 
					SfVungleConfig._confirmYes, 
					SfVungleConfig._confirmNo, 
					OnConfirm, 
					null);
				// Show done is reported once the dialog is requested; the video starts only from
				// OnConfirm, and the no-callback is null.
				fireShowDone(placement);
			}
			else
			{
				fireShowFailed(placement);
			}
		}
	}
	
	public override bool canShowAd(string placement, SfAd.AdType tp, SfAd.Rewards rw, SfAd.CustomRewards customRw, string vgUid, int vgAmount)
	{
		bool supported = false;
		
		supported = Vungle.isAdvertAvailable();
		
		return supported;
	}

	void OnConfirm()
	{
		_rewarded = true;
		Debug.Log("Show Vungle Advert");
		Vungle.displayIncentivizedAdvert(SfVungleConfig._showClose, "usr");
	}

	void Reward()
	{
		Sparrow s = Sparrow.GetInstance();
		if (s != null && !_hasBeenRewarded)
		{
			_hasBeenRewarded = true;
			// reward vc or vg
			if (_rewardVGItem != null && _rewardVGItem.Length > 0)
			{
				// A non-empty goods id selects VgReward; otherwise the stored VC amount is
				// granted.
				s.VgReward(_rewardVGItem, _rewardVG, "ad/vungle");
			}
			else
			{
				s.VcReward(_rewardVC, "ad/vungle");
			}
		}
	}
}

public class SfLibAdIntegrationVungle : SfLibAdIntegration
{
	
	public SfLibAdIntegrationVungle() : base()
	{}
	
	public override string getName() {
		return "vungle";
	}
	
	public override bool checkSupport(SfAd.AdType tp, SfAd.Rewards rw, SfAd.CustomRewards customRw, string vgUid, int vgAmount)
	{
		// no support for videos
		if (tp != SfAd.AdType.Fullscreen)
			return false;

		// always supported
		return true;
	}
	
	public override void cacheAd(string placement, SfAd.AdType tp, SfAd.Rewards rw, SfAd.CustomRewards customRw, string vgUid, int vgAmount)
	{
		if (Vungle.isAdvertAvailable())
		{
			fireCache(placement);
		}
		else
		{
			fireCacheFailed(placement);
		}
	}
	
	public override void showAd(string placement, SfAd.AdType tp, SfAd.Rewards rw, SfAd.CustomRewards customRw, string vgUid, int vgAmount)
	{
		// The plain integration has no event handler of its own, so it resets and fills the prompt
		// class's statics for that class's VideoWatched to grant the reward.
		SfLibAdIntegrationVunglePrompt._hasBeenRewarded = false;
		if (rw == SfAd.Rewards.None)
		{
			SfLibAdIntegrationVunglePrompt._rewarded = false;
			Vungle.displayAdvert(true);
			fireShowDone(placement);
		}
		else
		{
			bool found = false;

			Sparrow s = Sparrow.GetInstance();
			string vcName = "Coins";
			string title = SfVungleConfig._confirmVCTitle;
			string descr = SfVungleConfig._confirmVCDescription;
			int amount = SfVungleConfig._vcReward;

			if (customRw == SfAd.CustomRewards.VC)
			{
				SfLibAdIntegrationVunglePrompt._rewardVC = amount;
				SfLibAdIntegrationVunglePrompt._rewardVG = 0;
				SfLibAdIntegrationVunglePrompt._rewardVGItem = null;

				SfLibAdIntegrationVunglePrompt._rewarded = true;
				Vungle.displayIncentivizedAdvert(SfVungleConfig._showClose, "usr");
			}
			else
			{
				string vgName = "Item";
				amount = vgAmount;

				SfLibAdIntegrationVunglePrompt._rewardVC = 0;
				SfLibAdIntegrationVunglePrompt._rewardVG = vgAmount;
				SfLibAdIntegrationVunglePrompt._rewardVGItem = vgUid;

				SfLibAdIntegrationVunglePrompt._rewarded = true;
				Vungle.displayIncentivizedAdvert(SfVungleConfig._showClose, "usr");
			}
			fireShowDone(placement);
		}
	}
	
	public override bool canShowAd(string placement, SfAd.AdType tp, SfAd.Rewards rw, SfAd.CustomRewards customRw, string vgUid, int vgAmount)
	{
		bool supported = false;
		
		supported = Vungle.isAdvertAvailable();
		
		return supported;
	}
}
