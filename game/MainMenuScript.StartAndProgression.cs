using UnityEngine;
using Prime31;

public partial class MainMenuScript : MonoBehaviour
{
	/// <summary>
	/// Coins of each store product, by StoreManager's product index; index 6 (No Ads) gives none.
	/// The menu and the race's shop both credit through CreditProduct, which reads this table.
	/// </summary>
	public static int[] PRODUCT_COINS = new int[] { 1000, 3000, 7000, 20000, 45000, 100000, 0 };

	// Every popup flag that OnGUI reads; ShowPopup is raised at the scene start while one waits.
	private static string[] POPUP_KEYS = new string[] {
		"ShowNewModeDLG", "ShowWTLockedDLG", "ShowImproveDLG", "ShowUnlockMnt2DLG", "ShowUnlockMnt3DLG",
		"ShowUnlockSuperStartDLG", "ShowUnlockPerfectPlusDLG", "ShowUnlockShussDLG", "ShowUnlockSlopeDLG",
		"ShowWTHelp1DLG", "ShowWTHelp2DLG", "ShowWTHelp3DLG", "ShowWTHelp4DLG", "ShowWTHelp5DLG", "ShowWTReplayDLG"
	};

	/// <summary>
	/// Runs each time the menu scene loads, before the first Update.
	/// </summary>
	public virtual void Start()
	{
		CoordRatioX = (float)Screen.width/960;
		CoordRatioY = (float)Screen.height/640;
		CoordRatio = CoordRatioX/CoordRatioY;

		// The title splash and its fade drive this source's volume from Update.
		Audio = GetComponent<AudioSource>();
		if (AmbientSounds.Length > 0)
		{
			Audio.clip = AmbientSounds[Random.Range(0, AmbientSounds.Length)];
			Audio.Play();
		}
		if (!PlayerPrefs.HasKey("Sound On"))
			PlayerPrefs.SetInt("Sound On", 1);
		AudioListener.volume = PlayerPrefs.GetInt("Sound On");

		PlayerManagerScript.GetInstance().InitSkinMap(SkierSkinMap, SurferSkinMap, SleigherSkinMap);
		DisablePlayers();
		CurrentTip = Random.Range(0, TipsArray.Length);

		WorldTourManagerScript.GetInstance().Init(EventNumber, EventEndDay, EventEndMonth, EventEndYear, EventTimeMin, EventTimeMax, EventMaxPoints, EventPointsMultiplier, EventBronzeMedalGift, EventSilverMedalGift, EventGoldMedalGift, EventSuperMedalGift, EventSkinGiftNo, EventBronzeMedalTime, EventSilverMedalTime, EventGoldMedalTime, EventSuperMedalTime);
		CurrentEventNo = EventNumber;
		// The replay carousel lists the past events, newest first. One listed for the first time
		// is locked unless it was raced while it was live (its "<level> Time" exists).
		WTReverseSlopesPropArray = new WTSlopeProps[Mathf.Max(0, CurrentEventNo - 1)];
		for (int i = 0; i < WTReverseSlopesPropArray.Length; i++)
		{
			WTReverseSlopesPropArray[i] = WTSlopesPropArray[CurrentEventNo - 2 - i];
			string eventLevel = WTReverseSlopesPropArray[i].m_LevelName;
			if (!PlayerPrefs.HasKey(eventLevel + " Locked"))
				PlayerPrefs.SetInt(eventLevel + " Locked", PlayerPrefs.HasKey(eventLevel + " Time") ? 0 : 1);
		}
		eGift[] gifts = new eGift[] { EventBronzeMedalGift, EventSilverMedalGift, EventGoldMedalGift, EventSuperMedalGift };
		for (int i = 0; i < 4; i++)
			RewardsTextures[i] = (Texture2D)Resources.Load(gifts[i].ToString());

		LeaderBoardManagerScript.GetInstance().Authenticate();

		if (PlayerPrefs.HasKey("RateSlopeCount"))
			NbSlopesSinceLastRatePopup = PlayerPrefs.GetInt("RateSlopeCount");
		if (PlayerPrefs.HasKey("LikeSlopeCount"))
			NbSlopesSinceLastLikePopup = PlayerPrefs.GetInt("LikeSlopeCount");

		UpdateProgression();

		// The offers follow a finished slope only, once.
		if (bFinishedSlope)
		{
			bFinishedSlope = false;
			if (AdsManager.GetInstance().CanShowRewardedVideo(true))
				m_bShowRewardedVideoDialog = true;
			else if (AdsManager.GetInstance().IsMoreAppsTime() && (PlayerPrefs.GetInt("GotSPFreeCoins") == 0 || PlayerPrefs.GetInt("GotJTFreeCoins") == 0))
				m_bShowMoreAppsDialog = true;
		}
	}

	/// <summary>
	/// Counts the career medals and sets from them the slope locks, "new" labels, cups, world tour
	/// and bonus unlocks, and the popup flags. Flags shown once are guarded by their own key: the
	/// popup's OK writes 0, so an existing key means it was raised before.
	/// </summary>
	public virtual void UpdateProgression()
	{
		// A slope with gold counts for bronze, silver and gold.
		m_nBronzeMedals = 0;
		m_nSilverMedals = 0;
		m_nGoldMedals = 0;
		m_nSuperMedals = 0;
		for (int i = 0; i < SlopesPropArray.Length; i++)
		{
			int medal = PlayerPrefs.GetInt(SlopesPropArray[i].m_LevelName + " Medal");
			if (medal >= 1) m_nBronzeMedals++;
			if (medal >= 2) m_nSilverMedals++;
			if (medal >= 3) m_nGoldMedals++;
			if (medal >= 4) m_nSuperMedals++;
		}

		bool anyLocked = false;
		for (int i = 0; i < SlopesPropArray.Length; i++)
		{
			SlopeProps slope = SlopesPropArray[i];
			if (m_nBronzeMedals >= slope.m_nBronze && m_nSilverMedals >= slope.m_nSilver && m_nGoldMedals >= slope.m_nGold && m_nSuperMedals >= slope.m_nSuper)
			{
				// Only a slope stored as locked becomes unlocked; one free from the start is not new.
				if (PlayerPrefs.GetInt(slope.m_LevelName + " Locked") != 0)
				{
					PlayerPrefs.SetInt(slope.m_LevelName + " New", 1);
					if (i == WorldStartLevel[1])
						PlayerPrefs.SetInt("ShowUnlockMnt2DLG", 1);
					else if (i == WorldStartLevel[2])
						PlayerPrefs.SetInt("ShowUnlockMnt3DLG", 1);
				}
				PlayerPrefs.SetInt(slope.m_LevelName + " Locked", 0);
			}
			else
			{
				PlayerPrefs.SetInt(slope.m_LevelName + " Locked", 1);
				anyLocked = true;
			}
		}
		if (anyLocked && !PlayerPrefs.HasKey("ShowUnlockSlopeDLG"))
			PlayerPrefs.SetInt("ShowUnlockSlopeDLG", 1);

		// Cups: World<N>AllBronze .. AllSuper once every slope of world N holds that medal.
		string[] metals = new string[] { "Bronze", "Silver", "Gold", "Super" };
		for (int w = 0; w < WorldStartLevel.Length; w++)
		{
			int worldMedal = 4;
			for (int i = WorldStartLevel[w]; i <= WorldEndLevel[w] && i < SlopesPropArray.Length; i++)
				worldMedal = Mathf.Min(worldMedal, PlayerPrefs.GetInt(SlopesPropArray[i].m_LevelName + " Medal"));
			for (int m = 0; m < worldMedal; m++)
				PlayerPrefs.SetInt("World" + (w + 1).ToString() + "All" + metals[m], 1);
		}

		if (PlayerPrefs.GetInt(SlopesPropArray[WorldStartLevel[1]].m_LevelName + " Locked") == 0)
			PlayerPrefs.SetInt("WorldTourUnlocked", 1);

		// Bonuses unlock after 5, 10 and 15 race starts.
		int nbStart = PlayerPrefs.GetInt("NbStart");
		UnlockBonus(nbStart >= NB_START_BEFORE_BONUS_INFO, "SuperStartUnlocked", "ShowUnlockSuperStartDLG");
		UnlockBonus(nbStart >= NB_START_BEFORE_BONUS_INFO * 2, "PerfectPlusUnlocked", "ShowUnlockPerfectPlusDLG");
		UnlockBonus(nbStart >= NB_START_BEFORE_BONUS_INFO * 3, "ShussUnlocked", "ShowUnlockShussDLG");
		if (PlayerPrefs.GetInt("PlayedSlopes") >= NB_SLOPES_BEFORE_SKILL_INFO && !PlayerPrefs.HasKey("ShowImproveDLG"))
			PlayerPrefs.SetInt("ShowImproveDLG", 1);

		// First launch: WELCOME!
		if (!PlayerPrefs.HasKey("ShowNewModeDLG"))
			PlayerPrefs.SetInt("ShowNewModeDLG", 1);
		// The riders button's NEW label; its room writes 0.
		if (NewSkins && !PlayerPrefs.HasKey("ShowNewSkins"))
			PlayerPrefs.SetInt("ShowNewSkins", 1);
		PlayerPrefs.Save();

		ShowPopup = false;
		for (int i = 0; i < POPUP_KEYS.Length; i++)
			if (PlayerPrefs.GetInt(POPUP_KEYS[i]) == 1)
				ShowPopup = true;
	}

	public virtual void UnlockBonus(bool _reached, string _unlockedKey, string _dialogKey)
	{
		if (_reached && !PlayerPrefs.HasKey(_unlockedKey))
		{
			PlayerPrefs.SetInt(_unlockedKey, 1);
			PlayerPrefs.SetInt(_dialogKey, 1);
		}
	}

	/// <summary>
	/// Sent by StoreManager to Camera.main when a purchase succeeds; the dated promo calls it too.
	/// </summary>
	public virtual void PurchasedProduct(int _productIndex)
	{
		CreditProduct(_productIndex);
		GetComponent<AudioSource>().PlayOneShot(CoinRewardSound);
	}

	/// <summary>
	/// Credits the coins of the pack at that index; indexes 3 to 6 also remove the ads, as
	/// StoreManager.SetPurchases does for restored purchases. An unknown index credits nothing.
	/// </summary>
	public static void CreditProduct(int _productIndex)
	{
		if (_productIndex < 0 || _productIndex >= PRODUCT_COINS.Length)
			return;
		if (PRODUCT_COINS[_productIndex] > 0)
			CoinsManagerScript.GetInstance().AddCoins(PRODUCT_COINS[_productIndex]);
		if (_productIndex >= 3)
		{
			PlayerPrefs.SetInt("NoAds", 1);
			PlayerPrefs.Save();
		}
	}

	public virtual void OpenFacebookPage()
	{
		Application.OpenURL(FACEBOOKADRESS);
	}

	/// <summary>
	/// Asks on the phone's alert for a like; the answer arrives later through the alert event.
	/// </summary>
	public virtual void StartAskForFBLikePopup()
	{
		EtceteraAndroidManager.alertButtonClickedEvent -= FBLikeAlertButtonClicked;
		EtceteraAndroidManager.alertButtonClickedEvent += FBLikeAlertButtonClicked;
		EtceteraAndroid.showAlert("LIKE US!", "Like our Facebook page and earn 200 coins!", "LIKE", "NO THANKS");
	}

	/// <summary>
	/// LIKE does what the shop's Facebook button does. Uses no component, since the menu may
	/// have been unloaded before the answer comes.
	/// </summary>
	public virtual void FBLikeAlertButtonClicked(string _button)
	{
		EtceteraAndroidManager.alertButtonClickedEvent -= FBLikeAlertButtonClicked;
		if (_button == "LIKE" && PlayerPrefs.GetInt("GotLikeOnFBFreeCoins") == 0)
		{
			CoinsManagerScript.GetInstance().AddCoins(200);
			OpenFacebookPage();
			PlayerPrefs.SetInt("GotLikeOnFBFreeCoins", 1);
			PlayerPrefs.Save();
		}
	}
}
