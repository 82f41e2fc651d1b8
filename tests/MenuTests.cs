/*
 * Drives the menu scene through Play's text commands. It checks the Back history, the garage and
 * shop, paint choices, the race start, the summary after a race, touch and swipe input, and saved
 * preferences. Tests set PlayerPreferences and PlayerPrefsX values first and put several back,
 * since those statics and the saved-data folder carry over to later tests. Example runs the
 * program as a second process on a given data folder, so J29 can check what survives a restart.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>A touchable that counts what the input manager sends it.</summary>
	class Probe : Touchable
	{
		public int touches, holds, ends;
		public override void OnTouch () { touches++; }
		public override void OnHold () { holds++; }
		public override void OnTouchEnd () { ends++; }
	}

	/// <summary>
	/// Gives finger 0 one phase and runs a single frame, so each call hands the input manager one
	/// step of a touch.
	/// </summary>
	static void Touch (Vector2 position, TouchPhase phase)
	{
		EngineHost.SetTouches(new Touch { fingerId = 0, position = position, phase = phase });
		Play.Run("frames 1");
	}

	[Fact]
	public void J11ScreensChangeAndBackGoesToThePreviousOneOrQuits ()
	{
		MainMenuManager menu = Play.Menu();
		Assert.Equal(0, menu.currentId);
		Play.Run("send MainMenuManager ChangeMenu 2", "seconds 1");
		Assert.Equal(2, menu.currentId);
		Assert.True(Vector3.Distance(Camera.main.transform.position, Play.Find("Screen2").transform.position) < 0.1f);
		Assert.False(Play.Find<Renderer>("MoreGamesArt").enabled);
		Play.Run("tap StoreBack", "seconds 1");
		Assert.Equal(0, menu.currentId);
		Assert.True(Play.Find<Renderer>("MoreGamesArt").enabled);
		// With spoiler 1 locked and spoiler 0 selected, SpoilerNext shows a part that is not
		// owned; Escape then leaves screen 6 for screen 2 with spoiler 0 shown and no price
		// pending.
		PlayerPrefsX.SetBool("spo;0;;1", false);
		PlayerPreferences.spoilers[0] = 0;
		Play.Run("send MainMenuManager GoToStore", "send MainMenuManager ChangeMenu 6", "seconds 1", "tap SpoilerNext", "key Escape");
		Assert.Equal(2, menu.currentId);
		Assert.True(Play.Find("Spoiler0").activeSelf);
		Assert.Equal(0, ItemSelector.price);
		Assert.False(EngineHost.QuitRequested);
		// From screen 2 one Escape returns to screen 0, and the next, with no earlier screen left,
		// asks the host to quit.
		Play.Run("key Escape", "key Escape");
		Assert.True(EngineHost.QuitRequested);
		EngineHost.QuitRequested = false;

		Play.Run("load empty");
		int shown = -1;
		EventDispatcherMainMenu.EventHandler show = id => shown = id;
		EventDispatcherMainMenu.Show += show;
		EventDispatcherMainMenu.OnShow(3);
		EventDispatcherMainMenu.Show -= show;
		Assert.Equal(3, shown);
	}

	[Fact]
	public void BackWalksTheHistoryAndDoesNothingOnTheMultiplayerScreen ()
	{
		MainMenuManager menu = Play.Menu();
		// History 0, 1, 6: Back gives 1, then 0. On screen 4 Back does nothing.
		menu.ChangeMenu(1);
		menu.ChangeMenu(6);
		menu.Back();
		Assert.Equal(1, menu.currentId);
		menu.Back();
		Assert.Equal(0, menu.currentId);
		menu.ChangeMenu(4);
		menu.Back();
		Assert.Equal(4, menu.currentId);
	}

	[Fact]
	public void J12TheGarageShowsALockedPartWithItsPriceButKeepsTheOwnedOne ()
	{
		// Bus 0 owns spoiler 2 but not spoiler 1, and has 0 selected: Next shows the locked 1 with
		// its price and buy button while the selection stays 0.
		PlayerPrefsX.SetBool("spo;0;;1", false);
		PlayerPrefsX.SetBool("spo;0;;2", true);
		PlayerPreferences.spoilers[0] = 0;
		Play.Menu();
		Play.Run("send MainMenuManager ChangeMenu 6", "seconds 1", "tap SpoilerNext");
		Assert.True(Play.Find("Spoiler1").activeSelf);
		Assert.False(Play.Find("Spoiler0").activeSelf);
		Assert.Equal("300", Play.Find<TextMesh>("SpoilerPrice").text);
		Assert.True(Play.Find("SpoilerBuy").activeSelf);
		Assert.True(Play.Find<AudioSource>("click").isPlaying);
		Assert.Equal(0, PlayerPreferences.spoilers[0]);
		// Prev from 1 shows the owned 0; Prev from 0 wraps to the owned 2 and selects it; a third
		// Prev reaches the locked 1, and SpoilerBack shows the selected 2 again and hides the buy
		// panel.
		Play.Run("tap SpoilerPrev");
		Assert.Equal("I have this spoiler", Play.Find<TextMesh>("SpoilerHave").text);
		Play.Run("tap SpoilerPrev");
		Assert.Equal(2, PlayerPreferences.spoilers[0]);
		Assert.Equal(0, ItemSelector.price);
		Play.Run("tap SpoilerPrev", "tap SpoilerBack", "seconds 1");
		Assert.True(Play.Find("Spoiler2").activeSelf);
		Assert.False(Play.Find("SpoilerBuyPanel").activeSelf);
		PlayerPreferences.spoilers[0] = 0;
		PlayerPrefsX.SetBool("spo;0;;2", false);
	}

	[Fact]
	public void J13BuyingWithGoldUnlocksKeepsAndPaysOnlyWhenTheGoldCovers ()
	{
		// Two Next taps reach the locked bumper 2; with 0 gold the buy tap is refused, and with
		// 5000 it unlocks and selects the bumper and pays 800, leaving 4200, shown as 4.200.
		PlayerPrefsX.SetBool("bump;0;;2", false);
		PlayerPreferences.bumpers[0] = 0;
		PlayerPreferences.coins = 0;
		Play.Menu();
		Play.Run("send MainMenuManager ChangeMenu 7", "seconds 1", "tap BumperNext", "tap BumperNext", "tap BumperBuyPanel");
		Assert.False(PlayerPreferences.IsAddonUnlocked("bump", 0, 2));
		PlayerPreferences.coins = 5000;
		Play.Run("tap BumperBuyPanel");
		Assert.True(PlayerPreferences.IsAddonUnlocked("bump", 0, 2));
		Assert.Equal(2, PlayerPreferences.bumpers[0]);
		Assert.Equal(4200, PlayerPreferences.coins);
		Assert.Equal("4.200", Play.Find<TextMesh>("Gold").text);

		// Bus 3 is locked and gold set to 5000; CarPrev lands on bus 3, whose purchase selects it
		// and takes all 5000.
		PlayerPreferences.unlockedCars[3] = false;
		PlayerPreferences.coins = 5000;
		Play.Run("tap BumperBack", "send MainMenuManager ChangeMenu 1", "seconds 1", "tap CarPrev", "tap CarBuyPanel");
		Assert.True(PlayerPreferences.unlockedCars[3]);
		Assert.Equal(3, PlayerPreferences.selectedCar);
		Assert.Equal(0, PlayerPreferences.coins);
		PlayerPreferences.selectedCar = 0;
		PlayerPreferences.bumpers[0] = 0;
	}

	[Fact]
	public void J14ThePlayersAndTheRivalsPaintsNeverMatch ()
	{
		Play.Menu();
		Play.Run("send MainMenuManager ChangeMenu 5", "seconds 1");
		for (int i = 0; i < 8; i++)
		{
			Play.Run(i < 4 ? "tap PaintNext" : "tap PaintPrev");
			Assert.NotEqual(BusPaintManager.myCarPaint, BusPaintManager.enemyCarPaint);
			Assert.Equal(BusPaintManager.myCarPaint, PlayerPrefs.GetInt("mcp"));
		}
		CarAddonsEnemy rival = Play.Find<CarAddonsEnemy>("Rival0");
		for (int i = 0; i < 6; i++)
		{
			rival.SetCarPaintIter(i % 2 == 0);
			Assert.NotEqual(BusPaintManager.myCarPaint, PlayerPrefs.GetInt("ecp"));
		}
	}

	[Fact]
	public void J15StartGameOpensTheRaceWithTheSelectedBusAndItsParts ()
	{
		// Bus 2 with spoiler 2 and bumper 1: the menu shows bus 2, and the started race holds Bus2
		// with the strafe speed and damage resistance these parts give.
		PlayerPreferences.unlockedCars[2] = true;
		PlayerPreferences.selectedCar = 2;
		PlayerPreferences.UnlockAddon("spo", 2, 2);
		PlayerPreferences.spoilers[2] = 2;
		PlayerPreferences.UnlockAddon("bump", 2, 1);
		PlayerPreferences.bumpers[2] = 1;
		Play.Menu();
		Assert.Equal(2, CarInMainMenu.instance.currenCar);
		Play.Run("tap StartSinglePlayer", "frames 2");
		Assert.Equal("scigalka lm", EngineHost.CurrentScene);
		CarBehaviour bus = SingletonBehaviour<GameManager>.instance.playerCarBehaviour;
		Assert.Equal("Bus2", bus.name);
		Assert.Equal(3.7f, bus.StrafeSpeed, 3);
		Assert.Equal(0.05f, bus.DamageResistance, 3);
		PlayerPreferences.selectedCar = 0;
	}

	/// <summary>
	/// Sets the hi scores, asks for the menu to open at the summary, races one second and takes all
	/// π HP, then runs 2 s and 5 frames so the race ends and the menu loads; returns what those
	/// commands printed.
	/// </summary>
	static string EndRace (int[] hiScores)
	{
		PlayerPreferences.SetHiScores(hiScores);
		EventDispatcherMainMenu.summary = 1;
		Play.Race();
		Play.Run("seconds 1");
		SingletonBehaviour<GameManager>.instance.playerCarBehaviour.Damage(Mathf.PI);
		return Play.Run("seconds 2", "frames 5");
	}

	[Fact]
	public void J16TheSummaryCheersANewTopScoreBoosOtherwiseFadesTheCrowdInAndShowsTheAd ()
	{
		PlayerPreferences.coins = 1234;
		// All hi scores are 0, so any score tops them: the cheer plays, 1234 gold reads 1.234, and
		// the crowd starts silent and fades in within 4 s.
		EndRace(new[] { 0, 0, 0 });
		Assert.Equal(3, MainMenuManager.instance.currentId);
		Assert.True(BusBeatManager.instance.cheer.isPlaying);
		Assert.Equal("1.234", Play.Find<TextMesh>("Gold").text);
		AudioSource crowd = Play.Find<AudioSource>("Crowd");
		Assert.Equal(0f, crowd.volume);
		Play.Run("seconds 4");
		Assert.True(crowd.volume > 0f);
		BusBeatManager.instance.cheer.Stop();

		// A hi score of 100000 cannot be beaten, so the crowd boos and the game-over ad is logged.
		string log = EndRace(new[] { 100000, 0, 0 });
		Assert.True(BusBeatManager.instance.boo.isPlaying);
		Assert.False(BusBeatManager.instance.cheer.isPlaying);
		Assert.Contains("SfAd: showing game-over", log);
	}

	[Fact]
	public void J22MenuBusesIdleAndTheRivalSelectorSteps ()
	{
		Play.Menu();
		Vector3 before = Play.Find("Bus0").transform.localPosition;
		Play.Run("seconds 1");
		Assert.NotEqual(before, Play.Find("Bus0").transform.localPosition);
		Assert.True(Play.Find("Rival0").activeSelf);
		Play.Run("send CarInMainMenuEnemy NextCar true", "frames 1");
		Assert.True(Play.Find("Rival1").activeSelf);
		Assert.False(Play.Find("Rival0").activeSelf);
		Assert.NotEqual(BusPaintManager.myCarPaint, BusPaintManager.enemyCarPaint);
	}

	[Fact]
	public void J28TouchesTapHoldEndSwipeAndLockForATime ()
	{
		Play.Menu();
		Probe probe = new GameObject("Probe").AddComponent<Probe>();
		// The probe's 0.5 box is placed so a touch at screen centre reaches it: Began counts one
		// touch, Stationary and Moved two holds, and Ended one end.
		probe.transform.position = new Vector3(0f, 0f, 3f);
		probe.GetComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		Vector2 centre = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
		Touch(centre, TouchPhase.Began);
		Touch(centre, TouchPhase.Stationary);
		Touch(centre, TouchPhase.Moved);
		Touch(centre, TouchPhase.Ended);
		Assert.Equal(new[] { 1, 2, 1 }, new[] { probe.touches, probe.holds, probe.ends });
		GameObject wall = new GameObject("Wall");
		wall.AddComponent<BoxCollider>().center = new Vector3(0f, 0f, 2f);
		EngineHost.SetTouches(new Touch { fingerId = 0, position = centre, phase = TouchPhase.Began });
		Assert.DoesNotContain("Exception", Play.Run("frames 1"));
		Object.Destroy(wall);

		KleszczInputManager.ESwipeDirection swiped = KleszczInputManager.ESwipeDirection.NONE;
		KleszczInputManager.Swipe = d => swiped = d;
		// Each end moves from (300, 240) mostly along one axis: +200 in x is RIGHT, −200 in x is
		// LEFT, (+100, +160) is UP and (+100, −190) is DOWN.
		Vector2[] ends = { new Vector2(500, 240), new Vector2(100, 240), new Vector2(400, 400), new Vector2(400, 50) };
		foreach (Vector2 end in ends)
		{
			Touch(new Vector2(300, 240), TouchPhase.Began);
			Touch(end, TouchPhase.Ended);
			Assert.Equal(new[] { KleszczInputManager.ESwipeDirection.RIGHT, KleszczInputManager.ESwipeDirection.LEFT, KleszczInputManager.ESwipeDirection.UP, KleszczInputManager.ESwipeDirection.DOWN }[System.Array.IndexOf(ends, end)], swiped);
		}
		KleszczInputManager.Swipe = null;

		KleszczInputManager.LockAllItemForTime(0.5f);
		Touch(centre, TouchPhase.Began);
		Assert.Equal(1, probe.touches);
		Play.Run("seconds 0.5");
		Touch(centre, TouchPhase.Began);
		Assert.Equal(2, probe.touches);
		Object.Destroy(probe.gameObject);
	}

	[Fact]
	public void J29PreferencesAreKeptAcrossARestart ()
	{
		Assert.True(PlayerPreferences.unlockedCars[0]);
		Assert.True(PlayerPreferences.IsAddonUnlocked("neo", 3, 0));
		string data = Path.Combine(Path.GetTempPath(), "busrace-restart-" + System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		// Each run gets a fresh folder seeded with coinz=1500. The first run buys bus 1 and gives
		// it paint 1; the second, a new process on the same folder, must still show that paint,
		// price bus 1 at 0 and race with Bus1.
		File.WriteAllText(Path.Combine(data, "prefs.txt"), "coinz=1500\n");
		string first = Example(data, "frames 2", "send MainMenuManager ChangeMenu 1", "seconds 1", "tap CarNext", "tap CarBuyPanel",
			"send MainMenuManager ChangeMenu 5", "seconds 1", "tap PaintNext", "inspect Bus1");
		Assert.Contains("currentCarpaint = 1", first);
		string second = Example(data, "frames 2", "inspect Bus1", "send MainMenuManager ChangeMenu 1", "seconds 1", "tap CarNext", "tap CarPrev", "show",
			"send MainMenuManager ChangeMenu 0", "seconds 1", "tap StartSinglePlayer", "frames 2", "inspect GameManager");
		Assert.Contains("currentCarpaint = 1", second);
		Assert.Contains("text CarPrice: 0", second);
		Assert.Contains("playerTransform = Bus1", second);
		Assert.Contains("fr=0", File.ReadAllText(Path.Combine(data, "prefs.txt")));
		Directory.Delete(data, true);
	}

	static string Example (string data, params string[] commands)
	{
		// Runs the program that holds Commands under dotnet, with BUSRACE_DATA pointing its saved
		// data at the given folder.
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + typeof(Commands).Assembly.Location + "\"") { RedirectStandardInput = true, RedirectStandardOutput = true };
		start.Environment["BUSRACE_DATA"] = data;
		using (Process example = Process.Start(start))
		{
			example.StandardInput.Write(string.Join("\n", commands) + "\n");
			// Closing input marks the end of the commands; output is read to the end before
			// WaitForExit, so a full pipe cannot stall the child.
			example.StandardInput.Close();
			string output = example.StandardOutput.ReadToEnd();
			example.WaitForExit();
			return output;
		}
	}

	[Fact]
	public void J30BeatsAreKeptAndSilencedStadiumAndCrowdFade ()
	{
		Play.Race();
		// Back in the menu after a race there is one BusBeatManager with all beats muted; the
		// stadium sound fades up within 2.5 s, holds for 15 s, then within 5 s stops at a lower
		// volume.
		Play.Run("seconds 1", "load menju", "frames 2");
		Assert.Single(Object.FindObjectsOfType(typeof(BusBeatManager)));
		Assert.All(BusBeatManager.instance.busBeats, a => Assert.Equal(0f, a.volume));
		AudioSource stadium = Play.Find<AudioSource>("Stadium");
		Play.Run("send Stadium PlayStadiumSounds", "seconds 2.5");
		float held = stadium.volume;
		Assert.True(stadium.isPlaying && held > 0.3f);
		Play.Run("seconds 15");
		Assert.Equal(held, stadium.volume);
		Play.Run("seconds 5");
		Assert.False(stadium.isPlaying);
		Assert.True(stadium.volume < held);
	}
}
