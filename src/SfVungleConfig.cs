/*
 * Reads Vungle settings from SfLibUserData, using the inspector values as fallbacks. It publishes
 * them through static fields that the Vungle ad integrations read when showing prompts and
 * granting rewards. It then starts the Vungle plugin and registers both integrations with
 * SfLibAdPlacementManager.
 */
using System;

using UnityEngine;

using Random = UnityEngine.Random;

public class SfVungleConfig : MonoBehaviour {
	public bool switchedOn = true;
	
	public int vcReward = 10;
	public string confirmVCTitle = "Earn ##vc-name##?";
	public string confirmVCDescription = "Would you like to watch a short video to earn ##amount## ##vc-name##?";
	public string confirmVGTitle = "Earn a reward?";
	public string confirmVGDescription = "Would you like to watch a short video to earn ##amount## ##vg-name##(s)?";
	public string confirmYes = "Yes";
	public string confirmNo = "No";

	/// <summary>
	/// The statics hold the values actually used; the string ones stay null and _vcReward stays 10
	/// until SfStart copies the resolved settings in.
	/// </summary>
	public static int _vcReward = 10;
	public static string _confirmVCTitle;
	public static string _confirmVCDescription;
	public static string _confirmVGTitle;
	public static string _confirmVGDescription;
	public static string _confirmYes;
	public static string _confirmNo;
	public static bool _showClose = true;

	private string _integrationName = "vungle";
    private string _integrationNamePrompt = "vungle-prompt";

	private void SfStart()
	{
		string appId = string.Empty;
		appId = SfLibUserData.GetConfig("sf-vungle-appid", String.Empty);
		// Amazon and NokiaStore builds switch Vungle off whatever the inspector says.
		if (Sparrow.GetInstance().androidStore == Sparrow.AndroidStore.Amazon ||
		    Sparrow.GetInstance().androidStore == Sparrow.AndroidStore.NokiaStore)
		{
			switchedOn = false;
		}
		if (!switchedOn || appId == null || appId.Length == 0)
		{
			// Returning here leaves the plugin uninitialised, no integration registered and the
			// statics at their defaults.
			UnityEngine.Object.Destroy(this.gameObject);
			return;
		}
		// Only the exact string "false" hides the close button; any other value leaves _showClose
		// unchanged.
		if (SfLibUserData.GetConfig("sf-vungle-showclose", "true") == "false")
		{
			_showClose = false;
		}
		vcReward = SfLibUserData.GetConfigInt("sf-vungle-reward", vcReward);
		confirmVCTitle = SfLibUserData.GetConfig("sf-vungle-vctitle", confirmVCTitle);
		confirmVCDescription = SfLibUserData.GetConfig("sf-vungle-vcdescr", confirmVCDescription);
		confirmVGTitle = SfLibUserData.GetConfig("sf-vungle-vgtitle", confirmVGTitle);
		confirmVGDescription = SfLibUserData.GetConfig("sf-vungle-vgdescr", confirmVGDescription);
		confirmYes = SfLibUserData.GetConfig("sf-vungle-confirm", confirmYes);
		confirmNo = SfLibUserData.GetConfig("sf-vungle-cancel", confirmNo);

		_vcReward = vcReward;
		_confirmVCTitle = confirmVCTitle;
		_confirmVCDescription = confirmVCDescription;
		_confirmVGTitle = confirmVGTitle;
		_confirmVGDescription = confirmVGDescription;
		_confirmYes = confirmYes;
		_confirmNo = confirmNo;

		Vungle.init (appId, appId);

		// The prompt integration is created first, and its constructor subscribes to the ad-viewed
		// event that grants rewards for both integrations.
		SfLibAdPlacementManager.addAdIntegration(_integrationNamePrompt, new SfLibAdIntegrationVunglePrompt());
		
		SfLibAdPlacementManager.addAdIntegration(_integrationName, new SfLibAdIntegrationVungle());

	}

}
