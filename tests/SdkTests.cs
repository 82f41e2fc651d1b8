/*
 * Drives scripted play sessions through Play.Run and then asserts on the returned log text, on
 * static flags and on saved preferences. The tests cover ads, the unlock-all purchase, restore,
 * quit, multiplayer, store config and billing. They share global state: PlayerPrefs, the
 * paid-in-store flags of Unibiller and OpenIAB, EngineHost.QuitRequested, STARTGAME.GameMode and
 * the store set on Sparrow. A test that changes one of these sets it back before it ends, and
 * several call RelockBus0 at both ends so an earlier purchase cannot leave the four kinds
 * unlocked.
 */
using System.IO;
using System.Linq;
using OnePF;
using Unibill.Impl;
using UnityEngine;
using Xunit;

public class SdkTests
{
	/// <summary>
	/// Looked up through Sparrow's singleton on every access, so it returns whichever promo
	/// component sits under that instance at that moment.
	/// </summary>
	static SfLunaPromo Promo { get { return Sparrow.GetInstance().GetComponentInChildren<SfLunaPromo>(); } }

	/// <summary>
	/// Writes false for spo, bump, neo and rim. J18 and J19 later read spo, rim and neo back
	/// through IsAddonUnlocked with 0 and 2 and expect them locked until something is paid.
	/// </summary>
	static void RelockBus0 ()
	{
		foreach (string kind in new[] { "spo", "bump", "neo", "rim" }) PlayerPrefsX.SetBool(kind + ";0;;2", false);
	}

	[Fact]
	public void J17TheMainMenuAdShowsOnceMoreGamesShowsAndEarnCoinsRewards ()
	{
		Play.Run("load empty");
		// Zeroed before the menu loads. The test then expects the main-menu ad on this first load
		// but not after coming back from menu 2.
		EventDispatcherMainMenu.summary = 0;
		Assert.Contains("showing main-menu", Play.Run("load menju", "seconds 1"));
		string log = Play.Run("send MainMenuManager ChangeMenu 2", "seconds 1", "tap StoreBack", "seconds 1");
		Assert.DoesNotContain("showing main-menu", log);
		Assert.Contains("showing more-games", Play.Run("tap MoreGames"));
		int coins = PlayerPreferences.coins;
		// One frame has to pass between the tap and show before the prompt text is in the log.
		Assert.Contains("Earn Coins?", Play.Run("tap EarnCoins", "frames 1", "show"));
		Play.Run("click Yes", "frames 1");
		// Example: with 250 coins before, Yes must leave 260, and the Gold text must equal
		// DotString.Convert(260).
		Assert.Equal(coins + 10, PlayerPreferences.coins);
		Assert.Equal(DotString.Convert(coins + 10), Play.Find<TextMesh>("Gold").text);
		// As in J18, this tap turns the promo on with nothing paid; More Games then shows no ad,
		// and Close ends the test.
		Play.Run("tap BuyUnlockAll");
		Assert.DoesNotContain("showing more-games", Play.Run("tap MoreGames", "frames 1"));
		Play.Run("click Close");
	}

	[Fact]
	public void J18TheUnlockAllPromoIsAnsweredUnpaidHereAndUnlocksWhenPaid ()
	{
		RelockBus0();
		// Set to 1 before the menu loads, yet the BuyUnlockAll collider is still expected to be
		// enabled, so this flag alone does not hide the button.
		PlayerPrefs.SetInt("sf-vg-NoAdsUnlockAll", 1);
		Play.Menu();
		Assert.True(Play.Find<BoxCollider>("BuyUnlockAll").enabled);
		Play.Run("tap BuyUnlockAll");
		Assert.True(Promo.isOn);
		// With no paid flag in Unibiller the buy is answered unpaid, the promo closes and spo
		// stays locked.
		Assert.Contains("answered unpaid", Play.Run("click Buy"));
		Assert.False(Promo.isOn);
		Assert.False(ADHandler._showingPromo);
		Assert.False(PlayerPreferences.IsAddonUnlocked("spo", 0, 2));
		// Escape while the promo is up must close it and must not request quit, unlike Escape on
		// the plain menu in J20.
		Play.Run("tap BuyUnlockAll", "key Escape");
		Assert.False(Promo.isOn);
		Assert.False(EngineHost.QuitRequested);

		// Once paid, the same buy path unlocks spo and rim and disables the buy collider and the
		// earn-coins art. The teardown below clears every flag so later tests start locked.
		Unibiller.SetPaidInStore("NoAdsUnlockAll", true);
		Play.Run("tap BuyUnlockAll", "click Buy", "frames 1");
		Assert.True(PlayerPreferences.IsAddonUnlocked("spo", 0, 2) && PlayerPreferences.IsAddonUnlocked("rim", 0, 2));
		Assert.False(Play.Find<BoxCollider>("BuyUnlockAll").enabled);
		Assert.False(Play.Find<Renderer>("EarnCoinsArt").enabled);
		Unibiller.SetPaidInStore("NoAdsUnlockAll", false);
		PlayerPrefs.SetInt("sf-vg-NoAdsUnlockAll", 0);
		RelockBus0();
	}

	[Fact]
	public void J19RestoreAsksTheStoreAndUnlocksOnlyWhatWasPaid ()
	{
		RelockBus0();
		Play.Menu();
		// Restore with nothing paid only asks the store, and neo stays locked until NoAdsUnlockAll
		// is marked paid.
		Assert.Contains("asking the store", Play.Run("tap Restore"));
		Assert.False(PlayerPreferences.IsAddonUnlocked("neo", 0, 2));
		Unibiller.SetPaidInStore("NoAdsUnlockAll", true);
		Play.Run("tap Restore");
		Assert.True(PlayerPreferences.IsAddonUnlocked("neo", 0, 2));
		Unibiller.SetPaidInStore("NoAdsUnlockAll", false);
		RelockBus0();
	}

	[Fact]
	public void J20QuitShowsTheExitAdUnlessBought ()
	{
		Play.Menu();
		// On an unpaid menu Quit shows the exit ad and still requests quit. After a paid restore,
		// Escape quits with no ad. QuitRequested is static, so it is reset after each check.
		Assert.Contains("showing exit", Play.Run("tap Quit"));
		Assert.True(EngineHost.QuitRequested);
		EngineHost.QuitRequested = false;
		Unibiller.SetPaidInStore("NoAdsUnlockAll", true);
		Play.Run("tap Restore");
		Assert.DoesNotContain("showing exit", Play.Run("key Escape"));
		Assert.True(EngineHost.QuitRequested);
		EngineHost.QuitRequested = false;
		Unibiller.SetPaidInStore("NoAdsUnlockAll", false);
		RelockBus0();
	}

	[Fact]
	public void J21MultiplayerRacesThroughSkillzAndReportsTheScoreOrTheAbort ()
	{
		Play.Race();
		// Pauses a running race and goes back to the main menu before opening menu 4 for the
		// multiplayer start.
		Play.Run("send Pause OnPress true", "send GUIController MainMenu", "frames 2");
		Play.Menu();
		Play.Run("send MainMenuManager ChangeMenu 4", "seconds 1", "tap StartMultiplayer", "frames 3");
		Assert.Equal("scigalka lm", EngineHost.CurrentScene);
		Assert.Equal(STARTGAME.GAME_MODES.MULTIPLAYER, STARTGAME.GameMode);
		Assert.False(Play.Find("Pause").activeSelf);
		Assert.False(Play.Find("TutorialThumb").activeSelf);
		// A hit of Mathf.PI damage followed by 2.5 seconds must end the race, send the final score
		// to Skillz and skip the game-over ad.
		SingletonBehaviour<GameManager>.instance.playerCarBehaviour.Damage(Mathf.PI);
		string log = Play.Run("seconds 2.5");
		Assert.Equal("final score score=" + PlayerPreferences.lastScore, Skillz.sent.Last());
		Assert.DoesNotContain("showing game-over", log);

		// Leaving a second race through the main menu must report abort, and GameAborted is
		// expected to be false afterwards.
		Play.Run("send MainMenuManager ChangeMenu 4", "seconds 1", "tap StartMultiplayer", "seconds 1", "send GUIController MainMenu", "frames 2");
		Assert.Equal("abort", Skillz.sent.Last());
		Assert.False(STARTGAME.GameAborted);
		// A message to SkillzDelegate must leave the menu on id 4. GameMode is static, so it is
		// set back for the later tests.
		Play.Run("send SkillzDelegate receiveSkillzMessage hello");
		Assert.Equal(4, MainMenuManager.instance.currentId);
		STARTGAME.GameMode = STARTGAME.GAME_MODES.SINGLE_PLAYER;
	}

	[Fact]
	public void J23J24TheConfigPicksTheStoreAndUnibillServesTheInventory ()
	{
		// Expects store GooglePlay, version "1.0" and version code 1, and the sdk test scene must
		// show that store name.
		SparrowConfigIO.Load();
		Assert.Equal(Sparrow.AndroidStore.GooglePlay, SparrowConfigIO._store);
		Assert.Equal("1.0", SparrowConfigIO._version);
		Assert.Equal(1, SparrowConfigIO._versionCode);
		Play.Run("load sdk test", "frames 1");
		Assert.Equal("GooglePlay", Play.Find<TextMesh>("ConfigTest").text);

		// The inventory file in persistentDataPath must name the billing platform and list
		// NoAdsUnlockAll as NonConsumable.
		string inventory = File.ReadAllText(Path.Combine(Application.persistentDataPath, "unibillInventory.json.txt"));
		Assert.Contains("\"androidBillingPlatform\":\"GooglePlay\"", inventory);
		Assert.Contains("\"@id\":\"NoAdsUnlockAll\",\"@purchaseType\":\"NonConsumable\"", inventory);
		Sparrow sparrow = Sparrow.GetInstance();
		Assert.Equal("NoAdsUnlockAll", sparrow.VgGetItem("NoAdsUnlockAll").title);
		// An unknown id yields null rather than throwing.
		Assert.Null(sparrow.VgGetItem("unknown"));

		string completed = null;
		System.Action<string> onComplete = id => completed = id;
		sparrow.onPurchaseComplete += onComplete;
		// An unpaid purchase leaves the callback unfired. The paid one fires it with the id and
		// gives quantity 1, and clearing the paid flag then logs a refund.
		sparrow.InitiatePurchase("NoAdsUnlockAll", false);
		Assert.Null(completed);
		Unibiller.SetPaidInStore("NoAdsUnlockAll", true);
		sparrow.InitiatePurchase("NoAdsUnlockAll", false);
		Assert.Equal("NoAdsUnlockAll", completed);
		Assert.Equal(1, sparrow.VgGetItem("NoAdsUnlockAll").GetQuantity());
		Assert.Contains("Sparrow: purchase refunded NoAdsUnlockAll", Play.Capture(() => Unibiller.SetPaidInStore("NoAdsUnlockAll", false)));
		bool? restored = null;
		System.Action<bool> onRestored = ok => restored = ok;
		sparrow.onTransactionsRestored += onRestored;
		sparrow.RestoreTransactions();
		// Restore reports true. Both handlers are removed because the Sparrow instance is shared
		// across tests.
		Assert.True(restored);
		sparrow.onPurchaseComplete -= onComplete;
		sparrow.onTransactionsRestored -= onRestored;
	}

	[Fact]
	public void J25TheNokiaBillerInitialisesBuysConsumesRestoresAndQueries ()
	{
		Play.Run("load empty");
		GameObject go = new GameObject("Nokia");
		// Initialize returns the biller and puts the event manager on the same object.
		SfBillerIntegrationNokia biller = go.AddComponent<SfNokiaBillerConfig>().Initialize();
		Assert.NotNull(go.GetComponent<OpenIABEventManager>());
		Assert.True(biller.DoInitialise());

		OpenIAB.serviceAvailable = false;
		// With the service off the purchase logs "biller not supported". With it on but unpaid,
		// the purchase fails yet a query still runs, and the count stays 0.
		Assert.Contains("biller not supported", Play.Capture(() => biller.DoInitiatePurchase("NoAdsUnlockAll")));
		OpenIAB.serviceAvailable = true;
		string log = Play.Capture(() => biller.DoInitiatePurchase("NoAdsUnlockAll"));
		Assert.Contains("Purchase failed", log);
		Assert.Contains("Query succceded", log);
		Assert.Equal(0, biller.GetPurchaseCount("NoAdsUnlockAll"));

		OpenIAB.SetPaidInStore("NoAdsUnlockAll", true);
		OpenIAB.SetPaidInStore("com.sparrow.test.consumable1", true);
		Assert.True(biller.DoInitiatePurchase("NoAdsUnlockAll"));
		Assert.Equal(1, biller.GetPurchaseCount("NoAdsUnlockAll"));
		// A paid consumable is consumed right after purchase, so its count stays 0 while the paid
		// non-consumable counts 1.
		Assert.Contains("Consume succeeded", Play.Capture(() => biller.DoInitiatePurchase("com.sparrow.test.consumable1")));
		Assert.Equal(0, biller.GetPurchaseCount("com.sparrow.test.consumable1"));

		Assert.Contains("transactions restored True", Play.Capture(() => biller.DoRestoreTransactions()));
		OpenIAB.serviceAvailable = false;
		// With the service off, restore logs False and a failed query, but the call itself still
		// returns true.
		log = Play.Capture(() => biller.DoRestoreTransactions());
		Assert.Contains("transactions restored False", log);
		Assert.Contains("Query failed", log);
		Assert.True(biller.DoRestoreTransactions());
		OpenIAB.serviceAvailable = true;
		OpenIAB.SetPaidInStore("NoAdsUnlockAll", false);
		OpenIAB.SetPaidInStore("com.sparrow.test.consumable1", false);
	}

	/// <summary>
	/// The placement string is built from the enum names, so each combination gets its own; for
	/// example Fullscreen, Custom, VC gives "test-FullscreenCustomVC". The tests read the ad's
	/// fields only after the frame this helper lets pass.
	/// </summary>
	static SfAd Ad (SfAd.AdType type, SfAd.Rewards rewards, SfAd.CustomRewards custom, string vgUid = "", int vgAmount = 0)
	{
		SfAd ad = new GameObject("TestAd").AddComponent<SfAd>();
		ad.placement = "test-" + type + rewards + custom;
		ad.type = type;
		ad.rewards = rewards;
		ad.customRewards = custom;
		ad.vgUid = vgUid;
		ad.vgAmount = vgAmount;
		Play.Run("frames 1");
		return ad;
	}

	[Fact]
	public void J26VunglePromptsRewardsOncePerViewAndStaysOffOnNokia ()
	{
		Play.Run("load empty");
		// A Video ad with Rewards.None and VC is flagged invalid.
		Assert.True(Ad(SfAd.AdType.Video, SfAd.Rewards.None, SfAd.CustomRewards.VC).invalid);
		SfAd coins = Ad(SfAd.AdType.Fullscreen, SfAd.Rewards.Custom, SfAd.CustomRewards.VC);
		Assert.False(coins.invalid);
		int before = PlayerPreferences.coins;
		coins.ShowAd();
		Play.Run("frames 1", "click Yes");
		Assert.Equal(before + 10, PlayerPreferences.coins);
		// A second incentivized display after the reward adds no coins, so only one reward is
		// given per view.
		Vungle.displayIncentivizedAdvert(true, "usr");
		Assert.Equal(before + 10, PlayerPreferences.coins);

		int goods = Sparrow.GetInstance().VgGetItem("com.sparrow.test.consumable1").GetQuantity();
		Ad(SfAd.AdType.Fullscreen, SfAd.Rewards.Custom, SfAd.CustomRewards.VG, "com.sparrow.test.consumable1", 2).ShowAd();
		Play.Run("frames 1", "click Yes");
		Assert.Equal(goods + 2, Sparrow.GetInstance().VgGetItem("com.sparrow.test.consumable1").GetQuantity());
		// An ad whose vgUid matches no good must not leave an ad active.
		Ad(SfAd.AdType.Fullscreen, SfAd.Rewards.Custom, SfAd.CustomRewards.VG, "no-such-good", 1).ShowAd();
		Assert.False(SfAd.IsAdActive());

		// With the store set to NokiaStore, SfStart and one frame must destroy the config object.
		// Unity's overloaded == makes a destroyed GameObject compare equal to null. The store is
		// set back before the assert so later tests see GooglePlay.
		Sparrow.GetInstance().androidStore = Sparrow.AndroidStore.NokiaStore;
		GameObject config = new GameObject("VungleOnNokia");
		config.AddComponent<SfVungleConfig>();
		config.SendMessage("SfStart");
		Play.Run("frames 1");
		Sparrow.GetInstance().androidStore = Sparrow.AndroidStore.GooglePlay;
		Assert.True(config == null);
	}

	[Fact]
	public void J27TheSdkTestScreenShowsTheStorePromoPurchaseCoinsAdsAndGif ()
	{
		string log = Play.Run("load sdk test", "frames 1");
		// The test screen must post its message box and draw the coin count in its GUI on load.
		Assert.Contains("MessageBox: Bla - Bloe", log);
		Assert.Contains("VC:" + PlayerPreferences.coins, EngineHost.GuiDrawn);
		Play.Run("click Show Promo");
		Assert.True(Promo.isOn);
		Play.Run("click Close");
		Assert.Contains("answered unpaid for com.sparrow.test.consumable1", Play.Run("click Buy consumable"));
		Assert.Contains("showing main-menu", Play.Run("click Show ad: main-menu"));
		Assert.Contains("showing more-games", Play.Run("click More Games: more-games"));
		// The GIF button must leave the test screen for the "empty" scene.
		Play.Run("click GIF", "frames 1");
		Assert.Equal("empty", EngineHost.CurrentScene);
	}
}
