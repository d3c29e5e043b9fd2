using System.IO;
using System.Linq;
using Headless;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>The menu scene: title, career, riders, world tour, replay, options, progression and offers, then the menu's progression and pack rules.</summary>
public class MenuTests
{
	static int Coins() => CoinsManagerScript.GetInstance().GetNbCoins();

	static int Pref(string key) => PlayerPrefs.GetInt(key);

	static MainMenuScript Menu() => TestGame.Script<MainMenuScript>("Main Camera");

	// The title of the centred slope card.
	static string Centre() => Engine.Gui.First(g => g.Kind == "label" && g.Rect.x == 315 && g.Rect.y == 70).Text;

	static void Load()
	{
		Engine.LoadScene("GameNew");
		Engine.Frame();
	}

	// A first launch past WELCOME!, with these saved medals, then the menu loaded again as after a race.
	static void Medals(params int[] medals)
	{
		TestGame.Start();
		TestGame.Tap("OK");
		for (int i = 0; i < medals.Length; i++)
			PlayerPrefs.SetInt(Scenes.Slopes[i] + " Medal", medals[i]);
		Load();
	}

	// A player who has seen WELCOME! and earned the world tour, at the main buttons.
	static void WorldTourPlayer(params string[] keys)
	{
		TestGame.Fresh();
		foreach (var k in keys.Concat(new[] { "WorldTourUnlocked" }))
			PlayerPrefs.SetInt(k, 1);
		PlayerPrefs.SetInt("ShowNewModeDLG", 0);
		PlayerPrefs.SetFloat("Event1 Time", 50f); // raced while it was live
		Engine.LoadScene("GameNew");
		Engine.Run(3.5f);
	}

	[Fact]
	public void TitleThenWelcomeThenTheFourButtons()
	{
		TestGame.Fresh();
		Engine.LoadScene("Init");
		Engine.Run(1f);
		Assert.True(TestGame.Shows("TitleTexture"));
		Assert.DoesNotContain(Engine.Gui, g => g.Kind == "button");
		Engine.Run(2.5f);
		Assert.True(TestGame.Shows("WELCOME!"));
		TestGame.Tap("OK");
		Engine.Run(1.1f);
		Assert.Equal(4, Engine.Gui.Count(g => g.Kind == "button"));
		var music = TestGame.Script<AudioSource>("Main Camera");
		Assert.True(music.isPlaying);
		Assert.Equal(1f, music.volume);
		TestGame.Relaunch(); // nothing saved the OK yet
		TestGame.Launch("wait 5", "tap 480 494"); // the program saves as the input ends
		TestGame.Relaunch();
		TestGame.Launch("wait 5"); // WELCOME! only once
		Assert.Equal(4, Engine.Gui.Count(g => g.Kind == "button"));
	}

	[Fact]
	public void CareerWorldsLocksAndTheSlopeCarousel()
	{
		TestGame.Start();
		TestGame.Do("tap 480 494", "tap 463 342", "wait 0.1");
		Assert.True(TestGame.Shows("0/7")); // world 2 asks 7 bronze medals
		TestGame.Do("tap 194 332", "wait 0.1");
		Assert.Equal("STATION", Centre());
		Assert.True(TestGame.Shows("0'31''00")); // bronze target
		TestGame.Do("key right");
		Assert.Equal("DOUBLE GATE", Centre());
		Assert.True(TestGame.Shows("BigLockTexture"));
		TestGame.Do("key left", "key left");
		Assert.Equal("STATION", Centre());
		TestGame.Do("swipe -200", "wait 0.5"); // a drag that slides on by itself
		Assert.Equal("DOUBLE GATE", Centre());
		TestGame.Do("swipe 400", "tap 480 187", "wait 1.1"); // a long drag back, then the centred card: 0.5 s press, 0.5 s load
		Assert.Equal("Station", Application.loadedLevelName);
	}

	[Fact]
	public void RidersRoomBuysRiderSkinAndSkillThenSendsToTheShop()
	{
		TestGame.Start();
		CoinsManagerScript.GetInstance().AddCoins(2500);
		TestGame.Do("tap 480 494", "tap 725 270", "tap 835 114"); // acceleration 250
		Assert.Equal(1, SkillsManagerScript.GetInstance().GetAccelerationSkillLevel(0));
		TestGame.Do("tap 672 497", "tap 835 494"); // next skin, 250
		Assert.True(PlayerManagerScript.GetInstance().IsSkinPurchased(0, 1));
		TestGame.Do("tap 270 571", "wait 0.1"); // the surfer
		TestGame.Tap("2000");
		Assert.True(PlayerManagerScript.GetInstance().IsPlayerPurchased(1));
		Assert.Equal(0, Coins());
		TestGame.Do("tap 835 114", "wait 0.1");
		Assert.True(TestGame.Shows("100000"));
	}

	[Fact]
	public void WorldTourShowsTheEventAndItsPoints()
	{
		WorldTourPlayer();
		WorldTourManagerScript.GetInstance().SetEventTime(55f); // (90 - 55) / 70 x 1000 points, x 3
		TestGame.Do("tap 199 422");
		for (int i = 0; i < 4; i++) // the four help popups of the first visit
			TestGame.Do("tap 480 494", "wait 0.1");
		Assert.True(TestGame.Shows("EVENT 3"));
		Assert.Contains(Engine.Gui, g => g.Text.EndsWith(" REMAINING DAYS"));
		Assert.True(TestGame.Shows("0'55''00"));
		Assert.Equal(2, Engine.Gui.Count(g => g.Text == "1500 PTS")); // event and total
	}

	[Fact]
	public void ReplayListsPastEventsAndUnlocksOneFor1000Coins()
	{
		WorldTourPlayer("VisitedWT", "ReplayDLGShown");
		CoinsManagerScript.GetInstance().AddCoins(1000);
		TestGame.Do("tap 199 422", "tap 480 494", "tap 868 517", "wait 0.1");
		var events = Menu().WTSlopesPropArray;
		Assert.Equal(events[1].m_Name, Centre()); // newest first
		Assert.Equal(0, Pref("Event1 Locked")); // raced while it was live
		TestGame.Tap("1000");
		Assert.Equal(0, Pref("Event2 Locked"));
		Assert.Equal(0, Coins());
		TestGame.Do("key right");
		Assert.Equal(events[0].m_Name, Centre());
	}

	[Fact]
	public void OptionsSaveTheSoundAndShowCredits()
	{
		TestGame.Start();
		TestGame.Do("tap 480 494", "tap 915 44", "wait 0.6", "tap 480 147", "tap 317 348");
		Assert.Contains("int Sound On=0", File.ReadAllLines(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));
		Assert.Contains("url http://www.facebook.com/example.games", Engine.Output);
		TestGame.Tap("CREDITS");
		Engine.Frame();
		Assert.True(TestGame.Shows("A GAME BY"));
		AudioListener.volume = 1;
		Load();
		Assert.Equal(0f, AudioListener.volume);
	}

	[Fact]
	public void AllBronzeInWorldOneOpensWorldTwoAndTheWorldTour()
	{
		Medals(1, 1, 1, 1, 1, 1, 1);
		Assert.False(TestGame.Shows("BigLockTexture")); // world tour button
		TestGame.Do("tap 463 342", "wait 0.1");
		Assert.True(TestGame.Shows("BronzeCupTexture"));
		Assert.DoesNotContain(Engine.Gui, g => g.Text == "BigLockTexture" && g.Rect.x == 527); // world 2
		Assert.True(TestGame.Shows("7/14")); // world 3 asks 14 bronze medals
		TestGame.Do("tap 480 332", "wait 0.1");
		Assert.True(TestGame.Shows("NEW MOUNTAIN!"));
		Assert.Equal(0, Pref("World1AllSilver"));
	}

	[Fact]
	public void HigherMedalsCountForLowerOnesAndUnlockAtTheirExactNeeds()
	{
		TestGame.Start();
		TestGame.Tap("OK");
		for (int i = 0; i < 4; i++)
			PlayerPrefs.SetInt(Scenes.Slopes[i] + " Medal", 4 - i);
		Engine.LoadScene("GameNew");
		var slopes = Menu().SlopesPropArray; // before Start: 4 bronze, 3 silver, 2 gold, 1 super held
		slopes[1].m_nBronze = 4; slopes[1].m_nSilver = 3; slopes[1].m_nGold = 2; slopes[1].m_nSuper = 1;
		slopes[2].m_nBronze = 0; slopes[2].m_nSuper = 2;
		Engine.Frame();
		Assert.Equal(0, Pref("DoubleGate Locked"));
		Assert.Equal(1, Pref("DoubleGate New")); // locked before
		Assert.Equal(1, Pref("Holiday Locked"));
		Assert.Equal(0, Pref("Station New")); // free from the start
	}

	[Fact]
	public void BonusesUnlockAfter5_10_15StartsAndSkillsAfter5SlopesOnce()
	{
		TestGame.Start();
		TestGame.Tap("OK");
		PlayerPrefs.SetInt("NbStart", 10);
		PlayerPrefs.SetInt("PlayedSlopes", 5);
		Load();
		Assert.Equal(1, Pref("SuperStartUnlocked"));
		Assert.Equal(1, Pref("ShowUnlockPerfectPlusDLG"));
		Assert.False(PlayerPrefs.HasKey("ShussUnlocked"));
		Assert.Equal(1, Pref("ShowImproveDLG"));
		TestGame.Do("tap 463 342", "tap 194 332", "wait 0.1");
		Assert.True(TestGame.Shows("CHOOSE YOUR CHAMPION!"));
		TestGame.Do("tap 912 87"); // close box
		PlayerPrefs.SetInt("NbStart", 15);
		Load();
		Assert.Equal(1, Pref("ShowUnlockShussDLG"));
		Assert.Equal(0, Pref("ShowImproveDLG"));
	}

	[Fact]
	public void MoreAppsOfferAfterTheVideoOfferAndLikeAskAfterTenSlopes()
	{
		TestGame.Start();
		AdsManager.GetInstance().DismissRewardedVideo(); // a video offer was declined: the next one waits
		PlayerPrefs.SetInt("ShowUnlockSlopeDLG", 0);
		PlayerPrefs.SetInt("LikeSlopeCount", 10);
		TestGame.Do("tap 480 494", "tap 463 342", "tap 194 332");
		MainMenuScript.bFinishedSlope = true;
		Load();
		Assert.True(TestGame.Shows("MORE APPS"));
		TestGame.Do("tap 912 87", "wait 0.1"); // closed: the cards, and the like ask
		Assert.Contains(Engine.Output, l => l.StartsWith("alert "));
		MainMenuScript.bFinishedSlope = true;
		Load(); // the more-apps wait runs too
		Assert.Equal("STATION", Centre());
		TestGame.Do("alert LIKE");
		Assert.Equal(200, Coins());
		Assert.Equal(1, Pref("GotLikeOnFBFreeCoins"));
		Assert.Contains("url http://www.facebook.com/example.games", Engine.Output);
	}

	[Fact]
	public void NoAdsProductRemovesAdsWithoutCoins()
	{
		TestGame.Start();
		GoogleIAB.AcceptPurchases = true;
		TestGame.Do("tap 480 494", "tap 463 342", "tap 43 44", "tap 278 402", "wait 0.1");
		Assert.Equal(1, Pref("NoAds"));
		Assert.Equal(0, Coins());
	}

	[Fact]
	public void RaceShopCreditsTheSamePacksAndBigOnesRemoveAds()
	{
		TestGame.Start();
		Engine.LoadScene("Station");
		Engine.Frame();
		GoogleIAB.AcceptPurchases = true;
		TestGame.Script<GUIInGameScript>("Main Camera").OpenMoneyDialog();
		TestGame.Do("wait 1", "tap 670 318", "wait 0.1"); // 20000
		Assert.Equal(20000, Coins());
		Assert.Equal(1, Pref("NoAds"));
	}
}
