/*
 * Drives the game headlessly through Engine and TestGame to check the shop, the leaderboards, the
 * friends room and the rewarded videos. Each result is judged by exact lines in Engine.Output, by
 * PlayerPrefs and its saved file, and by what Engine.Gui records. Most tests call TestGame.Start,
 * or TestGame.Fresh where a manager is driven by hand, then advance with Engine.Frame, Engine.Run
 * or TestGame.Do scripts of taps and waits. The store's product ids are read by reflection from a
 * non-public field, so Sku(i) follows the same list the store uses.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Headless;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>The shop, leaderboards, friends, menu offers and the continue by video: billing, Play Games, the phone and rewarded videos.</summary>
public class ServicesTests
{
	/// <summary>
	/// Leaderboard id these tests pair with the slope named Station, as GetBestTime("Station") and
	/// the Leaderboards.txt line show.
	/// </summary>
	const string STATION = "YOUR_LEADERBOARD_ID_STATION";

	/// <summary>
	/// This is List Contains, so only a whole line that matches exactly counts.
	/// </summary>
	static bool Printed(string line) => Engine.Output.Contains(line);

	static int Coins() => CoinsManagerScript.GetInstance().GetNbCoins();

	// The store's product id at that index.
	static string Sku(int i) => ((string[])typeof(StoreManager).GetField("m_ProductIdentifiers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(StoreManager.GetInstance()))[i];

	// Past WELCOME! to the career's slope cards of the first world (Station in the middle).
	static void Career() => TestGame.Do("tap 480 494", "tap 463 342", "tap 194 332", "wait 0.1");

	/// <summary>
	/// Loads the menu scene and runs one frame, so a test can reload it after changing a flag such
	/// as MainMenuScript.bFinishedSlope.
	/// </summary>
	static void Menu()
	{
		Engine.LoadScene("GameNew");
		Engine.Frame();
	}

	[Fact]
	public void ShopRefusesUnpaidCreditsAcceptedAndRestoresBigPacks()
	{
		TestGame.Start();
		var store = StoreManager.GetInstance();
		// GoogleIAB.AcceptPurchases is still false here, so the purchase fails as unpaid and no
		// coins are added.
		store.Purchase(1);
		Engine.Frame();
		Assert.True(Printed("log Purchased Failed : unpaid: " + Sku(1)));
		Assert.Equal(0, Coins());

		GoogleIAB.AcceptPurchases = true;
		store.Purchase(1);
		TestGame.Do("wait 0.1");
		Assert.Equal(3000, Coins());
		Assert.Equal(1, PlayerPrefs.GetInt("Consumed_" + Sku(1)));
		Assert.False(PlayerPrefs.HasKey("NoAds"));

		// A restored purchase of the product at index 4 sets NoAds and marks it consumed, yet the
		// coin count stays at 3000, so restoring gives no coins.
		store.SetPurchases(new List<GooglePurchase> { new GooglePurchase { productId = Sku(4) } });
		Engine.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("NoAds"));
		Assert.Equal(1, PlayerPrefs.GetInt("Consumed_" + Sku(4)));
		Assert.Equal(3000, Coins());

		TestGame.Do("tap 480 494", "tap 463 342", "tap 43 44", "tap 278 98", "wait 0.1"); // the newsletter's free coins, once
		Assert.Contains(Engine.Output, l => l.StartsWith("email subscribe@studio.example | "));
		// The total is 3000 from the pack plus 200 from the newsletter, and reading the file
		// proves it was saved, not only held in memory.
		Assert.Contains("int Coins=3200", File.ReadAllLines(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt")));
		Assert.False(TestGame.Shows("NewsLetterTexture"));
	}

	[Fact]
	public void BetterLocalTimeIsSubmittedAndReachesTheSlopeCard()
	{
		TestGame.Start();
		// Rank 0 means no rank yet, before any board data is in.
		Assert.Equal(0, LeaderBoardManagerScript.GetInstance().GetRank("Station"));
		PlayerPrefs.SetFloat("Station Time", 41.2f);
		LeaderBoardManagerScript.GetInstance().RetrieveLeaderBoardData(STATION); // as the finish dialog does
		TestGame.Do("wait 0.1");
		// The board keeps milliseconds, so 41.2 s is submitted as 41200.
		Assert.Contains(STATION + "=41200", File.ReadAllLines(Path.Combine(Application.persistentDataPath, "Leaderboards.txt")));
		LeaderBoardManagerScript.GetInstance().RetrieveLeaderBoardData(STATION); // as the ten-minute refresh does
		TestGame.Do("wait 0.1");
		Career();
		// 0'41''20 is 41.2 s as minutes, seconds and hundredths; it shows twice because the
		// submitted time is also the best on the board.
		Assert.Equal(2, Engine.Gui.Count(g => g.Text == "0'41''20")); // own best and world best
		Assert.Contains(Engine.Gui, g => g.Kind == "label" && g.Text == "1");
		// The card's leaderboard button opens the Station board by its id.
		TestGame.Do("tap 480 542");
		Assert.True(Printed("leaderboard " + STATION));
	}

	[Fact]
	public void FriendsRoomInvitesBySmsAndMailAndShowsLeaderboards()
	{
		TestGame.Start();
		Career();
		// The first tap opens the friends room; the next three give an SMS, a mail and the
		// leaderboards.
		TestGame.Do("tap 329 542", "tap 277 414", "tap 482 414", "tap 685 414");
		Assert.Contains(Engine.Output, l => l.StartsWith("sms I've Invited you to play"));
		// The invite mail has no address before its first ' | ', unlike the newsletter mail.
		Assert.Contains(Engine.Output, l => l.StartsWith("email  | ") && l.Contains(" | I've Invited you to play"));
		Assert.True(Printed("leaderboards"));
	}

	[Fact]
	public void VideoOfferAfterASlopeGives200CoinsAndStartsTheWait()
	{
		TestGame.Start();
		Career();
		Menu();
		TestGame.Tap("OK"); // UNLOCK A SLOPE, the career's first popup
		// Marks a finished slope so that the reloaded menu offers the video.
		MainMenuScript.bFinishedSlope = true;
		Menu();
		TestGame.Tap("WATCH");
		Assert.True(Printed("video"));
		Engine.Frame();
		Assert.Equal(200, Coins());
		Assert.True(TestGame.Shows("YOUR REWARD"));
		// Once watched, the menu offer is held back, and GetNextRewardedVideoTimeRemaining reports
		// 300 for the wait.
		Assert.False(AdsManager.GetInstance().CanShowRewardedVideo(false));
		Assert.Equal(300, AdsManager.GetInstance().GetNextRewardedVideoTimeRemaining());
	}

	[Fact]
	public void ContinueByVideoResumesTheRace()
	{
		TestGame.Race("Station");
		// Starts the ad service, which otherwise reports no video ready (see
		// DeclinedOfferWaitsButNotTheShopNorTheContinue), so the continue can offer one.
		AdsManager.GetInstance().Initialize();
		var skier = TestGame.Script<ControlSkierSCript>("Skier");
		TestGame.Do("tap 480 277"); // START
		// Both loops stop after 600 frames, so a state that never comes fails on the asserts below
		// instead of hanging the test.
		for (int i = 0; i < 600 && !skier.IsPlaying(); i++)
			Engine.Frame();
		skier.Crashed();
		for (int i = 0; i < 600 && !TestGame.Shows("CONTINUE ?"); i++)
			Engine.Frame();
		// After a second, the tap plays the video; five seconds later the race must be running
		// again with the continue marked as used.
		TestGame.Do("wait 1", "tap 596 456");
		Assert.True(Printed("video"));
		TestGame.Do("wait 5");
		Assert.True(skier.IsPlaying());
		Assert.True(skier.UsedContinueJoker());
	}

	[Fact]
	public void PaymentsWaitForBillingAndInventory()
	{
		TestGame.Fresh();
		// Fresh leaves the managers unstarted, so the test creates the billing listener and calls
		// Init itself.
		GoogleIABEventListener.GetInstance();
		var store = StoreManager.GetInstance();
		store.Init();
		Assert.False(store.CanMakePayments());
		// Billing support comes one frame after Init and the inventory one frame later; payments
		// are allowed only when both are in.
		Engine.Frame();
		Assert.True(store.isBillingSupported());
		Assert.False(store.CanMakePayments());
		Engine.Frame();
		Assert.True(store.CanMakePayments());
		Assert.Equal(GoogleIAB.PLACEHOLDER_PRICE, store.GetPrice(1));
	}

	[Fact]
	public void MissingSkuHasNoPrice()
	{
		TestGame.Fresh();
		var store = StoreManager.GetInstance();
		Assert.Equal("----", store.GetPrice(0));
		// The single entry is Sku(1), not Sku(0), so index 0 still has no price: a price counts
		// only where the list position and the product id agree.
		store.SetSkus(new List<GoogleSkuInfo> { new GoogleSkuInfo { productId = Sku(1), price = "2" } });
		Assert.Equal("----", store.GetPrice(0));
		Assert.Equal("----", store.GetPrice(1)); // past the list's end
	}

	[Fact]
	public void OwnedProductIsConsumedOnResponse7ButNoAdsIsKept()
	{
		TestGame.Start();
		var store = StoreManager.GetInstance();
		// Response 7 is the billing code for an item already owned. The owned product at index 2
		// gets consumed while index 6 gets no Consumed_ key, and no purchase is left pending.
		store.Purchase(2);
		store.PurchaseFailed("owned", 7);
		store.Purchase(6);
		store.PurchaseFailed("owned", 7);
		Engine.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("Consumed_" + Sku(2)));
		Assert.False(PlayerPrefs.HasKey("Consumed_" + Sku(6)));
		Assert.False(store.IsPurchasing());
	}

	[Fact]
	public void BestTimeIsTheFasterOfBoardAndPlayer()
	{
		TestGame.Fresh();
		var boards = LeaderBoardManagerScript.GetInstance();
		// The best time is the faster of the board's and the player's, but 0 until the player's
		// time is set. 45 against 40 gives 40, 38 against 40 gives 38, and a slope with no board
		// gives 0.
		boards.SetBestTime(STATION, 40f);
		Assert.Equal(0f, boards.GetBestTime("Station")); // the player's time not loaded yet
		boards.SetTime(STATION, 45f);
		Assert.Equal(40f, boards.GetBestTime("Station"));
		boards.SetTime(STATION, 38f);
		Assert.Equal(38f, boards.GetBestTime("Station"));
		Assert.Equal(0f, boards.GetBestTime("Nowhere"));
	}

	[Fact]
	public void BoardsAreLoadedAgainAfterTenMinutes()
	{
		TestGame.Start();
		// Counts the log line as it is spelled in the output.
		int Loads() => Engine.Output.Count(l => l == "log RETRIEVE ALL LIEDERBOARD DATA");
		Assert.Equal(1, Loads());
		// 595 s stays under ten minutes; ten more seconds, 605 in all, pass the 600 s mark and
		// load the boards again.
		Engine.Run(595f);
		Assert.Equal(1, Loads());
		Engine.Run(10f);
		Assert.Equal(2, Loads());
	}

	[Fact]
	public void DeclinedOfferWaitsButNotTheShopNorTheContinue()
	{
		TestGame.Fresh();
		var ads = AdsManager.GetInstance();
		Assert.False(ads.CanShowRewardVideoImmediately()); // service not started
		ads.Initialize();
		// Declining starts the wait for the menu offer only. CanShowRewardedVideo(true), the
		// offer, now says no, while false, as used by the shop and the continue, still says yes.
		ads.DismissRewardedVideo();
		Assert.False(ads.CanShowRewardedVideo(true));
		Assert.True(ads.CanShowRewardedVideo(false));
		Assert.True(ads.CanShowRewardVideoImmediately());
	}
}
