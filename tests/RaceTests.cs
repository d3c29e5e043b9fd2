using System;
using System.IO;
using System.Reflection;
using Headless;
using UnityEngine;
using Xunit;

/// <summary>Races on the example's slope scene (gates down x = 0): finish, gifts, crash, pause, bonuses, pickups and ghost, then the rules of the race.</summary>
public class RaceTests
{
	static ControlSkierSCript Rider => PlayerManagerScript.GetInstance().GetScript();
	static eSkierState State => Rider.GetState();

	/// <summary>A fresh game holding these int prefs, the level loaded and one frame run.</summary>
	static ControlSkierSCript Race(string level, params (string, int)[] prefs)
	{
		TestGame.Fresh();
		foreach (var (key, value) in prefs)
			PlayerPrefs.SetInt(key, value);
		Engine.LoadScene(level);
		Engine.Frame();
		return Rider;
	}

	static void Start() => TestGame.Tap("StartButtonGUIStyle");		// buttons without text go by their style

	static bool Until(Func<bool> done, float seconds = 60)
	{
		for (int i = 0; i < seconds * 60 && !done(); i++)
			Engine.Frame();
		return done();
	}

	/// <summary>Runs to the finish dialog, taking every gift dialog on the way: the gifts' coins or reward pictures.</summary>
	static string Gifts()
	{
		string gifts = "";
		while (Until(() => TestGame.Button("OK") != null || TestGame.Button("RESTART") != null) && TestGame.Button("OK") != null)
		{
			gifts += Engine.Gui.Find(g => g.Rect.y == 382 || g.Text.StartsWith("RewardsTextures"))?.Text + " ";
			TestGame.Tap("OK");
			Engine.Frame();
		}
		Assert.NotNull(TestGame.Button("RESTART"));
		Engine.Run(2);		// the finish dialog counts the perfect passes
		return gifts.Trim();
	}

	static void Move(string name, float x, float y) => GameObject.Find(name).transform.position = new Vector3(x, y, 0);

	[Fact]
	public void RaceToTheFinishSavesTimeMedalAndBest()
	{
		TestGame.Start();
		TestGame.Do("tap 480 494", "tap 463 342", "tap 194 332", "wait 0.1", "tap 480 187", "wait 0.6"); // the centred card: 0.5 s press
		Assert.Contains(Engine.Gui, g => g.Text.StartsWith("PRO TIP: "));
		Assert.True(TestGame.Shows("LoadingTexturesArray[0]") && Application.loadedLevelName == "GameNew");
		Assert.True(Until(() => Application.loadedLevelName == "Station", 0.5f));
		Engine.Frame();
		var r = Rider;
		Assert.True(r.IsPlayerReady());
		Start();
		Assert.Equal(eSkierState.eInStartGate, State);
		Engine.Frame();
		Assert.True(TestGame.Shows("CountDownTextures[0]") && TestGame.Button("StartButtonGUIStyle") == null);
		Assert.True(Until(() => State == eSkierState.eStart, 3.1f));
		Assert.True(Until(() => State == eSkierState.ePlay, 1.5f));
		Assert.Equal("100", Gifts());
		float time = r.GetAdjustedRaceTime();
		Assert.Equal(r.GetRaceTime() - 0.5f, time, 3);		// one perfect pass on the line
		Assert.InRange(time, 28f, 31f);						// Station: bronze 31, silver 28
		Assert.Equal(eMedalMaterial.eBronze, r.GetRaceMedal());
		Assert.Equal(time, PlayerPrefs.GetFloat("Station Time"));
		Assert.Equal(1, PlayerPrefs.GetInt("Station Medal"));
		Assert.True(r.BeatHighScore());
		Assert.Equal(28f, r.GetFinishNextGoalTime());
		Assert.True(TestGame.Shows("01") && TestGame.Shows("-0'00''50") && TestGame.Shows("CONTINUE") && MainMenuScript.bFinishedSlope);
		Assert.Contains("int Station Medal=1", File.ReadAllLines(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));
		TestGame.Tap("CONTINUE");
		Assert.Equal("BackToMain", Application.loadedLevelName);
	}

	[Fact]
	public void NewMedalsGiveOneGiftEach()
	{
		var r = Race("Station", ("Station Medal", 1));
		r.SetSpeedTableValue(0, 125);		// the tuning slider: a faster straight line
		Start();
		Assert.Equal("250 500", Gifts());	// silver and gold above the bronze held
		Assert.Equal(eMedalMaterial.eGold, r.GetRaceMedal());
		Assert.Equal(3, PlayerPrefs.GetInt("Station Medal"));
		Assert.Equal(750 + CoinsManagerScript.GetInstance().GetCollected(), PlayerPrefs.GetInt("Coins"));
	}

	[Fact]
	public void CrashOffersContinueOncePerRace()
	{
		var r = Race("Station", ("Coins", 300));
		Move("Rock", 0, -60);
		Start();
		Assert.True(Until(() => State == eSkierState.eFall));
		var fell = r.GetPosition();
		Assert.True(Until(() => TestGame.Shows("CONTINUE ?") && TestGame.Button("200") != null));
		Assert.Equal(eSkierState.eWait, State);
		TestGame.Tap("200");
		Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
		Assert.True(r.IsContinuing() && r.UsedContinueJoker());
		Assert.True(Until(() => State == eSkierState.ePlay, 5));
		Assert.Equal(fell, r.GetPosition());
		Move("Rock", 0, r.GetPosition().y - 20);		// a second crash: back to the start, no dialog
		Assert.True(Until(() => State == eSkierState.eFall));
		Assert.True(Until(() => r.IsPlayerReady(), 3));
		Assert.Equal(Vector3.zero, r.GetPosition());
		Assert.False(r.UsedContinueJoker() || TestGame.Shows("CONTINUE ?"));
		Engine.Run(1);
		AdsManager.GetInstance().Initialize();		// as scene Init does: videos ready
		Start();		// the next run may continue again, here by a video
		Assert.True(Until(() => TestGame.Button("200") != null));
		TestGame.Tap("WatchVideoButtonGUIStyle");
		TestGame.Do("pause");		// the video takes the screen: no pause dialog
		Assert.True(Until(() => State == eSkierState.ePlay, 5) && !TestGame.Shows("ll PAUSE"));
		Assert.Contains("video", Engine.Output);
		TestGame.Do("pause", "wait 1");
		Assert.True(TestGame.Shows("ll PAUSE"));
	}

	[Fact]
	public void PauseDialogResumesOrRestarts()
	{
		var r = Race("Station");
		Start();
		Until(() => r.GetSpeed() > 50);
		float speed = r.GetSpeed(), time = r.GetRaceTime();
		TestGame.Do("pause", "wait 1");
		Assert.True(TestGame.Shows("ll PAUSE"));
		Assert.Equal(time, r.GetRaceTime());		// held: no clock, no move
		TestGame.Tap("RESUME");
		Assert.Equal(speed, r.GetSpeed());
		Assert.True(Until(() => r.GetRaceTime() > time + 1, 2));
		TestGame.Do("pause", "wait 1");
		TestGame.Tap("RESTART SLALOM");
		Assert.True(r.IsPlayerReady() && r.GetRaceTime() == 0 && r.GetPosition() == Vector3.zero);
		Assert.True(Until(() => TestGame.Button("RESUME") == null, 1));
	}

	[Fact]
	public void BonusesAreExplainedBoughtSwitchedAndSpent()
	{
		var r = Race("Station", ("Coins", 1000), ("SuperStartUnlocked", 1), ("PerfectPlusUnlocked", 1), ("ShussUnlocked", 1), ("ShussDlgShown", 1));
		Assert.True(Until(() => TestGame.Shows("SUPER START") && TestGame.Button("OK") != null, 1));
		TestGame.Tap("OK");
		Assert.True(Until(() => TestGame.Shows("SUPER PERFECT") && TestGame.Button("OK") != null, 1));
		TestGame.Tap("OK");
		Assert.True(Until(() => r.IsPlayerReady(), 1));
		Assert.Equal(1, PlayerPrefs.GetInt("PerfectPlusDlgShown"));
		Until(() => TestGame.Button("OK") == null, 1);
		TestGame.Tap("SuperStartButtonGUIStyle");		// buys 5 Super Starts and switches them on
		TestGame.Tap("ShussButtonGUIStyle");			// buys 5 Turbos
		Assert.Equal(600, PlayerPrefs.GetInt("Coins"));
		Assert.True(r.SuperStartBtnOn() && !r.PerfectPlusBtnOn());
		Start();
		Assert.Equal(4, PlayerPrefs.GetInt("SuperStart"));
		Assert.False(r.IsPerfectPlusOn());
		Assert.True(Until(() => State == eSkierState.ePlay));
		Engine.Run(0.5f);
		Assert.True(r.GetSpeed() > 87);		// the start boost, above the straight top speed
		Until(() => r.GetPosition().y < -330);
		TestGame.Tap("ShussActivateButtonGUIStyle");
		Assert.True(r.IsShussing() && r.IsShussDone());
		Assert.Equal(4, PlayerPrefs.GetInt("Shuss"));
		Engine.Run(1);
		Assert.InRange(r.GetSpeed(), 100, 106);		// the turbo table
		Assert.Null(TestGame.Button("ShussActivateButtonGUIStyle"));
		r.SetShussModeOn();		// once a race
		Assert.Equal(4, PlayerPrefs.GetInt("Shuss"));
		Assert.True(Until(() => !r.IsShussing(), 8));
	}

	[Fact]
	public void CoinsBoostsAndRampsOnTheLine()
	{
		var r = Race("Station");
		Move("SideRamp", 0, -40);
		Start();
		Assert.True(Until(() => State == eSkierState.eFall));		// a side ramp outside a ramp
		Assert.True(Until(() => TestGame.Button("200") != null));
		TestGame.Tap("CloseButtonGUIStyle");		// declines the continue: back to the start
		Assert.True(r.IsPlayerReady() && r.GetPosition() == Vector3.zero);
		Move("JumpRamp", 0, -20000);
		Move("SideRamp", 0, -278);		// after the start ramp a side ramp jumps
		Move("Rock", 0, -285);			// and the rider flies over the rock
		Engine.Run(1);
		Start();
		float top = 0;
		Until(() => { top = Mathf.Max(top, r.GetSpeed()); return r.IsJumping(); });
		Assert.Equal(1 + 5 + 10, CoinsManagerScript.GetInstance().GetCollected());
		Assert.True(top > 120 && r.GetPosition().y < -270);		// boost and super boost passed
		Assert.True(Until(() => !r.IsJumping(), 1) && r.GetPosition().y < -287 && r.IsPlaying());
		Assert.False(PlayerManagerScript.GetInstance().IsInRamp());
		Gifts();
		Assert.Equal(100 + 16, PlayerPrefs.GetInt("Coins"));		// the bronze gift and the coins picked up
	}

	[Fact]
	public void BestRunIsSavedAsGhostAndReplayed()
	{
		var r = Race("Station");
		Start();
		Gifts();
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Station.dat")));
		float best = PlayerPrefs.GetFloat("Station Time");
		TestGame.Tap("RESTART");
		Assert.True(r.IsPlayerReady());
		Engine.Frame();
		Start();
		Gifts();
		Assert.Equal(best, r.GetAdjustedRaceTime(), 3);		// the same run again: boosts and super boost back
		TestGame.Tap("RESTART");
		Engine.Frame();
		r.SetSpeedTableValue(0, 70);		// a slower run this time
		Start();
		var ghost = GameObject.Find("GhostSkier").transform;
		Until(() => r.GetRaceTime() > 10);
		Assert.Equal(0, ghost.position.x, 2);		// on the recorded straight line, ahead of the rider
		Assert.True(ghost.position.z < 10 && ghost.position.y < r.GetPosition().y);
		Assert.Equal("", Gifts());
		Assert.False(r.BeatHighScore() || r.BeatMedal());
		Assert.Equal(best, PlayerPrefs.GetFloat("Station Time"));		// records keep the best
		Assert.Equal(best, r.GetBestRaceTime());
	}

	[Fact]
	public void WorldTourUsesTheEventsTimesRecordsAndGifts()
	{
		TestGame.Fresh();
		typeof(MainMenuScript).GetField("GUIMainRoom", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, eGUIRoom.eWorldTour);
		WorldTourManagerScript.GetInstance().Init(3, 1, 1, 2100, 20, 90, 1000, 1, eGift.eCoins150, eGift.eSuperStart5,
			eGift.eSuperPerfect10, eGift.eSurferSkin, 4, 40f, 35f, 30f, 25f);
		Engine.LoadScene("Event3");
		Engine.Frame();
		Start();
		Assert.Equal("RewardsTextures[0] RewardsTextures[1] RewardsTextures[2]", Gifts());		// the event's gifts, no career coins
		Assert.Equal(eMedalMaterial.eGold, Rider.GetRaceMedal());		// 30 s for gold here, not Event3's 56
		Assert.Equal(3, PlayerPrefs.GetInt("Event3 Medal"));
		Assert.Equal(Rider.GetAdjustedRaceTime(), PlayerPrefs.GetFloat("WorldTourEvent Time"));
		Assert.Equal(150, PlayerPrefs.GetInt("Coins") - CoinsManagerScript.GetInstance().GetCollected());
		Assert.Equal(5, PlayerPrefs.GetInt("SuperStart"));
		Assert.Equal(10, PlayerPrefs.GetInt("PerfectPlus"));
		Assert.Equal(25f, Rider.GetFinishNextGoalTime());
	}

	[Fact]
	public void MissedGateCostsTwoSecondsAndSuperPerfectDoublesTheBonus()
	{
		var r = Race("Station", ("PerfectPlus", 1), ("PerfectPlusUnlocked", 1), ("PerfectPlusDlgShown", 1));
		TestGame.Tap("PerfectPlusOffBtnGUIStyle");		// Super Perfect switched on
		Move("Gate3", 20, -240);		// off the line: missed
		Move("Gate5", 5, -360);			// its left pole on the line: hit
		Start();
		Assert.True(r.IsPerfectPlusOn());
		Assert.Equal(0, PlayerPrefs.GetInt("PerfectPlus"));
		float before = 0;
		Assert.True(Until(() => { if (State != eSkierState.eMiss) before = r.GetRaceTime(); return State == eSkierState.eMiss; }));
		Assert.Equal(2 + 1 / 60f, r.GetRaceTime() - before, 3);
		Assert.True(TestGame.Shows("MissTexture"));
		Assert.True(Until(() => State == eSkierState.ePlay, 1.1f));
		Until(() => r.GetPosition().y < -362);
		Assert.True(r.GetSpeed() < 87 * 0.7f);		// the pole slows the rider
		Gifts();
		Assert.Equal(1f, r.GetPerfectBonusTime());
		Assert.Equal(r.GetRaceTime() - 1f, r.GetAdjustedRaceTime(), 3);
		Assert.True(TestGame.Shows("-0'01''00"));
	}

	[Fact]
	public void SkillsRaiseTopSpeedAndQuickenTurns()
	{
		float[] Measure(bool upgraded)
		{
			TestGame.Fresh();
			for (int i = 0; i < 5 && upgraded; i++)
				SkillsManagerScript.GetInstance().IncreaseShussSpeedSkillLevel(0);
			for (int i = 0; i < 5 && upgraded; i++)
				SkillsManagerScript.GetInstance().IncreaseAgilitySkillLevel(0);
			Engine.LoadScene("Station");
			Engine.Frame();
			Start();
			Until(() => Rider.GetRaceTime() > 8);
			float top = Rider.GetSpeed();
			Engine.Tilt(1);
			Engine.Run(0.2f);
			return new[] { top, Rider.GetAngle() };
		}
		var basic = Measure(false);
		var upgraded = Measure(true);
		Assert.Equal(87, basic[0], 1);
		Assert.True(upgraded[0] > basic[0] && upgraded[1] > basic[1]);
	}
}
