/*
 * Drives the race scene through Play's commands and checks driving, lanes, brake and turbo, hits
 * with traffic and the coin truck, the race end, pausing, the cameras and the HUD. Each Play.Race
 * reloads the scene, but PlayerPreferences and PlayerPrefs values carry over, so several tests put
 * them back. Beside forces contacts by placing a car or the truck relative to the bus before every
 * frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	static CarBehaviour Bus { get { return SingletonBehaviour<GameManager>.instance.playerCarBehaviour; } }

	/// <summary>Runs frames keeping an object in its lane dz ahead of the bus, as a car driving beside it.</summary>
	static void Beside (Transform other, float dz, int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			// Set before each frame so the object's own driving cannot take it away; its x is
			// kept, so it stays in its lane.
			other.position = new Vector3(other.position.x, 0f, Bus.transform.position.z + dz);
			Play.Run("frames 1");
		}
	}

	[Fact]
	public void J1TheBusDrivesTheEndlessRoad ()
	{
		GameManager game = Play.Race();
		Play.Run("seconds 1");
		float z1 = game.playerTransform.position.z;
		int score1 = game.score;
		Play.Run("seconds 4");
		Assert.True(game.playerTransform.position.z > z1 + 30f);
		Assert.True(game.score > score1);
		Assert.True(Play.Find("RoadPiece0").transform.position.z > game.playerTransform.position.z);
		Assert.Equal("100km/h", Play.Find<UILabel>("SpeedLabel").text);
		Assert.Equal("Score: " + game.score, Play.Find<UILabel>("ScoreLabel").text);
	}

	[Fact]
	public void J2LanesChangeOneAtATimeAfterTheStartAndStayOnTheRoad ()
	{
		Play.Race();
		// Just after the start the press is ignored and the bus stays in lane 2; two seconds later
		// it reaches lane 3 at x ≈ 1.5, where a further right press does nothing.
		Play.Run("send TurnRight OnPress true");
		Assert.Equal(2, Bus.currentTrack);
		Play.Run("seconds 2", "send TurnRight OnPress true", "seconds 1");
		Assert.Equal(3, Bus.currentTrack);
		Assert.InRange(Bus.transform.position.x, 1.45f, 1.55f);
		Play.Run("send TurnRight OnPress true");
		Assert.Equal(3, Bus.currentTrack);
		Play.Run("send TurnLeft OnPress true", "send TurnLeft OnPress true", "send TurnLeft OnPress true", "send TurnLeft OnPress true");
		Assert.Equal(0, Bus.currentTrack);
	}

	[Fact]
	public void J3TheHandBrakeSlowsTheBusLayingSkidMarksAndSmoke ()
	{
		Play.Race();
		Play.Run("seconds 1", "send HandBrake OnPress true", "seconds 0.5");
		Assert.Equal(0.6f, Bus.speedMultipler, 3);
		Assert.True(Play.Find<Skidmarks>("Skidmarks").markCount > 0);
		Assert.True(Play.Find<ParticleEmitter>("SkidSmoke").emitted > 0);
		Play.Run("send HandBrake OnPress false", "seconds 1");
		Assert.Equal(1f, Bus.speedMultipler);
	}

	[Fact]
	public void J4TurboBurnsNitroWidensTheViewAndCutsOutWhenEmpty ()
	{
		Play.Race();
		Play.Run("seconds 1", "send Turbo OnPress true", "frames 20");
		Assert.Equal(1.15f, Bus.speedMultipler, 3);
		Assert.True(Bus.nitro < 1f);
		Assert.Equal(Bus.nitro, Play.Find<UISprite>("TurboBar").fillAmount);
		Assert.True(Camera.main.fieldOfView > 61f);
		Play.Run("send Turbo OnPress false", "seconds 1");
		Assert.Equal(1f, Bus.speedMultipler);
		float nitro = Bus.nitro;
		// Held for 3 s, the nitro runs out, so the factor is 1 again while Turbo is still pressed;
		// a second off refills it above 0.2.
		Play.Run("send Turbo OnPress true", "seconds 3");
		Assert.Equal(1f, Bus.speedMultipler);
		Play.Run("send Turbo OnPress false", "seconds 1");
		Assert.True(Bus.nitro > 0.2f);
		Assert.True(nitro < 1f);
	}

	static float HitFromBehind (int bumper)
	{
		// Sets bus 0's bumper, puts Traffic2 2 ahead at the bus's x, runs 6 frames and returns the
		// HP lost from the full π.
		PlayerPreferences.selectedCar = 0;
		PlayerPreferences.UnlockAddon("bump", 0, bumper);
		PlayerPreferences.bumpers[0] = bumper;
		GameManager game = Play.Race();
		Play.Run("seconds 1");
		Transform traffic = Play.Find("Traffic2").transform;
		traffic.position = new Vector3(Bus.transform.position.x, 0f, Bus.transform.position.z + 2f);
		Play.Run("frames 6");
		return Mathf.PI - game.playerHP;
	}

	[Fact]
	public void J5TrafficHitsCostHpLessWithABetterBumperAndFlashAndSound ()
	{
		float plain = HitFromBehind(0);
		Assert.Equal(0.41736487f, plain, 4);
		Assert.True(Play.Find<GUITexture>("HitFrame").color.a > 0f);
		Assert.Contains(Play.Find("CarSounds").GetComponentsInChildren<AudioSource>(), a => a.name.StartsWith("Crash") && a.isPlaying);
		Assert.True(Bus.speedMultipler < 1f);
		float armoured = HitFromBehind(2);
		Assert.Equal(plain * 0.9f, armoured, 4);
		PlayerPreferences.bumpers[0] = 0;
	}

	[Fact]
	public void J5SideHitsThrowSparksAndPushTheBusBack ()
	{
		GameManager game = Play.Race();
		// At 2 s the bus starts from lane 2 to lane 3 while Traffic2 is held 0.3 ahead for 30
		// frames; the side contact sends it back to lane 2.
		Play.Run("seconds 2", "send TurnRight OnPress true");
		Beside(Play.Find("Traffic2").transform, 0.3f, 30);
		Assert.Equal(2, Bus.currentTrack);
		Assert.True(game.playerHP < Mathf.PI);
		Assert.Contains(EngineHost.Objects, g => g.name == "Sparks(Clone)");
	}

	[Fact]
	public void J5AHeadOnHitInTheOncomingLanesIsFatal ()
	{
		GameManager game = Play.Race();
		Play.Run("seconds 2", "send TurnLeft OnPress true", "send TurnLeft OnPress true", "seconds 1");
		// After two left presses the bus is in lane 0; Traffic3, placed 2 ahead at that lane's x,
		// takes all HP within 0.5 s.
		Play.Find("Traffic3").transform.position = new Vector3(StraightEndlessGenerator.TrackX(0), 0f, Bus.transform.position.z + 2f);
		Play.Run("seconds 0.5");
		Assert.Equal(0f, game.playerHP);
	}

	[Fact]
	public void J5TheTruckMovingAcrossIntoLaneThreePushesTheBusOffTheRoadWhichSlowsIt ()
	{
		GameManager game = Play.Race();
		game.coinTruckBehaviour.laneChangeInterval = 3f;
		Play.Run("seconds 1.5", "send TurnRight OnPress true", "seconds 1");
		Beside(game.coinTruckBehaviour.transform, 0f, 30);
		float slowest = 1f, widest = 0f;
		// With the truck held level and changing lanes every 3 s, it crosses into lane 3 within 60
		// frames. It pushes the bus past x 2, where the bus's speed factor drops below 0.2; 1.5 s
		// later the bus is back at x 1.5.
		for (int i = 0; i < 60; i++)
		{
			Play.Run("frames 1");
			slowest = System.Math.Min(slowest, Bus.speedMultipler);
			widest = System.Math.Max(widest, Bus.transform.position.x);
		}
		Assert.Equal(3, game.coinTruckBehaviour.currentTrack);
		Assert.True(widest > 2f);
		Assert.True(slowest < 0.2f);
		Play.Run("seconds 1.5");
		Assert.Equal(3, Bus.currentTrack);
		Assert.Equal(1.5f, Bus.transform.position.x, 1);
	}

	[Fact]
	public void J6AtZeroHpTheRaceEndsSavingTheScoreAtTheCrashHiScoresAndGold ()
	{
		// Hi scores 5000, 2, 1 and 30 coins on truck 2: the crash score stays shown and the menu
		// opens at the summary 2.5 s later. The score takes second place as 5000, score, 2, with 1
		// dropped, and gold grows by 30 × 2 = 60.
		PlayerPreferences.SetHiScores(new[] { 5000, 2, 1 });
		EventDispatcherMainMenu.summary = 1;
		GameManager game = Play.Race();
		Play.Run("seconds 1");
		game.coins = 30;
		SingletonBehaviour<MobManager>.instance.truckNo = 2;
		int gold = PlayerPreferences.coins;
		Bus.Damage(Mathf.PI);
		Play.Run("frames 1");
		string shown = Play.Find<UILabel>("ScoreLabel").text;
		Assert.True(Play.Find<AudioSource>("FinalCrash").isPlaying);
		Assert.False(Play.Find<AudioSource>("BeatRed").isPlaying && Play.Find<AudioSource>("BeatRed").volume > 0f);
		Play.Run("seconds 1.5");
		Assert.Equal(shown, Play.Find<UILabel>("ScoreLabel").text);
		Assert.Equal("scigalka lm", EngineHost.CurrentScene);
		Play.Run("seconds 1");
		Assert.Equal("menju", EngineHost.CurrentScene);
		Assert.Equal(3, MainMenuManager.instance.currentId);
		Assert.Equal(shown, "Score: " + PlayerPreferences.lastScore);
		Assert.Equal(new[] { 5000, PlayerPreferences.lastScore, 2 }, PlayerPreferences.GetHiScores());
		Assert.Equal(gold + 60, PlayerPreferences.coins);
	}

	[Fact]
	public void J7RammingTheTruckWrecksItForGoldAndSendsTheNext ()
	{
		GameManager game = Play.Race();
		Play.Run("seconds 1.5");
		Transform truck = game.coinTruckBehaviour.transform;
		float farBeat = BusBeatManager.instance.busBeats.Max(a => a.volume);
		// 0.6 s of turbo rams the truck from behind: half its HP goes, while the bus keeps its π.
		Play.Run("send Turbo OnPress true", "seconds 0.6", "send Turbo OnPress false");
		Assert.Equal(0.5f, game.coinTruckBehaviour.hitPoints, 3);
		Assert.Equal(Mathf.PI, game.playerHP);
		Assert.Equal(0.5f, Play.Find<UISprite>("TruckBar").fillAmount, 3);
		Assert.Contains(Play.Find("CarSounds").GetComponentsInChildren<AudioSource>(), a => a.name.StartsWith("TruckHit") && a.isPlaying);

		// Going right and, a second later, left again beside the truck makes the beats louder than
		// at a distance and wrecks the truck within 10 frames: truck 2 arrives at full HP, and the
		// 50 coins show as 50 x2.
		Play.Run("send TurnRight OnPress true", "seconds 1", "send TurnLeft OnPress true");
		Beside(truck, 0.2f, 1);
		float nearBeat = BusBeatManager.instance.busBeats.Max(a => a.volume);
		Assert.True(nearBeat > farBeat && farBeat > 0.5f);
		Play.Run("frames 10");
		Assert.Equal(2, SingletonBehaviour<MobManager>.instance.truckNo);
		Assert.Equal(1f, game.coinTruckBehaviour.hitPoints);
		Assert.Equal(50, game.coins);
		Assert.True(Play.Find<AudioSource>("TruckCrash").isPlaying);
		Play.Run("frames 1");
		Assert.EndsWith("50 x2", Play.Find<UILabel>("CoinsLabel").text);
	}

	[Fact]
	public void TruckHitsWeakenWithTheTruckNumberGrowWithTheBumperAndTheRearNeverWrecks ()
	{
		GameManager game = Play.Race();
		Play.Run("seconds 1.5");
		SingletonBehaviour<MobManager>.instance.truckNo = 3;
		Transform truck = game.coinTruckBehaviour.transform;
		// Truck 3 at 0.05 HP, hit from behind for 3 frames, is left at 0.03 and not wrecked.
		game.coinTruckBehaviour.hitPoints = 0.05f;
		Beside(truck, 2f, 3);
		Assert.Equal(0.03f, game.coinTruckBehaviour.hitPoints, 3);

		game.coinTruckBehaviour.hitPoints = 1f;
		Play.Run("seconds 1", "send TurnRight OnPress true", "seconds 1", "send TurnLeft OnPress true");
		Beside(truck, 0.2f, 20);
		// One side hit takes 0.4 − 0.05 × truck number + 0.2 × bumper; with truck 3 and bumper 0
		// that is 0.25, leaving 0.75.
		Assert.Equal(1f - (0.4f - 0.05f * 3 + Bus.GetComponent<CarAddons>().currentBumper * 0.2f), game.coinTruckBehaviour.hitPoints, 3);
		Assert.Equal(3, SingletonBehaviour<MobManager>.instance.truckNo);
	}

	[Fact]
	public void TheTruckKeepsToLanesTwoAndThreeAndMovesAcrossNowAndThen ()
	{
		CoinTruckBehaviour truck = Play.Race().coinTruckBehaviour;
		int changes = 0, lane = truck.currentTrack;
		// Over 1800 frames in steps of 10, the truck keeps to lanes 2 and 3 between x 0.5 and 1.5
		// and changes lane at least twice.
		for (int i = 0; i < 30 * 6; i++)
		{
			Play.Run("frames 10");
			Assert.InRange(truck.currentTrack, 2, 3);
			Assert.InRange(truck.transform.position.x, 0.5f, 1.5f);
			if (truck.currentTrack != lane) changes++;
			lane = truck.currentTrack;
		}
		Assert.True(changes >= 2);
	}

	[Fact]
	public void J8PausingStopsTimeAndTheMenuButtonsResumeRestartOrLeave ()
	{
		GameManager game = Play.Race();
		Play.Run("seconds 1", "send Pause OnPress true");
		float z = game.playerTransform.position.z;
		Play.Run("seconds 1");
		Assert.Equal(z, game.playerTransform.position.z);
		Assert.True(Play.Find("PanelPause").activeSelf);
		// Escape resumes, and a second Escape pauses again with time scale 0; leaving to the menu
		// from a pause clears lastScore and sets the time scale back to 1.
		Play.Run("key Escape", "seconds 1");
		Assert.True(game.playerTransform.position.z > z);
		Play.Run("key Escape");
		Assert.Equal(0f, Time.timeScale);
		Play.Run("send GUIController Restart", "frames 1");
		Assert.NotSame(game, SingletonBehaviour<GameManager>.instance);
		PlayerPreferences.lastScore = 7;
		Play.Run("seconds 1", "send Pause OnPress true", "send GUIController MainMenu", "seconds 1");
		Assert.Equal("menju", EngineHost.CurrentScene);
		Assert.Equal(0, PlayerPreferences.lastScore);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void J9TheFollowCameraEasesInAndShakesAndTheCinematicOneMovesInSlowMotion ()
	{
		// Without Play.Race's five frames, the intro runs in slow motion; after 3 s time is
		// normal, and the follow camera sits at height 1.5 with its x steady until Shake.
		Play.Run("load scigalka lm");
		Assert.True(Time.timeScale < 1f);
		Transform follow = Camera.main.transform;
		Play.Run("seconds 3");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1.5f, follow.position.y, 2);
		float x = follow.position.x;
		Play.Run("frames 1");
		Assert.Equal(x, follow.position.x, 4);
		SingletonBehaviour<StraightEndlessCamera>.instance.Shake();
		Play.Run("frames 3");
		Assert.NotEqual(x, follow.position.x, 4);

		CinemticCamera side = Object.FindObjectOfType(typeof(CinemticCamera)) as CinemticCamera;
		// The cinematic camera does not move at time scale 1 and moves only once time is slowed to
		// 0.5.
		side.enabled = true;
		float z = side.transform.position.z;
		Play.Run("frames 10");
		Assert.Equal(z, side.transform.position.z);
		Time.timeScale = 0.5f;
		Play.Run("frames 10");
		Time.timeScale = 1f;
		Assert.True(side.transform.position.z > z);
	}

	[Fact]
	public void J10TheHudShowsHpTimeAndTheTutorialForTheFirstFourRuns ()
	{
		PlayerPrefs.SetInt("gamerunno", 0);
		GameManager game = Play.Race();
		Play.Run("seconds 1");
		Assert.True(Play.Find<UISprite>("TutorialThumb").alpha > 0.5f);
		// π/2 is half of the full π, shown as HP 50 with the bar about half full. Run number 0 is
		// within the first four, so the tutorial shows, while at run 4 it stays hidden.
		Bus.Damage(Mathf.PI / 2f);
		Play.Run("frames 30");
		Assert.Equal("HP: 50", Play.Find<UILabel>("HPLabel").text);
		Assert.InRange(Play.Find<UISprite>("HpBar").fillAmount, 0.49f, 0.55f);
		Assert.Equal("00:01", Play.Find<UILabel>("TimerLabel").text);

		Timer timer = Play.Find<Timer>("GUIController");
		timer.countDown = true;
		timer.SetStartTime();
		Play.Run("seconds 3.5");
		Assert.Equal("00:07", Play.Find<UILabel>("TimerLabel").text);

		PlayerPrefs.SetInt("gamerunno", 4);
		Play.Race();
		Play.Run("seconds 1");
		Assert.Equal(0f, Play.Find<UISprite>("TutorialThumb").alpha);
	}
}
