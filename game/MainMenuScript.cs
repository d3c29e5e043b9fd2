/*
 * Holds the main menu component's data: inspector-assigned GUI styles, textures, sounds, per-slope
 * and event settings, plus a set of static fields that carry menu state from one instance of the
 * component to the next. The constructor gives the private and runtime fields their starting
 * values, such as the five slope-slot layouts, the three world level ranges and the tip strings.
 * The shown logic is a set of lookups keyed by level name. AwardMedal turns a finish time into a
 * medal by asking GetMedalTime for each threshold from super down to bronze. GetMedalTime
 * delegates the choice of one of four times to PickMedalTime, while GetLeaderBoardId and
 * GetPlayerType map a level name or player index to a fixed string.
 */
using System;
using UnityEngine;

[Serializable]
public partial class MainMenuScript : MonoBehaviour
{
    /// <summary>
    /// The public GUIStyle, Texture2D and AudioClip fields that follow are not touched by the
    /// constructor. They get their content from the component as saved in the scene.
    /// </summary>
    public GUISkin guiSkin;
    public GUIStyle TitleGUIStyle;
    public GUIStyle LeaderBoardsButtonGUIStyle;
    public GUIStyle InviteFriendButtonGUIStyle;
    public GUIStyle SlopeTimesGUIStyle;
    public GUIStyle FriendsInfoGUIStyle;
    public GUIStyle UnlockGUIStyle;
    public GUIStyle ShoppingButtonGUIStyle;
    public GUIStyle ShoppingInfosGUIStyle;
    public GUIStyle CoinsButtonGUIStyle;
    public GUIStyle Coins1000ButtonGUIStyle;
    public GUIStyle NoAdButtonGUIStyle;
    public GUIStyle CoinsNumberGUIStyle;
    public GUIStyle CoinsPriceGUIStyle;
    public GUIStyle CloseButtonGUIStyle;
    public GUIStyle FreeCoinsButtonGUIStyle;
    public GUIStyle GameCenterButtonGUIStyle;
    public GUIStyle FaceBookButtonGUIStyle;
    public GUIStyle MailButtonGUIStyle;
    public GUIStyle SMSButtonGUIStyle;
    public GUIStyle OptionsButtonGUIStyle;
    public GUIStyle OptionsFaceBookBtnGUIStyle;
    public GUIStyle OptionsTwitterBtnGUIStyle;
    public GUIStyle OptionsMailBtnGUIStyle;
    public GUIStyle OptionsWWWBtnGUIStyle;
    public GUIStyle SoundGUIStyle;
    public GUIStyle NoSoundGUIStyle;
    public GUIStyle CloseBoxGUIStyle;
    public GUIStyle ButtonGUIStyle;
    public GUIStyle GreenButtonGUIStyle;
    public GUIStyle CreditSmallFontGUIStyle;
    public GUIStyle CreditBigFontGUIStyle;
    public GUIStyle BackToOptionBtnGUIStyle;
    public GUIStyle TipsGUIStyle;
    public GUIStyle SkillMenuGUIStyle;
    public GUIStyle SkillGaugeTitleGUIStyle;
    public GUIStyle SkillBuyBtnGUIStyle;
    public GUIStyle DialogTextGUIStyle;
    public GUIStyle DialogTitleGUIStyle;
    public GUIStyle SkinLeftBtnGUIStyle;
    public GUIStyle SkinRightBtnGUIStyle;
    public GUIStyle PlayerLeftBtnGUIStyle;
    public GUIStyle PlayerRightBtnGUIStyle;
    public GUIStyle ReturnToHomeBtnGUIStyle;
    public GUIStyle WorldStartBtnGUIStyle;
    public GUIStyle CareerBtnGUIStyle;
    public GUIStyle WorldTourBtnGUIStyle;
    public GUIStyle RidersBtnGUIStyle;
    public GUIStyle RewardsMenuBtnGUIStyle;
    public GUIStyle WorldTourLeaderBoardBtnGUIStyle;
    public GUIStyle WorldTourHelpBtnGUIStyle;
    public GUIStyle EventStartBtnGUIStyle;
    public GUIStyle EventPointsGUIStyle;
    public GUIStyle EventPlaceGUIStyle;
    public GUIStyle MedalCountGUIStyle;
    public GUIStyle AppStoreBtnGUIStyle;
    public GUIStyle WorldTourReplayBtnGUITStyle;
    public GUIStyle WorldTourReplay2014BtnGUITStyle;
    public GUIStyle WorldTourReplay2015BtnGUITStyle;
    public GUIStyle VideoRewardGUIStyle;
    public GUIStyle NextVideoTimeGUIStyle;
    public GUIStyle SPButtonGUIStyle;
    public GUIStyle JTButtonGUIStyle;
    public Texture2D BackgroundTexture;
    public Texture2D SlopeWindowTexture;
    public Texture2D FriendsBoardTexture;
    public Texture2D FriendsBoardLinesTexture;
    public Texture2D LocalTimeIcon;
    public Texture2D WorldBestTimeIcon;
    public Texture2D WorldPositionIcon;
    public Texture2D EventPointsIcon;
    public Texture2D WorldTourPointsIcon;
    public Texture2D MedalSlotTexture;
    public Texture2D LocalTimeSlotTexture;
    public Texture2D WorldRankingSlotsTexture;
    public Texture2D SuperMedalTexture;
    public Texture2D GoldMedalTexture;
    public Texture2D SilverMedalTexture;
    public Texture2D BronzeMedalTexture;
    public Texture2D[] LoadingTexturesArray;
    public Texture2D BigLockTexture;
    public Texture2D SmallLockTexture;
    public Texture2D CoinsIconTexture;
    public Texture2D NewsLetterTexture;
    public Texture2D BulleTexture;
    public Texture2D BulleHDTexture;
    public Texture2D RatingTexture;
    public Texture2D SquarePlanetTexture;
    public Texture2D FaceBookTexture;
    public Texture2D TitleTexture;
    public Texture2D DialogBoxTexture;
    public Texture2D CaltarixCreditLogoTexture;
    public Texture2D TextBackgroundTexture;
    public Texture2D SkillGaugeTexture;
    public Texture2D SkillBlueBrickTexture;
    public Texture2D SkillGreenBrickTexture;
    public Texture2D NewTrackTexture;
    public Texture2D SkillsBoard;
    public Texture2D[] SkinIcons;
    public Texture2D[] PlayerPosters;
    public Texture2D CurrentPlayerTexture;
    public Texture2D WorldTourEventCartouche;
    public Texture2D WorldTourEventWindowTexture;
    public Texture2D RewardLineTexture;
    public Texture2D CheckRewardTexture;
    public Texture2D[] PopupTexture;
    public Texture2D[] FlagAnimTexture;
    public Texture2D World1Texture;
    public Texture2D World2Texture;
    public Texture2D World3Texture;
    public Texture2D EmptyCupTexture;
    public Texture2D BronzeCupTexture;
    public Texture2D SilverCupTexture;
    public Texture2D GoldCupTexture;
    public Texture2D SuperCupTexture;
    public Texture2D BandeauTexture;
    public Texture2D NewLabelTexture;
    public Texture2D CrossedTexture;
    public Texture2D SponsorTexture;
    public Texture2D JumpTrailTexture;
    public Texture2D WatchVideoTexture;
    public Texture2D CoinsRewardTexture;
    public AudioClip[] AmbientSounds;
    public AudioClip TocSound;
    public AudioClip BonusStatSound;
    public AudioClip OpenDialogSound;
    public AudioClip BuyClotheSound;
    public AudioClip BuySurferSound;
    public AudioClip BuySleigherSound;
    public AudioClip CoinRewardSound;
    public SlopeProps[] SlopesPropArray;
    public WTSlopeProps[] WTSlopesPropArray;
    public Texture2D[] WTEventsFlags;
    /// <summary>
    /// Private and without SerializeField, so Unity does not fill it from the scene. It stays null
    /// unless code assigns it at runtime, unlike the public WTSlopesPropArray above it.
    /// </summary>
    private WTSlopeProps[] WTReverseSlopesPropArray;
    /// <summary>
    /// Static, so the replay year starting at 2015 belongs to the type. Every instance of the menu
    /// reads and writes the same value, and a newly created instance sees whatever the last one
    /// left.
    /// </summary>
    [NonSerialized]
    private static int m_nCurrentReplayYear = 2015;
    private int m_nCurrentReplayEventNo;
    public GameObject[] Players;
    public int[] SkierSkinMap;
    public int[] SurferSkinMap;
    public int[] SleigherSkinMap;
    public int EventNumber;
    public int EventEndDay;
    public int EventEndMonth;
    public int EventEndYear;
    public float EventTimeMin;
    public float EventTimeMax;
    /// <summary>
    /// The constructor sets this to 10000, but as a public serialized field it is overwritten by
    /// any value stored on the component in the scene when Unity deserializes it.
    /// </summary>
    public int EventMaxPoints;
    public int EventPointsMultiplier;
    public eGift EventBronzeMedalGift;
    public eGift EventSilverMedalGift;
    public eGift EventGoldMedalGift;
    public eGift EventSuperMedalGift;
    public int EventSkinGiftNo;
    public float EventBronzeMedalTime;
    public float EventSilverMedalTime;
    public float EventGoldMedalTime;
    public float EventSuperMedalTime;
    public bool NewSkins;
    public int posx;
    public int posy;
    public float dx;
    public float dy;
    private Texture2D[] RewardsTextures;
    /// <summary>
    /// Filled with eleven strings by the constructor. Any index into it must therefore lie between
    /// 0 and 10.
    /// </summary>
    private string[] TipsArray;
    private int CurrentTip;
    [NonSerialized]
    private static int m_nCurrentSlope;
    [NonSerialized]
    private static int ACCELERATION_SKILL_PRICE = 1500;
    [NonSerialized]
    private static int AGILITY_SKILL_PRICE = 5000;
    [NonSerialized]
    private static int NORMAL_SPEED_SKILL_PRICE = 500;
    [NonSerialized]
    private static int SHUSS_SPEED_SKILL_PRICE = 200;
    [NonSerialized]
    private static int NB_SLOPES_BEFORE_SKILL_INFO = 5;
    [NonSerialized]
    private static int NB_START_BEFORE_BONUS_INFO = 5;
    /// <summary>
    /// Number of seconds in one day: 24 hours × 60 minutes × 60 seconds = 86400. It is public
    /// static, so other scripts can use it without a menu instance.
    /// </summary>
    [NonSerialized]
    public static double SECS_PER_DAY = 86400.0;
    [NonSerialized]
    private static string CurrentSlopeName = string.Empty;
    /// <summary>
    /// The current room, the room to return to and the main room all start at eMain. Being static,
    /// they are shared by all instances and keep their values when a new menu instance is created.
    /// </summary>
    [NonSerialized]
    private static eGUIRoom GUIRoom = eGUIRoom.eMain;
    [NonSerialized]
    private static eGUIRoom GUIReturnRoom = eGUIRoom.eMain;
    [NonSerialized]
    private static eGUIRoom GUIMainRoom = eGUIRoom.eMain;
    [NonSerialized]
    private static bool ShowGameTitleSplashScreen = true;
    [NonSerialized]
    private static string GoogleplayLinkWeb = "http://play.google.com/store/apps/details?id=com.example.skichampion_android";
    [NonSerialized]
    private static string GoogleplayLinkAndroid = "market://details?id=com.example.skichampion_android";
    [NonSerialized]
    private static float SCROLL_SHIFT_THRESHOLD = 25f;
    [NonSerialized]
    private static string FACEBOOKADRESS = "http://www.facebook.com/example.games";
    [NonSerialized]
    private static string FACEBOOKAPP = "fb://profile/000000000000000";
    [NonSerialized]
    private static int m_nCurrentWTRSlope;
    [NonSerialized]
    private static int m_nCurrentCareerSlope;
    private float m_fScrollShift;
    /// <summary>
    /// Target positions for five slope slots, from two before the centre to two after, set in the
    /// constructor. The Actual* ratio and position fields below hold a separate set of values per
    /// slot.
    /// </summary>
    private Vector2 SlopeMinus2Pos;
    private Vector2 SlopeMinus1Pos;
    private Vector2 SlopeMiddlePos;
    private Vector2 SlopePlus1Pos;
    private Vector2 SlopePlus2Pos;
    private float ActualSlopeMinus2Ratio;
    private float ActualSlopeMinus1Ratio;
    private float ActualSlopeMiddleRatio;
    private float ActualSlopePlus1Ratio;
    private float ActualSlopePlus2Ratio;
    private Vector2 ActualSlopeMinus2Pos;
    private Vector2 ActualSlopeMinus1Pos;
    private Vector2 ActualSlopeMiddlePos;
    private Vector2 ActualSlopePlus1Pos;
    private Vector2 ActualSlopePlus2Pos;
    private bool m_bSnaped;
    private bool m_bAutoScroll;
    private bool m_bMoved;
    private eGCState GCState;
    private int m_nCurrentGCLeaderboard;
    private Vector2 scrollPosition;
    private float m_fSlopeSelectionBtnAnimTimeElapsed;
    private bool m_bSlopeSelectionBtnAnim;
    private bool m_bLoading;
    private float m_fTimeElapsedSinceLastLoadingFrame;
    private int m_nLoadingCurrentFrame;
    private int m_nBronzeMedals;
    private int m_nSilverMedals;
    private int m_nGoldMedals;
    private int m_nSuperMedals;
    [NonSerialized]
    private static bool ProductsLoaded;
    [NonSerialized]
    private static bool ShowPopup;
    private float m_fGameTitleSplashScreenTime;
    private float m_fGameTitleSplashScreenElapsedTime;
    private AudioSource Audio;
    [NonSerialized]
    private static bool FlurrySessionStarted;
    private bool AmbientVolumeFade;
    private float FadeVolumeTime;
    private float FadeVolumeElapsedTime;
    private bool OptionsDialogPopping;
    private float OptionsDialogPopElapsedTime;
    private bool FriendsBoardScrollingOn;
    private float m_fLoadTotalTime;
    private bool WaitToLoad;
    private float iphone5Shift;
    private float iphone5HalfShift;
    [NonSerialized]
    private static bool InitChartBoostInterstitial;
    [NonSerialized]
    private static DateTime ChartBoostRefTime;
    private float ScrollShiftRatio;
    [NonSerialized]
    private static bool PushRegistered;
    [NonSerialized]
    public static int CurrentSelectedPlayer;
    [NonSerialized]
    public static int CurrentSelectedSkin;
    [NonSerialized]
    private static bool bShowInitialInterstitial;
    private bool bUpdate;
    /// <summary>
    /// Paired by world index with WorldEndLevel: entry n gives the first level of world n and
    /// WorldEndLevel[n] its last, both inclusive.
    /// </summary>
    private int[] WorldStartLevel;
    private int[] WorldEndLevel;
    [NonSerialized]
    private static int CurrentWorld;
    private float GlowOpacity;
    private float GlowIncr;
    [NonSerialized]
    private static int[] RankingArray = new int[21];
    [NonSerialized]
    private static float[] WorldBestArray = new float[21];
    [NonSerialized]
    private static int[] TimeArray = new int[21];
    [NonSerialized]
    private static GameCenterLeaderboardData[] GameCenterData = new GameCenterLeaderboardData[21];
    private float TimeElapsedSinceLastFlagAnimFrame;
    private int FlagAnimFrameIndex;
    private int CurrentEventNo;
    private int NbSlopesSinceLastRatePopup;
    private int NbSlopesSinceLastLikePopup;
    [NonSerialized]
    public static int NB_COINS_FOR_NEW_SLOPE = 12;
    [NonSerialized]
    private static int NbSlopesSinceLastAd;
    [NonSerialized]
    public static bool bFinishedSlope;
    private float CoordRatioX;
    private float CoordRatioY;
    private float CoordRatio;
    private bool m_bReviewOn;
    private bool m_bShowRewardedVideoDialog;
    private bool m_bShowReward;
    private bool m_bRewardedVideoPlaying;
    private float m_fShowRewardTimeLeft;
    private bool m_bShowMoreAppsDialog;
    [NonSerialized]
    public static bool bLasAdWasChartboost = true;

    /// <summary>
    /// Runs when Unity creates the component, before serialized data is applied. Public serialized
    /// fields set here can therefore be replaced by scene values, while private non-serialized
    /// fields keep these defaults.
    /// </summary>
    public MainMenuScript()
    {
        this.EventMaxPoints = 10000;
        // Fixed at four slots, all starting null. Code that stores reward textures here must stay
        // within indices 0 to 3.
        this.RewardsTextures = new Texture2D[] {null, null, null, null};
        this.TipsArray = new string[] { 
            "Improve your skier in the skill tab, accessible from the main menu", "To unlock a slope, get enough medals", "Invite your friends on Google Play and compare each other's best times right from within the game!", "Brush past gates to earn bonus time. That's how you'll get Gold medals!", "Hard turns will slow your skier down. Anticipate every turn to win the Gold medal!", "3 bonus are available before each race! 'Super Start', 'Turbo' and 'Super Perfect'!", "Earn coins by grabbing them on the track and by winning medals!", "The 'Super Perfect' bonus doubles the time saved by grazing doors", "The 'Turbo' lets you boost your speed for 5 seconds, only once per race", "The snowboarder is faster when turning", 
            "The sledge has the highest top speed"
         };
        // Five slots laid out left to right at x = -485, -100, 245, 710 and 1160. The middle slot
        // sits higher, at y = 40 instead of 100. It also has ratio 1, while the four side slots
        // use 0.75.
        this.SlopeMinus2Pos = new Vector2(-485f, 100f);
        this.SlopeMinus1Pos = new Vector2(-100f, 100f);
        this.SlopeMiddlePos = new Vector2(245f, 40f);
        this.SlopePlus1Pos = new Vector2(710f, 100f);
        this.SlopePlus2Pos = new Vector2(1160f, 100f);
        this.ActualSlopeMinus2Ratio = 0.75f;
        this.ActualSlopeMinus1Ratio = 0.75f;
        this.ActualSlopeMiddleRatio = 1f;
        this.ActualSlopePlus1Ratio = 0.75f;
        this.ActualSlopePlus2Ratio = 0.75f;
        this.GCState = eGCState.eIdle;
        this.scrollPosition = new Vector2(0f, 0f);
        this.m_fGameTitleSplashScreenTime = 3f;
        this.FadeVolumeTime = 1f;
        this.ScrollShiftRatio = 1f;
        // Three worlds of seven levels each. World 0 spans levels 0 to 6, world 1 spans 7 to 13
        // (13 − 7 + 1 = 7) and world 2 spans 14 to 20. Together they cover all 21 level indices.
        this.WorldStartLevel = new int[] { 0, 7, 14 };
        this.WorldEndLevel = new int[] { 6, 13, 20 };
        this.GlowOpacity = 1f;
        this.GlowIncr = 1f;
        this.CurrentEventNo = 1;
        this.NbSlopesSinceLastRatePopup = 7;
        this.NbSlopesSinceLastLikePopup = 6;
        this.m_fShowRewardTimeLeft = 1f;
    }

    /// <summary>
    /// Checks the thresholds from fastest to slowest: metal 4 (super), then 3 (gold), 2 (silver), 1
    /// (bronze). The first one the time does not exceed wins. A time equal to a threshold earns
    /// that medal, because the test is strictly greater-than. For Station: 21.5 ≤ 22 gives eSuper;
    /// 27 is above 22 and 25 but not 28, giving eSilver; 31 gives eBronze; 31.1 gives eNone. An
    /// unknown level name makes every threshold 0, so any positive time yields eNone.
    /// </summary>
    public virtual eMedalMaterial AwardMedal(string _levelName, float _time)
    {
        return ((_time > GetMedalTime(4, _levelName)) ? ((_time > GetMedalTime(3, _levelName)) ? ((_time > GetMedalTime(2, _levelName)) ? ((_time > GetMedalTime(1, _levelName)) ? eMedalMaterial.eNone : eMedalMaterial.eBronze) : eMedalMaterial.eSilver) : eMedalMaterial.eGold) : eMedalMaterial.eSuper);
    }

    /// <summary>
    /// Exact, case-sensitive match on the 21 career slope names. A null name returns null, as does
    /// any name not listed, including the Event1 to Event7 names that GetMedalTime does know.
    /// </summary>
    public static string GetLeaderBoardId(string _LevelName)
    {
        if (_LevelName != null)
        {
            if (_LevelName == "DeadWood")
            {
                return "LEADERBOARD_ID_DEADWOOD";
            }
            if (_LevelName == "DoubleGate")
            {
                return "LEADERBOARD_ID_DOUBLEGATE";
            }
            if (_LevelName == "Holiday")
            {
                return "LEADERBOARD_ID_HOLIDAY";
            }
            if (_LevelName == "Special")
            {
                return "LEADERBOARD_ID_SPECIAL";
            }
            if (_LevelName == "Forest")
            {
                return "LEADERBOARD_ID_FOREST";
            }
            if (_LevelName == "Station")
            {
                return "LEADERBOARD_ID_STATION";
            }
            if (_LevelName == "RockyHill")
            {
                return "LEADERBOARD_ID_ROCKYHILL";
            }
            if (_LevelName == "StopGo")
            {
                return "LEADERBOARD_ID_STOPGO";
            }
            if (_LevelName == "Autumn")
            {
                return "LEADERBOARD_ID_AUTUMN";
            }
            if (_LevelName == "FirstRun")
            {
                return "LEADERBOARD_ID_FIRSTRUN";
            }
            if (_LevelName == "IceBite")
            {
                return "LEADERBOARD_ID_ICEBITE";
            }
            if (_LevelName == "Canyon")
            {
                return "LEADERBOARD_ID_CANYON";
            }
            if (_LevelName == "Ghost")
            {
                return "LEADERBOARD_ID_GHOST";
            }
            if (_LevelName == "SnowPaddy")
            {
                return "LEADERBOARD_ID_SNOWPADDY";
            }
            if (_LevelName == "WhiteFlake")
            {
                return "LEADERBOARD_ID_WHITEFLAKE";
            }
            if (_LevelName == "HardCurve")
            {
                return "LEADERBOARD_ID_HARDCURVE";
            }
            if (_LevelName == "SuperG")
            {
                return "LEADERBOARD_ID_SUPERG";
            }
            if (_LevelName == "MouseHole")
            {
                return "LEADERBOARD_ID_MOUSEHOLE";
            }
            if (_LevelName == "Corridor")
            {
                return "LEADERBOARD_ID_CORRIDOR";
            }
            if (_LevelName == "DoubleLines")
            {
                return "LEADERBOARD_ID_DOUBLELINES";
            }
            if (_LevelName == "DeadAhead")
            {
                return "LEADERBOARD_ID_DEADAHEAD";
            }
        }
        return null;
    }

    /// <summary>
    /// _medalMetal runs 1 = bronze, 2 = silver, 3 = gold, 4 = super. Each row lists the four limits
    /// in that order, and the limits shrink from bronze to super, so a faster run passes more of
    /// them. A null or unrecognised level name falls to the default branch and returns 0 for every
    /// metal.
    /// </summary>
    public static float GetMedalTime(int _medalMetal, string _LevelName)
    {
        switch (_LevelName)
        {
            case "Station":
                return PickMedalTime(_medalMetal, 31f, 28f, 25f, 22f);
            case "DoubleGate":
                return PickMedalTime(_medalMetal, 41f, 37f, 33f, 29f);
            case "Holiday":
                return PickMedalTime(_medalMetal, 35f, 31f, 27f, 23f);
            case "Special":
                return PickMedalTime(_medalMetal, 42f, 39f, 36f, 32f);
            case "Forest":
                return PickMedalTime(_medalMetal, 32f, 28f, 24f, 21f);
            case "RockyHill":
                return PickMedalTime(_medalMetal, 37f, 33f, 29f, 26f);
            case "DeadWood":
                return PickMedalTime(_medalMetal, 41f, 37f, 33f, 28f);
            case "StopGo":
                return PickMedalTime(_medalMetal, 43f, 39f, 36f, 30f);
            case "Autumn":
                return PickMedalTime(_medalMetal, 36f, 31f, 26f, 21f);
            case "FirstRun":
                return PickMedalTime(_medalMetal, 37f, 33f, 29f, 24f);
            case "IceBite":
                return PickMedalTime(_medalMetal, 56f, 51f, 47f, 42f);
            case "Canyon":
                return PickMedalTime(_medalMetal, 36f, 32f, 29f, 26f);
            case "Ghost":
                return PickMedalTime(_medalMetal, 54f, 48f, 44f, 40f);
            case "SnowPaddy":
                return PickMedalTime(_medalMetal, 37f, 34f, 31f, 27f);
            case "WhiteFlake":
                return PickMedalTime(_medalMetal, 43f, 39f, 35f, 30f);
            case "HardCurve":
                return PickMedalTime(_medalMetal, 40f, 35f, 31f, 27f);
            case "SuperG":
                return PickMedalTime(_medalMetal, 43f, 37f, 33f, 28f);
            case "MouseHole":
                return PickMedalTime(_medalMetal, 43f, 40f, 37f, 32f);
            case "Corridor":
                return PickMedalTime(_medalMetal, 46f, 43f, 40f, 35f);
            case "DoubleLines":
                return PickMedalTime(_medalMetal, 40f, 37f, 34f, 31f);
            case "DeadAhead":
                return PickMedalTime(_medalMetal, 45f, 42f, 39f, 35f);
            // Event slopes have medal times here but no entry in GetLeaderBoardId.
            case "Event1":
                return PickMedalTime(_medalMetal, 62f, 59f, 56f, 53f);
            case "Event2":
                return PickMedalTime(_medalMetal, 61f, 58f, 55f, 52f);
            case "Event3":
                return PickMedalTime(_medalMetal, 76f, 69f, 65f, 62f);
            case "Event4":
                return PickMedalTime(_medalMetal, 60f, 55f, 51f, 47f);
            case "Event5":
                return PickMedalTime(_medalMetal, 50f, 46f, 43f, 40f);
            case "Event6":
                return PickMedalTime(_medalMetal, 40f, 36f, 33f, 30f);
            case "Event7":
                return PickMedalTime(_medalMetal, 30f, 27f, 24f, 21f);
            default:
                return 0f;
        }
    }

    /// <summary>
    /// Picks one of the four times passed in by metal number. Any metal outside 1 to 4 returns 0,
    /// which AwardMedal would treat as a threshold only a non-positive time can meet.
    /// </summary>
    private static float PickMedalTime(int _medalMetal, float _bronzeTime, float _silverTime, float _goldTime, float _superTime)
    {
        switch (_medalMetal)
        {
            case 1:
                return _bronzeTime;
            case 2:
                return _silverTime;
            case 3:
                return _goldTime;
            case 4:
                return _superTime;
            default:
                return 0f;
        }
    }

    /// <summary>
    /// Maps player index 0, 1 and 2 to the strings "Skier", "Surfer" and "Sleigher". Any other
    /// index, including negative ones, returns an empty string rather than null.
    /// </summary>
    public virtual string GetPlayerType(int _playerNo)
    {
        string playerType = string.Empty;
        switch (_playerNo)
        {
            case 0:
                playerType = "Skier";
                break;

            case 1:
                playerType = "Surfer";
                break;

            case 2:
                playerType = "Sleigher";
                break;

            default:
                break;
        }
        return playerType;
    }
}
