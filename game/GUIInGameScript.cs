/*
 * Runs the in-race interface of a slalom game with Unity's immediate-mode GUI. Update advances the
 * timers and fades, and OnGUI redraws the HUD, the pre-start bonus buttons and the current dialog
 * from that state every frame. GUIState says which dialog is meant, and DialogState runs a fade
 * cycle: inactive, opening, active, closing, inactive. Other scripts open dialogs through the
 * Open…Dialog methods, which set GUIState before calling OpenDialog. The end of the closing fade
 * in Update hands control back to the skier controller. Bonus counts and unlock flags are kept in
 * PlayerPrefs, and coins go through CoinsManagerScript.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class GUIInGameScript : MonoBehaviour
{
	/// <summary>
	/// These styles are set in the Inspector and only passed to GUI.Button and GUI.Label. Many
	/// buttons are drawn with an empty string, so their whole look comes from the style.
	/// </summary>
	public GUIStyle StartButtonGUIStyle;
	public GUIStyle InfosGUIStyle;
	public GUIStyle MenuButtonGUIStyle;
	public GUIStyle OptionButtonGUIStyle;
	public GUIStyle DialogTitleGUIStyle;
	public GUIStyle ContinueDialogTitleGUIStyle;
	public GUIStyle BuyButtonGUIStyle;
	public GUIStyle WatchVideoButtonGUIStyle;
	public GUIStyle FinishButtonGUIStyle;
	public GUIStyle FinishButtonGreenGUIStyle;
	public GUIStyle FinishInfosGUIStyle;
	public GUIStyle CoinsAwardedGUIStyle;
	public GUIStyle BonusTimeGUIStyle;
	public GUIStyle CloseButtonGUIStyle;
	public GUIStyle CoinsPriceGUIStyle;
	public GUIStyle ShoppingInfosGUIStyle;
	public GUIStyle ShussButtonGUIStyle;
	public GUIStyle SuperStartButtonGUIStyle;
	public GUIStyle SuperStartOnBtnGUIStyle;
	public GUIStyle SuperStartOffBtnGUIStyle;
	public GUIStyle PerfectPlusButtonGUIStyle;
	public GUIStyle PerfectPlusOnBtnGUIStyle;
	public GUIStyle PerfectPlusOffBtnGUIStyle;
	public GUIStyle ShussActivateButtonGUIStyle;
	public GUIStyle BonusNumberGUIStyle;
	public GUIStyle PauseButtonGUIStyle;
	public GUIStyle AwardedCoinsGUIStyle;
	public GUIStyle StoreButtonGUIStyle;
	public GUIStyle GiftTextGUIStyle;
	public GUIStyle PopupDlgTitleGUIStyle;
	public GUIStyle PopupDlgTextGUIStyle;
	public GUIStyle CoinsRewardGUIStyle;
	public GUIStyle Coins1000ButtonGUIStyle;
	public GUIStyle CoinsButtonGUIStyle;
	public GUIStyle CoinsNumberBuyGUIStyle;

	// Textures used in the game
	public GUISkin guiSkin;
	/// <summary>
	/// The countdown bands in OnGUI read indices 0 to 3, so this array needs at least four entries.
	/// </summary>
	public Texture2D[] CountDownTextures;
	public Texture2D DialogBoxTexture;
	public Texture2D UpLeftTexture;
	public Texture2D UpRightTexture;
	public Texture2D WorldPositionWindowTexture;
	public Texture2D TimesWindowTexture;
	public Texture2D PerfectWindowTexture;
	public Texture2D PerfectIconTexture;
	public Texture2D PerfectPlusIconTexture;
	/// <summary>
	/// Six frames per medal. Update plays medal n over frames 6(n-1) to 6n-1, so medal 1 uses 0 to
	/// 5 and medal 2 uses 6 to 11.
	/// </summary>
	public Texture2D[] MedalAnimTextures;
	public Texture2D[] MedalsTextures;
	/// <summary>
	/// Indexed by the controller's next-goal index in the HUD and by its current medal in the
	/// finish dialog.
	/// </summary>
	public Texture2D[] GoalsTextureArray;
	public Texture2D LocalTimeTexture;
	public Texture2D MissTexture;
	public Texture2D ShussTexture;
	public Texture2D ShussActiveButtonTexture;
	public Texture2D CoinsIconTexture;
	public Texture2D SliderBkgdTex;
	public Texture2D NoCoinsTexture;
	/// <summary>
	/// While loading, Update cycles through indices 1 to Length-1. Index 0 is only the starting
	/// frame.
	/// </summary>
	public Texture2D[] LoadingTexturesArray;
	public Texture2D TextBackgroundTexture;
	/// <summary>
	/// Used only in the World Tour gift dialog, at index nCurrentGiftMedal - 1.
	/// </summary>
	public Texture2D[] RewardsTextures;
	public Texture2D CoinsRewardTexture;
	public Texture2D LockedBonusTexture;
	/// <summary>
	/// Indexed by PopupPictureID, the picture number passed to OpenInfoDialog.
	/// </summary>
	public Texture2D[] PopupTextures;

	public AudioClip AwardedCoinsSound;
	public AudioClip AwardedPointsSound;
	public AudioClip RewardWindowSound;
	public AudioClip TocSound;

	/// <summary>
	/// Indexed by medal number minus one, in both OpenGiftDialog and the gift dialog. Medal 1 pays
	/// 100 and medal 4 pays 1000, so valid medal numbers run from 1 to the array length.
	/// </summary>
	public int[] RewardCoins = new int[] {100, 250, 500, 1000}; // Our coins awards

	// Loading
	private bool m_bLoading;
	/// <summary>
	/// The loading frame counter and its timer only advance while m_bLoading is set. The pause and
	/// finish dialogs set it just before loading the BackToMain level.
	/// </summary>
	private int m_nLoadingCurrentFrame;
	private float m_fTimeElapsedSinceLastLoadingFrame;

	private string[] RewardsWTTexts = new string[] {"STR700", "STR701", "STR702", "STR703"};
	private string[] RewardsTexts = new string[] {"STR704", "STR705", "STR706", "STR707"};

	// Coins
	public float MinTime;
	/// <summary>
	/// MinTime, MaxTime, CoinsMin and CoinsMax are the Inspector inputs of AwardCoins. A time at or
	/// under MinTime earns CoinsMax, and a time over MaxTime earns nothing.
	/// </summary>
	public float MaxTime;
	public int CoinsMin;
	public int CoinsMax;

	// Minimap variables
	public float posx = 150;
	public float posy = 150;
	public float dx = 40;
	public float dy = 40;
	private float angle;
	private float speed;
	private int framecount;
	/// <summary>
	/// StartCounter is true while the pre-race countdown runs. StartCounterTime falls from 3 to
	/// -0.25 in Update, and OnGUI reads it to pick the countdown image and the camera zoom.
	/// </summary>
	private bool StartCounter;
	private float StartCounterTime = 3.0f;		
	/// <summary>
	/// When bShowSliders is set, the end of OnGUI draws a tuning panel. nSliderPage 0, 1 or 2 picks
	/// which group of controller values the panel edits.
	/// </summary>
	private bool bShowSliders;
	private int nSliderPage;
	
	// Shuss variables
	private float hShussAccelerationSliderValue = 20;
	private float hIdeviceShussFullTurnTimeMin = 0.5f;
	private float hIdeviceShussFullTurnTimeMax = 1.1f;
	private float hShussMaxSpeedTableSliderValue0 = 105;
	private float hShussMaxSpeedTableSliderValue1 = 80;
	private float hShussMaxSpeedTableSliderValue2 = 40;
	private float hShussMaxSpeedTableSliderValue3 = 30;
	private float hShussMaxSpeedTableSliderValue4 = 20;
	// Jump variables
	private float hJumpScaleSliderValue = 0.7f;
	private float hJumpShadowScaleSliderValue = 1.0f;
	private float hIdeviceJumpFullTurnTimeMin = 0.5f;
	private float hIdeviceJumpFullTurnTimeMax = 1.0f;

	// Static variables
	[System.NonSerialized] private static float hAngleMaxIDeviceSliderValue = 35;
	/// <summary>
	/// These static values, with the device angle just above, belong to the type and not to an
	/// instance. They are shared by every instance and keep slider edits across level loads. Slider
	/// page 0 edits them.
	/// </summary>
	[System.NonSerialized] private static float hAngleMaxSkierSliderValue = 80;
	[System.NonSerialized] private static float hAccelerationSliderValue = 15;
	[System.NonSerialized] private static float hDecelerationSliderValue = 60;
	[System.NonSerialized] private static float hIdeviceFullTurnTimeMin = 0.8f;
	[System.NonSerialized] private static float hIdeviceFullTurnTimeMax = 1.8f;
	[System.NonSerialized] private static float hMaxSpeedTableSliderValue0 = 87;
	[System.NonSerialized] private static float hMaxSpeedTableSliderValue1 = 57;
	[System.NonSerialized] private static float hMaxSpeedTableSliderValue2 = 32;
	[System.NonSerialized] private static float hMaxSpeedTableSliderValue3 = 21;
	[System.NonSerialized] private static float hMaxSpeedTableSliderValue4 = 15;
	/// <summary>
	/// Each bonus pack costs 200 coins and grants 5 uses. OnGUI checks the PlayerPrefs "Coins"
	/// value against the price before paying through CoinsManagerScript.
	/// </summary>
	[System.NonSerialized] private static int SUPER_START_PRICE = 200;
	[System.NonSerialized] private static int SUPER_START_NUMBER = 5;
	[System.NonSerialized] private static int PERFECT_PLUS_PRICE = 200;
	[System.NonSerialized] private static int PERFECT_PLUS_NUMBER = 5;
	[System.NonSerialized] private static int SHUSS_PRICE = 200;
	[System.NonSerialized] private static int SHUSS_NUMBER = 5;
	
	// Script references
	private ControlSkierSCript ControlSkierScr;		// PlayerController 
	private FollowSkierScript CamScr;				// Scrip controling the camera
	private float fps = 0;
	private float TimeElapsedSinceLastFpsUpdate;
	private Array SkierPositionSample = new Array();
	
	// GUI Positions
	private bool m_bShowStartButton = true;
	/// <summary>
	/// GUIState picks the dialog content and also gates the start countdown, which only ticks in
	/// eGUIPlay. DialogState picks the fade phase. Both must be set together through the Open and
	/// Close methods.
	/// </summary>
	private eGUIState GUIState = eGUIState.eGUIPlay;
	private eDialogState DialogState = eDialogState.eInactive;
	/// <summary>
	/// The medal from GetRaceMedal, read when the finish dialog becomes active. 0 means no medal:
	/// no medal animation, and the "SLALOM FINISHED !" title may show.
	/// </summary>
	private int MedalMat = 0;
	private int m_nRanking = 1;		
	
	// Animations
	private int m_nPerfectCount = 0;
	/// <summary>
	/// m_nPerfectCount and m_fBonusTime grow during the finish score count. The bonus is subtracted
	/// from every displayed race time. OpenFinishDialog, CloseFinishDialog and CloseDialog reset it
	/// to 0.
	/// </summary>
	private float m_fBonusTime = 0;

	/// <summary>
	/// The finish dialog runs a chain of stages: m_bWaitForScoreAnim, then m_bAdjustScoreAnim, then
	/// m_bAdjustAwardedPointsOpacity, then m_bAdjustAwardedPointsAnim. Update's else-if ladder
	/// advances only the first stage still set.
	/// </summary>
	private bool m_bAdjustScoreAnim;
	private bool m_bAdjustCoinsAnim;
	private bool m_bAdjustAwardedCoinsOpacity;
	private float TimeElapsedSinceLastAdjustment;
    private float TimeBeforeScoreAnim = 1;                  // Time to wait before we actualy start to count the time
	private bool  m_bWaitForScoreAnim;                      // True if we are in the waiting mode
	private bool  m_bShowMedalAnim;							// Whether to show the medal animation
	private bool  m_bUpdateMedalAnim;
	private float TimeElapsedSinceLastMedalAnimFrame;
	private int   MedalAnimCurrentFrame;
	private int   MedalAnimEndFrame;
	
	/// <summary>
	/// World Tour points shown in the finish dialog. They count up in steps of 250 until they reach
	/// the computed total.
	/// </summary>
	private int m_nAwardedPoints = 0;
	private float AwardedPointsOpacity;    
	private bool  m_bAdjustAwardedPointsAnim;
	private bool  m_bAdjustAwardedPointsOpacity;


	/// <summary>
	/// Alpha of the dialog box. It goes from 0 to 1 over the 0.33 s opening fade and from 1 to 0
	/// over the closing fade.
	/// </summary>
	private float m_fDialogOpacity;
	private float TimeElapsedSinceLastDialogEffectStarted;       			// The time elapsed during since we are in the current finish dialog state : only useful on the opening an on the closing states

	// Miss texts
	private bool m_bPlayMissedAnim;
	private float m_fMissTexOpacity;						// The opacity of the Miss Texture
	private float m_fTimeElapsedSinceMissAnimStarted;		// The time elapsed since we are in the current miss state : only useful on the opening an on the closing states

	// DialogState state
	private float m_fFinishTexOpacity;						// The opacity of the Finish Texture
	private float AwardedCoinsOpacity = 1.0f;

	// TypeMedaille
	private bool bLastGift = true;
	/// <summary>
	/// The medal whose gift or animation is shown. OpenGiftDialog sets it, and the finish branch
	/// copies MedalMat into it, because the active-state animation stops on a frame derived from
	/// this field.
	/// </summary>
	private int nCurrentGiftMedal;
	/// <summary>
	/// Text, title and picture index of the info popup, stored by OpenInfoDialog and drawn while
	/// GUIState is eGUIInfo.
	/// </summary>
	private string PopupTitle;
	private string PopupText;
	private int PopupPictureID;
	private eInfoDlg InfoDlg;

	// Coordinates conversion
	private float CoordRatioX;
	private float CoordRatioY;
	private float CoordRatio;

	// Continue dlg
	private bool m_bReturnToContinueDialog;

	//----------------------------------------------------------------------------------
	//		Function:	Awake
	//		Class:		GUIInGameScript
	//		Purpose:	Called before Start
	//----------------------------------------------------------------------------------
	public virtual void Awake () 
	{
	}

	//----------------------------------------------------------------------------------
	//		Function:	Start
	//		Class:		GUIInGameScript
	//		Purpose:	Called before first frame
	//----------------------------------------------------------------------------------
	public virtual void Start () 
	{
		// The controller comes from the player manager singleton. Nearly every later call goes
		// through it, so this must succeed before the first Update.
		ControlSkierScr = PlayerManagerScript.GetInstance().GetScript();
		
		// The camera is found by its object name. Its script is used only for the countdown and
		// restart zooms.
		GameObject cam = GameObject.Find("Main Camera");							// Get the camera
		CamScr = (FollowSkierScript)cam.GetComponent( typeof(FollowSkierScript) );  // Get the script of the camera
		
		// Integer screen size is cast to float first, so the ratio keeps its fraction. For
		// example, 1024/960 gives 1.0667, not 1.
		CoordRatioX = (float)Screen.width/960;
		CoordRatioY = (float)Screen.height/640;
		CoordRatio = CoordRatioX/CoordRatioY;
		
		// Shuss
		if (PlayerPrefs.HasKey("ShussMaxSpeed0"))
		{
			// The presence of "ShussMaxSpeed0" stands for the whole saved set. Any other key that
			// is absent reads as 0, the PlayerPrefs default. In this branch the values are only
			// copied into the fields, with no controller setter called here.
			hShussAccelerationSliderValue = PlayerPrefs.GetFloat("ShussAcceleration");
			hShussMaxSpeedTableSliderValue0 = PlayerPrefs.GetFloat("ShussMaxSpeed0");
			hShussMaxSpeedTableSliderValue1 = PlayerPrefs.GetFloat("ShussMaxSpeed1");
			hShussMaxSpeedTableSliderValue2 = PlayerPrefs.GetFloat("ShussMaxSpeed2");
			hShussMaxSpeedTableSliderValue3 = PlayerPrefs.GetFloat("ShussMaxSpeed3");
			hShussMaxSpeedTableSliderValue4 = PlayerPrefs.GetFloat("ShussMaxSpeed4");
			hIdeviceShussFullTurnTimeMin = PlayerPrefs.GetFloat("ShussFullTurnTimeMin");
			hIdeviceShussFullTurnTimeMax = PlayerPrefs.GetFloat("ShussFullTurnTimeMax");
		}
		else
		{
			// With nothing saved, the defaults are written back into the fields and pushed into
			// the controller one by one, so controller and sliders start from the same numbers.
			hShussAccelerationSliderValue = 20;
			ControlSkierScr.SetShussAcceleration(hShussAccelerationSliderValue);
			hShussMaxSpeedTableSliderValue0 = 105;
			ControlSkierScr.SetShussSpeedTableValue(0, hShussMaxSpeedTableSliderValue0);
			hShussMaxSpeedTableSliderValue1 = 80;
			ControlSkierScr.SetShussSpeedTableValue(1, hShussMaxSpeedTableSliderValue1);
			hShussMaxSpeedTableSliderValue2 = 40;
			ControlSkierScr.SetShussSpeedTableValue(2, hShussMaxSpeedTableSliderValue2);
			hShussMaxSpeedTableSliderValue3 = 30;
			ControlSkierScr.SetShussSpeedTableValue(3, hShussMaxSpeedTableSliderValue3);
			hShussMaxSpeedTableSliderValue4 = 20;
			ControlSkierScr.SetShussSpeedTableValue(4, hShussMaxSpeedTableSliderValue4);
			hIdeviceShussFullTurnTimeMin = 0.5f;
			ControlSkierScr.SetShussFullTurnTimeMin(hIdeviceShussFullTurnTimeMin);
			hIdeviceShussFullTurnTimeMax = 1.1f;
			ControlSkierScr.SetShussFullTurnTimeMax(hIdeviceShussFullTurnTimeMax);
		}
	}
	
	/// <summary>
	/// Lets other scripts see whether a dialog is inactive, fading in, active or fading out.
	/// </summary>
	public virtual eDialogState GetDialogState()
	{
		return DialogState;
	}

	/// <summary>
	/// Maps the adjusted race time linearly to coins between CoinsMin and CoinsMax. Shorter times
	/// earn more.
	/// </summary>
	public virtual int AwardCoins()
	{
		float time = ControlSkierScr.GetAdjustedRaceTime();
		int aAwardedCoins=0;
		// The equal-bounds case cannot divide by zero. If MinTime equals MaxTime, any time not
		// over MaxTime is at or under MinTime, so it takes CoinsMax. The interpolation branch is
		// only reached for MinTime < time <= MaxTime.
		if(time>MaxTime)
			aAwardedCoins=0;
		else if(time<=MinTime)
			aAwardedCoins=CoinsMax;
		else
		{
			float delta=MaxTime-MinTime;
			float timeUnderMax=MaxTime-time;
			float ratio=timeUnderMax/delta;
			
			// Example: MinTime 30, MaxTime 60, CoinsMin 10, CoinsMax 100 and time 45. This gives
			// ratio 15/30 = 0.5 and FloorToInt(10 + 0.5 * 90) = 55. A time of exactly 60 gives
			// ratio 0 and CoinsMin.
			aAwardedCoins=Mathf.FloorToInt(CoinsMin+ratio*(CoinsMax-CoinsMin));
		}
		return aAwardedCoins;
	}
	
	/// <summary>
	/// Each frame, in order: start-button visibility, loading frames, periodic sampling, the start
	/// countdown, the miss fade, then the dialog fade state machine.
	/// </summary>
	public virtual void Update () 
	{
		// Read every frame, so the start and bonus buttons appear or vanish as soon as the
		// controller's readiness changes.
		m_bShowStartButton = ControlSkierScr.IsPlayerReady();

		if (m_bLoading)
		{
			m_fTimeElapsedSinceLastLoadingFrame += Time.deltaTime;
			if (m_fTimeElapsedSinceLastLoadingFrame > 0.05f)
			{
				m_fTimeElapsedSinceLastLoadingFrame = 0;
				// Frames step every 0.05 s. On reaching the array length the index wraps to 1, so
				// frame 0 is seen only once.
				m_nLoadingCurrentFrame ++;
				
				// The animation lasts for 3 seconds, after that we restart the animation from its beginning (while we don't leave the current level of course ;)
				if (m_nLoadingCurrentFrame == LoadingTexturesArray.Length)
					m_nLoadingCurrentFrame = 1;
			}
		}

		// framecount runs from 1 to 11 before resetting, so angle and speed are copied from the
		// controller once every eleven frames.
		framecount++;
		if (framecount > 10) 
		{
			angle = ControlSkierScr.GetAngle();
			speed = ControlSkierScr.GetSpeed();
			framecount = 0;
		}
		
		// The countdown ticks only while GUIState is eGUIPlay, so opening a dialog freezes it
		// where it stands.
		if (StartCounter == true)
		if (GUIState == eGUIState.eGUIPlay)
		{
			StartCounterTime -= Time.deltaTime;
			// Once the time reaches 0, the controller gets Continue when it is continuing after a
			// fail, or Go for a fresh start. This runs on every frame until the reset at -0.25.
			if (StartCounterTime <= 0)
			{	
				if (ControlSkierScr.IsContinuing())
					 ControlSkierScr.Continue();
				else ControlSkierScr.Go();
			}
			if (StartCounterTime <= -0.25f) // Wait a bit before continuing coz the scaling is used on screen
			{
				StartCounterTime = 3.0f;
				StartCounter = false;
			}
		}
		
		// Miss fade timeline over one second. For example, at 0.05 s the opacity is 0.5, from 0.1
		// to 0.8 s it is 1, and at 0.9 s it is 1 - (0.1 / 0.2) = 0.5.
		if (m_bPlayMissedAnim)
		{
			m_fTimeElapsedSinceMissAnimStarted += Time.deltaTime;
			if (m_fTimeElapsedSinceMissAnimStarted < 0.1f)
			{
				// From 0 to +0.1 sec : fade in
				m_fMissTexOpacity = m_fTimeElapsedSinceMissAnimStarted / 0.1f;
			}
			else if (m_fTimeElapsedSinceMissAnimStarted < 0.8f)
			{
				// From 0.1 to +0.8 sec : no fade effect, texture fully visible
				m_fMissTexOpacity = 1.0f;
			}
			else if (m_fTimeElapsedSinceMissAnimStarted < 1.0f)
			{
				// From 0.8 sec : fade out
				m_fMissTexOpacity = 1 - ((m_fTimeElapsedSinceMissAnimStarted - 0.8f)/ 0.2f);
			}
			else if (m_fTimeElapsedSinceMissAnimStarted > 1.0f)
			{
				// After 1 sec : The animation is now over
				m_fTimeElapsedSinceMissAnimStarted = 0;
				m_fMissTexOpacity = 0;
				m_bPlayMissedAnim = false;
			}
		}

		// The dialog fade machine. OpenDialog moves it to eOpening and CloseDialog to eClosing.
		// The timed moves to eActive and eInactive happen here.
		switch(DialogState)
		{
			case eDialogState.eOpening:
				// Linear fade over 0.33 s. For example, after 0.165 s the opacity is 0.5. When the
				// fade ends, the opacity is set to exactly 1.
				TimeElapsedSinceLastDialogEffectStarted += Time.deltaTime;
				m_fDialogOpacity = TimeElapsedSinceLastDialogEffectStarted / 0.33f;
				
				if (TimeElapsedSinceLastDialogEffectStarted > 0.33f)
				{
					TimeElapsedSinceLastDialogEffectStarted = 0;
					m_fDialogOpacity = 1.0f;
					DialogState = eDialogState.eActive;
					
					TimeElapsedSinceLastAdjustment = 0;
					// With timeScale at 0, Time.deltaTime becomes 0, so every deltaTime timer here
					// stops. The pause buttons restore timeScale to 1 before closing; otherwise
					// the closing fade could never finish.
					if (GUIState == eGUIState.eGUIPause)
						Time.timeScale = 0;
					else if (GUIState == eGUIState.eGUIFinish)
					{	
						// The score count waits one second after the dialog is fully shown before
						// it starts.
						TimeBeforeScoreAnim = 1.0f;				// Wait for a bit before starting to count
						m_bWaitForScoreAnim = true;
						MedalMat = (int)ControlSkierScr.GetRaceMedal();
						if (MedalMat > 0)
						{
							ControlSkierScr.PlayNewMedalSound();
							// Start on the medal's first frame. For example, MedalMat 2 starts at
							// frame 6.
							MedalAnimCurrentFrame = 6 * (MedalMat - 1);
							m_bUpdateMedalAnim = true;
							m_bShowMedalAnim = true;
							
							nCurrentGiftMedal = MedalMat;
						}
					}
					else if (GUIState == eGUIState.eGUIGift)
					{
						// The gift animation uses the medal set by OpenGiftDialog, not a race
						// result.
						GetComponent<AudioSource>().PlayOneShot(RewardWindowSound);
						
						MedalAnimCurrentFrame = 6 * (nCurrentGiftMedal - 1);
						m_bUpdateMedalAnim = true;
						m_bShowMedalAnim = true;
					}
				}
				break;
								
			case eDialogState.eActive:

				// Advances one frame every 0.1 s and stops on the medal's last frame, 6n - 1. For
				// medal 2 it goes from 6 to 11, five steps or about 0.5 s.
				if (m_bUpdateMedalAnim)
				{
					TimeElapsedSinceLastMedalAnimFrame += Time.deltaTime;
					if (TimeElapsedSinceLastMedalAnimFrame > 0.1f)
					{
						TimeElapsedSinceLastMedalAnimFrame = 0;
						MedalAnimCurrentFrame ++;
						
						if (MedalAnimCurrentFrame == 6 * nCurrentGiftMedal - 1)
							m_bUpdateMedalAnim = false;
					}	
				}

				// Only one stage of the chain runs per frame. Each stage ends by setting the flag
				// for the next.
				if (m_bWaitForScoreAnim)
				{
					TimeBeforeScoreAnim -= Time.deltaTime;
					if (TimeBeforeScoreAnim < 0.0f)
					{
						TimeBeforeScoreAnim=1.0f;
						m_bWaitForScoreAnim = false;
						m_bAdjustScoreAnim = true;
					}
				}
				else if (m_bAdjustScoreAnim)
				{
					TimeElapsedSinceLastAdjustment += Time.deltaTime;
					if (TimeElapsedSinceLastAdjustment > 0.1f)
					{
						TimeElapsedSinceLastAdjustment = 0;
						
						// Every 0.1 s one more perfect gate is counted, and the bonus grows by the
						// per-gate bonus. With 7 gates at 0.5 s each, it reaches 3.5 s in 0.7 s.
						// With 0 gates, the first step gives 1, which is at least 0 and is clamped
						// back to 0.
						m_nPerfectCount ++;
						if (m_nPerfectCount >= ControlSkierScr.GetNumberOfPerfectGates())
						{
							m_nPerfectCount = ControlSkierScr.GetNumberOfPerfectGates();
							m_bAdjustScoreAnim = false;
							
							// The points stages are only entered in World Tour or its replay.
							// Otherwise the chain ends here.
							if (MainMenuScript.IsWorldTour() || MainMenuScript.IsWorldTourReplay())
							{
								m_bAdjustAwardedPointsOpacity = true;
								AwardedPointsOpacity = 0;
							}
							
						}
						// Time:
						m_fBonusTime = m_nPerfectCount * ControlSkierScr.GetPerfectBonusTime();
					}
				}
				else if (m_bAdjustAwardedPointsOpacity)
				{
					// Points fade in over 0.33 s. At the end, the counter starts from 0 at full
					// opacity and the points sound starts playing.
					TimeElapsedSinceLastAdjustment += Time.deltaTime;
					
					if (TimeElapsedSinceLastAdjustment > 0.33f)
					{
						TimeElapsedSinceLastAdjustment = 0;
						
						m_bAdjustAwardedPointsOpacity = false;
						m_bAdjustAwardedPointsAnim = true;
						
						
						m_nAwardedPoints = 0;
						AwardedPointsOpacity = 1;
						
						GetComponent<AudioSource>().clip=AwardedPointsSound;
						GetComponent<AudioSource>().Play();
					}
					else
						AwardedPointsOpacity = TimeElapsedSinceLastAdjustment / 0.33f;
				}	
				else if (m_bAdjustAwardedPointsAnim)
				{
					// Adds 250 every 0.05 s, about 5000 points per second. For a target of 3100,
					// 13 steps reach 3250, which is clamped to 3100 after about 0.65 s, and the
					// sound stops.
					TimeElapsedSinceLastAdjustment += Time.deltaTime;
					if (TimeElapsedSinceLastAdjustment > 0.05f)
					{
						TimeElapsedSinceLastAdjustment = 0;
						
						m_nAwardedPoints+=250;
						// The target comes from the time with the bonus removed. World Tour and
						// its replay each use their own points formula.
						if (MainMenuScript.IsWorldTour())
						{
							if (m_nAwardedPoints >= WorldTourManagerScript.GetInstance().CalculatePoints(ControlSkierScr.GetRaceTime()-m_fBonusTime))
							{
								m_nAwardedPoints = WorldTourManagerScript.GetInstance().CalculatePoints(ControlSkierScr.GetRaceTime()-m_fBonusTime);
								m_bAdjustAwardedPointsAnim = false;
								GetComponent<AudioSource>().Stop();
							}
						}
						else if (MainMenuScript.IsWorldTourReplay())
						{
							if (m_nAwardedPoints >= WorldTourManagerScript.GetInstance().WTR_CalculatePoints(ControlSkierScr.GetRaceTime()-m_fBonusTime))
							{
								m_nAwardedPoints = WorldTourManagerScript.GetInstance().WTR_CalculatePoints(ControlSkierScr.GetRaceTime()-m_fBonusTime);
								m_bAdjustAwardedPointsAnim = false;
								GetComponent<AudioSource>().Stop();
							}
						}
					}
				}	
				break;
				
			case eDialogState.eClosing:
				
				// The closing fade mirrors the opening one. When it ends, play resumes in
				// eGUIPlay.
				TimeElapsedSinceLastDialogEffectStarted += Time.deltaTime;
				m_fDialogOpacity = 1.0f - (TimeElapsedSinceLastDialogEffectStarted / 0.33f);
				
				if (TimeElapsedSinceLastDialogEffectStarted > 0.33f)
				{
					m_fDialogOpacity = 0;
					TimeElapsedSinceLastDialogEffectStarted = 0;
					DialogState = eDialogState.eInactive;
					GUIState = eGUIState.eGUIPlay;
									
					// If the controller is continuing after a fail, closing restarts the
					// three-second countdown.
					if (ControlSkierScr.IsContinuing())
						LaunchContinueCount();
					
					// After a gift dialog, the skier goes to eFinish if this was the last gift, or
					// to eGiftAward for the next one.
					if (ControlSkierScr.GetState() == eSkierState.eGiftDlg)
					{
						if (bLastGift)
						    ControlSkierScr.SetState(eSkierState.eFinish);
						else
							ControlSkierScr.SetState(eSkierState.eGiftAward);
					}
				}
				break;
		}
	}
	
	/// <summary>
	/// Stores the popup content and remembers which kind of info dialog it is, so the OK button can
	/// record that it was shown.
	/// </summary>
	public virtual void OpenInfoDialog(string _title, string _text, int _pictureID, eInfoDlg _infoDlg)
	{
		GUIState = eGUIState.eGUIInfo;
		
		PopupTitle = _title;
		PopupText = _text;
		PopupPictureID = _pictureID;
		
		InfoDlg = _infoDlg;
		
		OpenDialog();
	}
	
	/// <summary>
	/// Tells the controller the popup is closing before starting the fade-out.
	/// </summary>
	public virtual void CloseInfoDialog()
	{
		GUIState = eGUIState.eGUIPlay;
		
		ControlSkierScr.CloseInfoDialog();
		
		CloseDialog();
	}

	/// <summary>
	/// The matching stop of time happens in Update when the fade-in completes, not here.
	/// </summary>
	public virtual void OpenPauseDialog()
	{
		GUIState = eGUIState.eGUIPause;
		OpenDialog();
	}
	
	public virtual void ClosePauseDialog()
	{
		GUIState = eGUIState.eGUIPlay;
		CloseDialog();
	}
	
	/// <summary>
	/// Clears the values of any earlier finish animation so the count starts from zero.
	/// </summary>
	public virtual void OpenFinishDialog()
	{
		GUIState = eGUIState.eGUIFinish;

		// Reset animations variables
		m_nPerfectCount = 0;
		m_fBonusTime = 0;
		m_bShowMedalAnim = false;
		m_bUpdateMedalAnim = false;
		
		m_bAdjustCoinsAnim = false;
		m_bAdjustAwardedCoinsOpacity = false;
		AwardedCoinsOpacity = 0;
		
		AwardedPointsOpacity = 0;
		m_nAwardedPoints = 0;
		
		// Are we updating the best ghost ?
		if (ControlSkierScr.BeatHighScore() && !ControlSkierScr.UsedContinueJoker())
		{
			// The ghost is saved only for a new best time set without the continue joker.
			GhostManagerScript.GetInstance().SaveGhost();
		}
		
		// A leaderboard refresh is requested only when signed in to Play Game Services. World Tour
		// uses one shared "WorldTourEvent" entry, and other races use the entry of the loaded
		// level.
		if (Prime31.PlayGameServices.isSignedIn())
		{
			string LeaderBoardId;
			if (MainMenuScript.IsWorldTour() || MainMenuScript.IsWorldTourReplay())
			{
				LeaderBoardId = LeaderBoardManagerScript.GetInstance().GetLeaderboardDataFromLevelName("WorldTourEvent").sLeaderboardName;
			}
			else
			{
				LeaderBoardId = LeaderBoardManagerScript.GetInstance().GetLeaderboardDataFromLevelName(Application.loadedLevelName).sLeaderboardName;
			}
			LeaderBoardManagerScript.GetInstance().RetrieveLeaderBoardData(LeaderBoardId);
		}
		
		OpenDialog();
	}
	
	/// <summary>
	/// Clears the bonus so the HUD chrono shows the raw race time again.
	/// </summary>
	public virtual void CloseFinishDialog()
	{
		GUIState = eGUIState.eGUIPlay;
		
		m_nPerfectCount = 0;
		m_fBonusTime = 0;
		
		CloseDialog();
	}

	public virtual void OpenGiftDialog(int _medalNo, int _wonMedalNo)
	{
		// The last gift is the one whose medal equals the medal actually won. For example, medals
		// 1, 2, 3 for a won medal 3.
		bLastGift = (_medalNo == _wonMedalNo);
		
		GUIState = eGUIState.eGUIGift;
		
		// Outside World Tour, coins are credited the moment the dialog opens. Medal 3 gives
		// RewardCoins[2] = 500.
		nCurrentGiftMedal = _medalNo;
		
		// Add coins to reward..
		if (!MainMenuScript.IsWorldTour() && !MainMenuScript.IsWorldTourReplay())
			CoinsManagerScript.GetInstance().AddCoins(RewardCoins[nCurrentGiftMedal - 1]);
		
		OpenDialog();
	}
	
	public virtual void CloseGiftDialog()
	{
		GUIState = eGUIState.eGUIPlay;
		CloseDialog();
	}
	
	/// <summary>
	/// Opens the coin store dialog. The bonus buttons and the continue dialog open it when coins
	/// are short.
	/// </summary>
	public virtual void OpenMoneyDialog()
	{
		GUIState = eGUIState.eGUIBuy;
		OpenDialog();
	}
	
	/// <summary>
	/// Opens the continue offer. Its close, buy and video buttons all report the choice to the
	/// controller through OnContinue.
	/// </summary>
	public virtual void OpenContinueDialog()
	{
		GUIState = eGUIState.eGUIContinue;
		OpenDialog();
	}
	
	/// <summary>
	/// Restarts the fade-in only from eInactive or eClosing. If a dialog is already opening or
	/// active, only the GUIState the caller set changes, so the content switches without a new
	/// fade. Opening the finish dialog also reports the level end to the coins manager.
	/// </summary>
	public virtual void OpenDialog()
	{
		ControlSkierScr.RestoreScreenSleepSettings(30);
		
		if (DialogState == eDialogState.eInactive || DialogState == eDialogState.eClosing)
		{
			DialogState = eDialogState.eOpening;
			TimeElapsedSinceLastDialogEffectStarted = 0;
			
			if (GUIState == eGUIState.eGUIFinish)
				CoinsManagerScript.GetInstance().EndedLevel(0);
		}
	}
	
	/// <summary>
	/// Always starts a fresh closing fade and clears the bonus time shown.
	/// </summary>
	public virtual void CloseDialog()
	{
		DialogState = eDialogState.eClosing;
		TimeElapsedSinceLastDialogEffectStarted = 0;
		
		m_fBonusTime = 0;
	}
	
	/// <summary>
	/// Restarts the miss fade from the start, even if one is already playing.
	/// </summary>
	public virtual void LaunchMissAnim()
	{
		m_fTimeElapsedSinceMissAnimStarted = 0;
		m_bPlayMissedAnim = true;
		m_fMissTexOpacity = 0;
	}
	
	/// <summary>
	/// Restarts the countdown from 3 seconds. Update then calls Continue on the controller when it
	/// reaches zero.
	/// </summary>
	public virtual void LaunchContinueCount()
	{	
	    StartCounterTime = 3.0f;
		StartCounter = true;
		GUIState = eGUIState.eGUIPlay;
	}

	/// <summary>
	/// The rewarded-video outcomes arrive here. A finished video grants the continue; a skipped or
	/// failed one declines it. All three close the dialog.
	/// </summary>
	public virtual void RewardedVideoFinished()
	{
		ControlSkierScr.OnContinue(true);
		CloseDialog();
	}
	public virtual void RewardedVideoSkipped()
	{
		ControlSkierScr.OnContinue(false);
		CloseDialog();		
	}
	public virtual void RewardedVideoFailed()
	{
		ControlSkierScr.OnContinue(false);
		CloseDialog();		
	}

	// Sent by StoreManager to the race camera; the amounts are the menu's table.
	public virtual void PurchasedProduct(int _productIndex)
	{
		// The credit is left to MainMenuScript.CreditProduct. This method adds only the coin sound
		// on this object's AudioSource.
		MainMenuScript.CreditProduct(_productIndex);
		GetComponent<AudioSource>().PlayOneShot(AwardedCoinsSound);
	}
	
	//----------------------------------------------------------------------------------
	//		Function:	OnGUI
	//		Class:		GUIInGameScript
	//		Purpose:	Draws the in-game interface
	//----------------------------------------------------------------------------------
	public virtual void OnGUI()
	{
		// FocusWindow(0) and the white color are set at the start of each OnGUI pass. Every later
		// draw depends on the scaling matrix below.
		GUI.skin = guiSkin;
		GUI.FocusWindow(0);
		// The design space is stretched to the screen, so all rectangles below are in 960x640
		// units.
		GUI.matrix=Matrix4x4.TRS (new Vector3(0,0,0),Quaternion.identity,new Vector3(CoordRatioX,CoordRatioY,1));
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

		// Shuss activation button
		if (PlayerPrefs.HasKey("ShussUnlocked")) 
		if (ControlSkierScr.IsPlaying()) 
		if (ControlSkierScr.GetNbShusses() > 0) 
		if (!ControlSkierScr.IsShussDone())
		{
			// Shown only when shuss is unlocked, the skier is playing, charges remain and shuss is
			// not yet done this run. GUI.Button returns true only on the click frame, so the
			// overlay texture is drawn on all other frames.
			if (GUI.Button(new Rect(720, 400, 200, 200*CoordRatio), "", ShussActivateButtonGUIStyle))
			{
				ControlSkierScr.SetShussModeOn();
				
				// The flag is written only when it is not already 0, to avoid a needless
				// PlayerPrefs write every click.
				if (PlayerPrefs.GetInt("NotUsedShuss") != 0)
					PlayerPrefs.SetInt("NotUsedShuss", 0);
			}
			else
				GUI.DrawTexture(new Rect(725+20, 400+25, 150, 150*CoordRatio), ShussActiveButtonTexture);
		}

		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		// The second draw uses a negative width from x 960, which mirrors the same corner art onto
		// the top right.
		GUI.DrawTexture(new Rect(0, 0, 233, 81), UpLeftTexture);
		GUI.DrawTexture(new Rect(960, 0, -233, 81), UpLeftTexture);
		
		GUI.color = new Color(0, 0, 0, 1.0f);

		// Retrieving current chrono
		int totalSeconds = (int)(ControlSkierScr.GetRaceTime()-m_fBonusTime);
		int minutes = Mathf.FloorToInt (totalSeconds/60);
		int seconds = totalSeconds%60;
		// Example: race 75.678 s with no bonus. totalSeconds is 75, minutes 1, seconds 15, and
		// hundredths round(7567.8) - 7500 = 68, shown as 1'15''68.
		int hundredths = (int)(Mathf.Round((ControlSkierScr.GetRaceTime()-m_fBonusTime)*100) - (totalSeconds*100));
		// Rounding can reach 100. For example, 12.996 gives round(1299.6) - 1200 = 100, so it is
		// held at 99 to keep the seconds field from carrying.
		if (hundredths == 100) hundredths = 99;

		// Current chrono "clock"
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		GUI.Label (new Rect (780 +15, 6, 120, 30), minutes.ToString("D1") + "'" + seconds.ToString("D2") + "''" + hundredths.ToString("D2"), InfosGUIStyle); 
		
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		GUI.DrawTexture(new Rect(785, 40, 59, 38*CoordRatio), CoinsIconTexture);
		GUI.color = new Color(0.976f, 0.858f, 0.310f, 1.0f);
		// The coin count is read from the coins manager every frame, so purchases and rewards show
		// at once.
		GUI.Label (new Rect (842, 54, 120, 30), CoinsManagerScript.GetInstance().GetNbCoins().ToString(), BonusTimeGUIStyle); 

		// In the finish state the goal line shows only a dash. The finish dialog shows its own
		// goal.
		if (GUIState ==  eGUIState.eGUIFinish)
		{
			GUI.color = new Color(0.976f, 0.858f, 0.310f, 1.0f);
			GUI.Label (new Rect (80, 54, 120, 30), "-", BonusTimeGUIStyle);		// No goals -> no bonus time available
		}
		else
		{
			// Best chrono "clock"
			totalSeconds = (int)ControlSkierScr.GetBestRaceTime();
			minutes = Mathf.FloorToInt (totalSeconds/60);
			seconds = totalSeconds%60;
			hundredths = (int)(Mathf.Round(ControlSkierScr.GetBestRaceTime()*100) - (totalSeconds*100));
			if (hundredths == 100) hundredths = 99;
		
			// The timer "LOCAL"
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			GUI.DrawTexture(new Rect(30, 0, 69, 47*CoordRatio), LocalTimeTexture);
			// The local best is shown only if one exists and has not just been beaten. Otherwise a
			// dash is shown.
			if (ControlSkierScr.GetBestRaceTime() > 0 && !ControlSkierScr.BeatHighScore())
				GUI.Label (new Rect (98, 6, 120, 30), minutes.ToString("D1") + "'" + seconds.ToString("D2") + "''" + hundredths.ToString("D2"), InfosGUIStyle);
			else	
				GUI.Label (new Rect (98, 6, 120, 30), "-", InfosGUIStyle);

			// GOAL TO REACH, could be bonus
			float fGoalTime = ControlSkierScr.GetNextGoalTime();

			
			// A positive next goal time shows that goal's icon and time. Zero or less means no
			// goal is left.
			if (fGoalTime > 0)
			{
				totalSeconds = (int)ControlSkierScr.GetNextGoalTime();
				minutes = Mathf.FloorToInt (totalSeconds/60);
				seconds = totalSeconds%60;
				hundredths = (int)(Mathf.Round(ControlSkierScr.GetNextGoalTime()*100) - (totalSeconds*100));
				if (hundredths == 100) hundredths = 99;
				
				GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				GUI.DrawTexture(new Rect(20, 45, 40, 40*CoordRatio), GoalsTextureArray[ControlSkierScr.GetNextGoalIndex()]);
				
				GUI.color = new Color(0.976f, 0.858f, 0.310f, 1.0f);
				GUI.Label (new Rect (80, 54, 120, 30), minutes.ToString("D1") + "'" + seconds.ToString("D2") + "''" + hundredths.ToString("D2"), BonusTimeGUIStyle);
			}
			else
			{
				// With no goal left, ordinary races still show the goal icon with a dash. World
				// Tour and its replay show nothing.
				if (!MainMenuScript.IsWorldTour() && !MainMenuScript.IsWorldTourReplay())
				{
					GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					GUI.DrawTexture(new Rect(20, 45, 40, 40*CoordRatio), GoalsTextureArray[ControlSkierScr.GetNextGoalIndex()]);
					GUI.color = new Color(0.976f, 0.858f, 0.310f, 1.0f);
					GUI.Label (new Rect (80, 54, 120, 30), "-", BonusTimeGUIStyle);		// No goals -> no bonus time available
				}
			}
		}

		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

		// The countdown image and camera zoom follow StartCounterTime, which Update counts down.
		if (StartCounter == true)
		{
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	
			// The bands meet at whole seconds. Exactly 2 or 1 satisfies two bands, and the first
			// one in this chain wins. Players other than 0, 1 and 2 get the image but no zoom.
			if ((StartCounterTime >= 2) && (StartCounterTime <= 3))
			{
				GUI.DrawTexture(new Rect(335, 224+10, 290, 171*CoordRatio), CountDownTextures[0]);
				int currentPlayer = PlayerManagerScript.GetInstance().GetCurrentPlayer();
				if(currentPlayer == 0)
				{
					CamScr.Zoom( 4, -14.0f );	
				}
				else if(currentPlayer == 1)
				{
					CamScr.Zoom( 4, -13.8f );
				}
				else if(currentPlayer == 2) // PLUME
				{
					CamScr.Zoom( 4, -13.8f );
				}
			}
			else if ((StartCounterTime >= 1) && (StartCounterTime <= 2))
			{
				GUI.DrawTexture(new Rect(335, 234, 290, 171*CoordRatio), CountDownTextures[1]);
				int currentPlayer = PlayerManagerScript.GetInstance().GetCurrentPlayer();
				if (currentPlayer == 0)
				{
					CamScr.Zoom( 3, -12.8f );
				}
				else if(currentPlayer == 1)
				{
					CamScr.Zoom( 3, -12.5f);
				}
				else if(currentPlayer == 2) // PLUME
				{
					CamScr.Zoom( 3, -12.5f);
				}
			}
			else if ((StartCounterTime <= 1) && (StartCounterTime > 0))
			{
				GUI.DrawTexture(new Rect(335, 234, 290, 171*CoordRatio), CountDownTextures[2]);
				int currentPlayer = PlayerManagerScript.GetInstance().GetCurrentPlayer();
				if (currentPlayer == 0)
				{
					CamScr.Zoom(2.2f, -11.7f);
				}
				else if(currentPlayer==1)
				{
					CamScr.Zoom( 2, -11.2f);
				}
				else if(currentPlayer == 2) // PLUME
				{
					CamScr.Zoom( 2, -11.2f);
				}
			}
			else if ((StartCounterTime <= 0) && (StartCounterTime >= -0.25f))
			{
				GUI.DrawTexture(new Rect(335, 234, 290, 171*CoordRatio), CountDownTextures[3]);
				int currentPlayer = PlayerManagerScript.GetInstance().GetCurrentPlayer();
				if (currentPlayer == 0)
				{
					CamScr.Zoom( 5, -15.2f );
				}
				else if (currentPlayer == 1)
				{
					CamScr.Zoom( 5, -15.2f );
				}
				else if (currentPlayer == 2) // PLUME
				{
					CamScr.Zoom( 5, -15.2f );
				}
			}
		}
		
		if (m_bPlayMissedAnim)
		{
			GUI.color = new Color(1.0f, 1.0f, 1.0f, m_fMissTexOpacity);
			GUI.DrawTexture(new Rect(335, 268, 290, 164*CoordRatio), MissTexture);
		}
		
		GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

		// The start button and the three bonus slots are only drawn while the controller reports
		// the player ready.
		if (m_bShowStartButton)
		{
			
			// While the store, pause or info dialog is up, these buttons draw greyed and ignore
			// clicks until GUI.enabled is set back at the end of this block.
			if ((GUIState == eGUIState.eGUIBuy) || (GUIState == eGUIState.eGUIPause) || (GUIState == eGUIState.eGUIInfo))
				GUI.enabled = false;
		
			int nSuperStart = PlayerPrefs.GetInt("SuperStart");
			int nPerfectPlus = PlayerPrefs.GetInt("PerfectPlus");
			int nShuss=PlayerPrefs.GetInt("Shuss");
			
			// Starting sets the same countdown state as LaunchContinueCount, tells the controller
			// the race starts, and applies the bonuses chosen.
			if(GUI.Button(new Rect(383, 180, 194, 194*CoordRatio), "", StartButtonGUIStyle))
			{
				StartCounterTime = 3.0f;
				StartCounter = true;
				GUIState = eGUIState.eGUIPlay;
				ControlSkierScr.RaceStart();
				
				// A missing "NbStart" reads as 0, so the first start stores 1.
				int startCount = PlayerPrefs.GetInt ("NbStart");
				PlayerPrefs.SetInt("NbStart", startCount + 1);
				PlayerPrefs.Save();
				
				// A charge is spent only if the player owns one and has the slot toggled on.
				// Otherwise the bonus is explicitly switched off for this run.
				if (nSuperStart > 0 && ControlSkierScr.SuperStartBtnOn())
				{
					PlayerPrefs.SetInt("SuperStart", nSuperStart - 1);
					PlayerPrefs.Save();						
					ControlSkierScr.EnableSuperStart(true);
				}
				else
				{
					ControlSkierScr.EnableSuperStart(false);
				}
				
				if (nPerfectPlus > 0 && ControlSkierScr.PerfectPlusBtnOn())
				{
					PlayerPrefs.SetInt("PerfectPlus", nPerfectPlus - 1);
					PlayerPrefs.Save();						
					ControlSkierScr.EnablePerfectPlus(true);
				}
				else
				{
					ControlSkierScr.EnablePerfectPlus(false);
				}
			}

			// =============================== Super Start ===============================
			if (PlayerPrefs.HasKey("SuperStartUnlocked")) 
			if (nSuperStart == 0)
			{
				// With no charges, the slot is a buy button for a full pack.
				if (GUI.Button(new Rect(149+0, 405, 200, 203*CoordRatio), "", SuperStartButtonGUIStyle))
				{
					// Accheter Super Start
					int nCoins = PlayerPrefs.GetInt("Coins");
					// Enough coins credit 5 charges, mark that a bonus was bought, pay 200 and
					// toggle the slot on. Too few coins open the store dialog instead.
					if (nCoins >= SUPER_START_PRICE)
					{
						ControlSkierScr.PlaySuperStartBtnSound();
						
						// Credit SuperStart
						PlayerPrefs.SetInt("SuperStart", SUPER_START_NUMBER);
						PlayerPrefs.SetInt("BoughtBonus", 1);
						PlayerPrefs.Save();
					
						// Credit Coins
						CoinsManagerScript.GetInstance().Pay(SUPER_START_PRICE);
						
						// Play icon rotation, soud effect, etc
						ControlSkierScr.SetSuperStartBtnOn(true);
					}
					else
					{
						OpenMoneyDialog();
					}
				}
				
				GUI.color = new Color(0.278f, 0.066f, 0.055f, 1.0f);
				GUI.Label (new Rect (280, 405+100*CoordRatio, 100, 60), "x" + SUPER_START_NUMBER.ToString(), BonusNumberGUIStyle);
				GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
			else 
			{
				// With charges owned, the slot toggles between the on and off styles. Each press
				// flips the controller's flag.
				if (ControlSkierScr.SuperStartBtnOn())
				{
					if (GUI.Button(new Rect(149+0, 405, 200, 203*CoordRatio), "", SuperStartOnBtnGUIStyle))	ControlSkierScr.SetSuperStartBtnOn(false);
					GUI.color = new Color(0.16f, 0.33f, 0.01f, 1.0f);
					GUI.Label (new Rect (280, 405+100*CoordRatio, 100, 60), "x" + nSuperStart.ToString(), BonusNumberGUIStyle);
					GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f); 
				}
				else
				{
					if (GUI.Button(new Rect(149+0, 405, 200, 203*CoordRatio), "", SuperStartOffBtnGUIStyle))	ControlSkierScr.SetSuperStartBtnOn(true);
					// The count label is drawn at half alpha when the bonus is toggled off.
					GUI.color = new Color(0.16f, 0.33f, 0.01f, 0.5f);
					GUI.Label (new Rect (280, 405+100*CoordRatio, 100, 60), "x" + nSuperStart.ToString(), BonusNumberGUIStyle);
					GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				}
			}
			else
			{	
				GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				// Locked bonuses only draw a placeholder texture, with no button.
				GUI.DrawTexture(new Rect(149+0, 405, 200, 203*CoordRatio), LockedBonusTexture);
			}	
			
			// =============================== Perfect Plus ===============================
			if (PlayerPrefs.HasKey("PerfectPlusUnlocked")) 
			if (nPerfectPlus == 0)
			{
				// Same buy and toggle pattern as the slot to the left, for Perfect Plus.
				if (GUI.Button(new Rect(381+0, 405, 200, 203*CoordRatio), "", PerfectPlusButtonGUIStyle))
				{
					// Accheter Perfect Plus
					int nCoins = PlayerPrefs.GetInt("Coins");
					if (nCoins >= PERFECT_PLUS_PRICE)
					{
						ControlSkierScr.PlayPerfectPlusBtnSound();
						
						// Credit PerfectPlus
						PlayerPrefs.SetInt("PerfectPlus", PERFECT_PLUS_NUMBER);
						PlayerPrefs.SetInt("BoughtBonus", 1);
						PlayerPrefs.Save();
					
						// Credit Coins
						CoinsManagerScript.GetInstance().Pay(PERFECT_PLUS_PRICE);
						
						// Play icon rotation, soud effect, etc
						ControlSkierScr.SetPerfectPlusBtnOn(true);
					}
					else
					{
						OpenMoneyDialog();
					}
				}
				
				GUI.color = new Color(0.172f, 0.066f, 0.35f, 1.0f);
				GUI.Label (new Rect (512, 405+100*CoordRatio, 100, 60), "x" + PERFECT_PLUS_NUMBER.ToString(), BonusNumberGUIStyle);
				GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
			else
			{
				if (ControlSkierScr.PerfectPlusBtnOn())
				{
					if (GUI.Button(new Rect(381+0, 405, 200, 203*CoordRatio), "", PerfectPlusOnBtnGUIStyle))	ControlSkierScr.SetPerfectPlusBtnOn(false);
					GUI.color = new Color(0.16f, 0.33f, 0.01f, 1.0f);
					GUI.Label (new Rect (512, 405+100*CoordRatio, 100, 60), "x" + nPerfectPlus.ToString(), BonusNumberGUIStyle);
					GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f); 
				}
				else
				{
					if (GUI.Button(new Rect(381+0, 405, 200, 203*CoordRatio), "", PerfectPlusOffBtnGUIStyle))	ControlSkierScr.SetPerfectPlusBtnOn(true);
					GUI.color = new Color(0.16f, 0.33f, 0.01f, 0.5f);
					GUI.Label (new Rect (512, 405+100*CoordRatio, 100, 60), "x" + nPerfectPlus.ToString(), BonusNumberGUIStyle);
					GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				}
			}
			else
			{	
				GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				GUI.DrawTexture(new Rect(381+0, 405, 200, 203*CoordRatio), LockedBonusTexture);
			}	
			
			// =============================== SHUSS ===============================
			if (PlayerPrefs.HasKey("ShussUnlocked")) 
			if (nShuss == 0)
			{
				// Buying shuss credits charges and pays, but has no on/off toggle. Shuss is
				// activated during the run through the button at the top of OnGUI.
				if (GUI.Button(new Rect(613+0, 405, 200, 203*CoordRatio), "", ShussButtonGUIStyle))
				{
					// Accheter Shuss
					int nCoins = PlayerPrefs.GetInt("Coins");
					if (nCoins >= SHUSS_PRICE)
					{
						ControlSkierScr.PlayShussBtnSound();
						
						// Credit Shuss
						PlayerPrefs.SetInt("Shuss", SHUSS_NUMBER);
						PlayerPrefs.SetInt("BoughtBonus", 1);
						PlayerPrefs.Save();
					
						// Credit Coins
						CoinsManagerScript.GetInstance().Pay(SHUSS_PRICE);
					}
					else
					{
						OpenMoneyDialog();
					}
				}
				
				GUI.color = new Color(0.090f, 0.227f, 0.274f, 1.0f);
				GUI.Label (new Rect (744, 405+100*CoordRatio, 100, 60), "x" + SHUSS_NUMBER.ToString(), BonusNumberGUIStyle);
				GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			}
			else
			{	
				// Owned shuss charges show a plain texture and count, not a button.
				GUI.DrawTexture(new Rect(613+0, 405, 200, 203*CoordRatio), ShussTexture);
				GUI.color = new Color(0.16f, 0.33f, 0.01f, 1.0f);
				GUI.Label (new Rect (744, 405+100*CoordRatio, 100, 60), "x" + nShuss.ToString(), BonusNumberGUIStyle);
				GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);	
			}
			else
			{	
				GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				GUI.DrawTexture(new Rect(613+0, 405, 200, 203*CoordRatio), LockedBonusTexture);
			}	

			
			// Restores input for everything drawn after this block, including the dialogs.
			GUI.enabled = true;
		}

		// During either fade only the empty box is drawn, at the fade opacity. Buttons and text
		// appear only once the dialog is active.
		switch (DialogState)
		{
			case eDialogState.eOpening:
			case eDialogState.eClosing:
				
				if (GUIState == eGUIState.eGUIContinue)
				{
					GUI.color = new Color(1.0f, 1.0f, 1.0f, m_fDialogOpacity);
					// The continue box is centered horizontally. 960/2 - 621/2 is 480 - 310 in
					// integer math, so x is 170.
					GUI.DrawTexture(new Rect(960/2 - 621/2, 231, 621, 340), DialogBoxTexture);
				}
				else
				{
					GUI.color = new Color(1.0f, 1.0f, 1.0f, m_fDialogOpacity);
					GUI.DrawTexture(new Rect(0, 70, 960, 552), DialogBoxTexture);
				}
				break;
				
			case eDialogState.eActive:
				
				// The coin store dialog.
				if (GUIState == eGUIState.eGUIBuy)
				{
					GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					GUI.DrawTexture(new Rect(0, 70, 960, 552), DialogBoxTexture);
					
					// If the store was opened from the continue offer, closing goes back to it.
					// CloseDialog sets eClosing, so OpenDialog at once starts a new fade-in with
					// the continue content.
					if (GUI.Button(new Rect(960-85, 95, 59, 60*CoordRatio), "", CloseButtonGUIStyle)) 
					{
						CloseDialog();
						if (m_bReturnToContinueDialog)
						{
							OpenContinueDialog();
							m_bReturnToContinueDialog = false;
						}
					}	
					
					// Store buttons are greyed out when the platform cannot take payments; the
					// GUI.enabled = true at the end of this branch re-enables the GUI.
					if (!StoreManager.GetInstance().CanMakePayments())
						GUI.enabled = false;
					
					GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					// Six store products with indices 0 to 5. The prices come from StoreManager,
					// and the coin amounts are fixed label text.
					if(GUI.Button(new Rect(105, 274, 350, 89), "", CoinsButtonGUIStyle))
					{
						GetComponent<AudioSource>().PlayOneShot(TocSound);
						StoreManager.GetInstance().Purchase(0 /* 1000 pieces */);
					}
					// The price label sits on top of the button, drawn right after it.
					GUI.Label (new Rect (285, 291, 140, 72), StoreManager.GetInstance().GetPrice(0), CoinsPriceGUIStyle);
						
					GUI.color = new Color(0.910f, 0.725f, 0.412f, 1);
					GUI.Label (new Rect (95, 289, 140, 72), "1000", CoinsNumberBuyGUIStyle);
						
					GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					if(GUI.Button(new Rect(105, 364, 350, 89), "", CoinsButtonGUIStyle))
					{
						GetComponent<AudioSource>().PlayOneShot(TocSound);
						StoreManager.GetInstance().Purchase(1 /* 3000 pieces */);
					}
					GUI.Label (new Rect (285, 381, 140, 72), StoreManager.GetInstance().GetPrice(1), CoinsPriceGUIStyle);
						
					GUI.color = new Color(0.910f, 0.725f, 0.412f, 1);
					GUI.Label (new Rect (95, 379, 140, 72), "3000", CoinsNumberBuyGUIStyle);
						
					GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					if(GUI.Button(new Rect(105, 454, 350, 89), "", CoinsButtonGUIStyle))
					{
						GetComponent<AudioSource>().PlayOneShot(TocSound);
						StoreManager.GetInstance().Purchase(2 /* 7000 pieces */);
					}
					GUI.Label (new Rect (285, 471, 140, 72), StoreManager.GetInstance().GetPrice(2), CoinsPriceGUIStyle);
						
					GUI.color = new Color(0.910f, 0.725f, 0.412f, 1);
					GUI.Label (new Rect (95, 469, 140, 72), "7000", CoinsNumberBuyGUIStyle);
						
					GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					if(GUI.Button(new Rect(495, 274, 350, 89), "", Coins1000ButtonGUIStyle))
					{
						GetComponent<AudioSource>().PlayOneShot(TocSound);
						StoreManager.GetInstance().Purchase(3 /* 20000 pieces */);
					}
					GUI.Label (new Rect (675, 291, 140, 72), StoreManager.GetInstance().GetPrice(3), CoinsPriceGUIStyle);
						
					GUI.color = new Color(0.910f, 0.725f, 0.412f, 1);
					GUI.Label (new Rect (485, 289, 140, 72), "20000", CoinsNumberBuyGUIStyle);
						
					GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					if(GUI.Button(new Rect(495, 364, 350, 89), "", Coins1000ButtonGUIStyle))
					{
						GetComponent<AudioSource>().PlayOneShot(TocSound);
						StoreManager.GetInstance().Purchase(4 /* 45000 pieces */);
					}
					GUI.Label (new Rect (675, 381, 140, 72), StoreManager.GetInstance().GetPrice(4), CoinsPriceGUIStyle);
						
					GUI.color = new Color(0.910f, 0.725f, 0.412f, 1);
					GUI.Label (new Rect (485, 379, 140, 72), "45000", CoinsNumberBuyGUIStyle);
						
					GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					if(GUI.Button(new Rect(495, 454, 350, 89), "", Coins1000ButtonGUIStyle))
					{
						GetComponent<AudioSource>().PlayOneShot(TocSound);
						StoreManager.GetInstance().Purchase(5 /* 100000 pieces */);
					}
					GUI.Label (new Rect (675, 471, 140, 72), StoreManager.GetInstance().GetPrice(5), CoinsPriceGUIStyle);
						
					GUI.color = new Color(0.976f, 0.858f, 0.310f, 1.0f);
					GUI.Label (new Rect (485, 469, 140, 72), "100000", CoinsNumberBuyGUIStyle);
						
					// Re-enables input in case CanMakePayments turned it off above.
					GUI.enabled = true;
				}
				else if (GUIState == eGUIState.eGUIContinue)
				{
					// The continue dialog uses a smaller centered box instead of the full-screen
					// one.
					GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					GUI.DrawTexture(new Rect(960/2 - 621/2, 231, 621, 340), DialogBoxTexture);

					GUI.Label (new Rect (960/2 - 621/2, 266, 621, 60), "CONTINUE ?", ContinueDialogTitleGUIStyle);
					
					// Closing the offer counts as declining the continue.
					if (GUI.Button(new Rect(730, 235, 59, 60*CoordRatio), "", CloseButtonGUIStyle))
					{
						ControlSkierScr.OnContinue(false);
						CloseDialog();
					}
					
					// Buy the continue
					if (GUI.Button(new Rect(275, 400, 180, 112*CoordRatio), "200", BuyButtonGUIStyle))
					{
						// The 200-coin price is checked against the coins manager. When coins are
						// short, the store opens and the flag makes its close button come back
						// here.
						if ( CoinsManagerScript.GetInstance().GetNbCoins() < 200)
						{
							OpenMoneyDialog();
							m_bReturnToContinueDialog = true;
						}
						else
						{
							CoinsManagerScript.GetInstance().Pay(200);
							ControlSkierScr.OnContinue(true);
							CloseDialog();
						}
					}
					
					// The video button greys out when no rewarded video can be shown right away.
					if (!AdsManager.GetInstance().CanShowRewardVideoImmediately())
					GUI.enabled = false;
					
					// Rewarded video
					if (GUI.Button(new Rect(506, 400, 180, 112*CoordRatio), "", WatchVideoButtonGUIStyle))
					{
						// The result of the video arrives later through RewardedVideoFinished,
						// Skipped or Failed, which resolve the continue.
						AdsManager.GetInstance().ShowRewardedVideo(false);
						ControlSkierScr.SetJustWatchedRewardedVideo();
					}
					
					GUI.enabled = true;
				}
				else
				{
					// The pause, info, gift and finish dialogs share the full-screen box. Their
					// content is drawn in the switch below.
					GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					GUI.DrawTexture(new Rect(0, 70, 960, 552), DialogBoxTexture);
				}
				
				switch (GUIState)
				{
					case eGUIState.eGUIPause:
						
						GUI.color = new Color(1.0f, 1f, 1.0f, 1.0f);
						GUI.Label(new Rect(130, 140, 200, 60), "ll PAUSE", DialogTitleGUIStyle);	
						GUI.color = new Color(1.0f, 1f, 1.0f, 1.0f);
						
						// Resume :
						if (GUI.Button(new Rect(170, 277, 611, 87), "RESUME", MenuButtonGUIStyle))
						{								
							// Resume restores normal time before ClosePauseDialog, so the closing
							// fade can advance.
							ControlSkierScr.PlayMenuToc();
							
							ControlSkierScr.UnPause();
							ControlSkierScr.Resume();				// Launch skier speed
							Time.timeScale = 1;
							ClosePauseDialog();
						}
						
						// Restart current race :
						if (GUI.Button(new Rect(157, 373, 611, 87),"RESTART SLALOM", MenuButtonGUIStyle))
						{
							// Restart puts the skier back to idle and resets it, and reports the
							// level end to the coins manager.
							Time.timeScale = 1;
							ClosePauseDialog();
							ControlSkierScr.PlayMenuToc();
							ControlSkierScr.UnPause();
							ControlSkierScr.SetState(eSkierState.eIdle);	// No more pause
							ControlSkierScr.Reset(true);
							CoinsManagerScript.GetInstance().EndedLevel(0);
						}
						// Return to main
						if (GUI.Button(new Rect(145, 468, 611, 87), "RETURN TO MENU", MenuButtonGUIStyle))
						{
							// Leaving for the menu quits the level, reports its end, and turns on
							// the loading animation before the BackToMain level loads.
							ControlSkierScr.PlayMenuToc();
							ControlSkierScr.UnPause();
							
							MainMenuScript.GotoMainRoom();
							CoinsManagerScript.GetInstance().EndedLevel(0);
							PlayerManagerScript.GetInstance().QuitLevel();
							
							// timeScale is global and keeps its value across level loads, so it is
							// restored to 1 before leaving the paused race.
							Time.timeScale = 1;
							m_bLoading = true;
							Application.LoadLevel("BackToMain");
						}
						break;
						
					case eGUIState.eGUIInfo:
						
						GUI.color = new Color(1.0f, 1f, 1.0f, 1.0f);
						GUI.Label(new Rect(210, 150+128*CoordRatio, 540, 50), PopupTitle, PopupDlgTitleGUIStyle);	
						GUI.Label(new Rect(110, 205+128*CoordRatio, 740, 150/CoordRatio), PopupText, PopupDlgTextGUIStyle);
						GUI.DrawTexture(new Rect(224, 140, 512, 128*CoordRatio), PopupTextures[PopupPictureID]);
						
						// Resume :
						if (GUI.Button(new Rect(330, 490, 302, 88), "OK", MenuButtonGUIStyle))
						{							
							// OK records in PlayerPrefs that this kind of popup was shown, then
							// closes it through CloseInfoDialog, which informs the controller.
							switch (InfoDlg)
							{
								case eInfoDlg.eSuperStartDlg:
									PlayerPrefs.SetInt("SuperStartDlgShown", 1);
									break;
								case eInfoDlg.eShussDlg:
									PlayerPrefs.SetInt("ShussDlgShown", 1);
									break;
								case eInfoDlg.ePerfectPlusDlg:
									PlayerPrefs.SetInt("PerfectPlusDlgShown", 1);
									break;
							}
							PlayerPrefs.Save();
							CloseInfoDialog();
						}						
						break;
						
					case eGUIState.eGUIGift:
						
						// The medal animation frame is advanced by Update while the dialog is
						// active.
						if (m_bShowMedalAnim)
							GUI.DrawTexture(new Rect(960/2 - 400/2, 0, 400, 205*CoordRatio), MedalAnimTextures[MedalAnimCurrentFrame]);
						
						// World Tour shows a prize picture for the medal. Other modes show the
						// coin amount already credited by OpenGiftDialog.
						if (MainMenuScript.IsWorldTour())
						{
							GUI.Label (new Rect (130, 240, 700, 80), "CHAMPION! Congratulation, your prize is:", GiftTextGUIStyle);	
							GUI.DrawTexture(new Rect(960/2 - 380/2, 270, 380, 210*CoordRatio), RewardsTextures[nCurrentGiftMedal - 1]);
						}
						else
						{
							GUI.Label (new Rect (130, 240, 700, 80), "CHAMPION! Congratulation, your prize is:", GiftTextGUIStyle);
							GUI.DrawTexture(new Rect(960/2 - 380/2, 270, 380, 210), CoinsRewardTexture);
							GUI.color = new Color(0.976f, 0.858f, 0.310f, 1.0f);
							GUI.Label (new Rect (530, 382, 100, 60), RewardCoins[nCurrentGiftMedal - 1].ToString(), CoinsRewardGUIStyle);				// Rewards coins..
							GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
						}

						// Hiding the medal first stops its frames being drawn during the fade-out.
						// The closing fade then decides the next skier state.
						if(GUI.Button(new Rect( 329, 485, 302, 88), "OK", FinishButtonGUIStyle))
						{
							m_bShowMedalAnim = false;
							CloseGiftDialog();
						}	
						
						break;

					case eGUIState.eGUIFinish:
						
						GUI.color = new Color(1.0f, 1f, 1.0f, 1.0f);
						
						// The medal animation is the same one the gift dialog uses, started when
						// the finish dialog became active.
						if (m_bShowMedalAnim)
							GUI.DrawTexture(new Rect(960/2 - 380/2, 0, 380, 195*CoordRatio), MedalAnimTextures[MedalAnimCurrentFrame]);
							
						// The plain title shows only when there is neither a new best time nor a
						// medal.
						if (!ControlSkierScr.BeatHighScore() && MedalMat == 0)
							GUI.Label(new Rect(300, 140, 400, 60), "SLALOM FINISHED !", DialogTitleGUIStyle);
						
						if (!m_bWaitForScoreAnim && !m_bAdjustScoreAnim)
						{
							// Goal to reach
							float fGoalTime = ControlSkierScr.GetFinishNextGoalTime();
							// The next goal is shown only after the perfect-gate count has
							// finished, so it never flickers while the score is still changing.
							if (fGoalTime > 0)
							{
								GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
								GUI.DrawTexture(new Rect(730, 150, 40, 40*CoordRatio), GoalsTextureArray[(int)ControlSkierScr.GetCurrentMedal()]);
								GUI.color = new Color(0.976f, 0.858f, 0.310f, 1.0f);
								
								totalSeconds = (int)ControlSkierScr.GetFinishNextGoalTime();
								minutes = Mathf.FloorToInt (totalSeconds/60);
								seconds = totalSeconds%60;
								hundredths = (int)(Mathf.Round(ControlSkierScr.GetFinishNextGoalTime()*100) - (totalSeconds*100));
								if (hundredths == 100) hundredths = 99;
								GUI.Label (new Rect (730+50, 150+9, 120, 30), minutes.ToString("D1") + "'" + seconds.ToString("D2") + "''" + hundredths.ToString("D2"), BonusTimeGUIStyle);
							}
							else
							{
								if (!MainMenuScript.IsWorldTour() && !MainMenuScript.IsWorldTourReplay())
								{
									GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
									GUI.DrawTexture(new Rect(730, 150, 40, 40*CoordRatio), GoalsTextureArray[(int)ControlSkierScr.GetCurrentMedal()]);
									GUI.color = new Color(0.976f, 0.858f, 0.310f, 1.0f);
									GUI.Label (new Rect (730+50, 150+9, 120, 30), "-", InfosGUIStyle);
								}
							}
						}
						
						GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

						// BLACK WINDOW
						GUI.DrawTexture(new Rect(262, 333, 436, 95), TimesWindowTexture);
						
						// PERFECT WINDOW:
						if (ControlSkierScr.IsPerfectPlusOn())
							GUI.DrawTexture(new Rect(370, 200, 129, 145*CoordRatio), PerfectPlusIconTexture);
						else
							GUI.DrawTexture(new Rect(370, 200, 129, 145*CoordRatio), PerfectIconTexture);
						GUI.color = new Color(0.976f, 0.858f, 0.310f, 1.0f);
						// Two digits, so 7 perfect gates show as 07 while counting up.
						GUI.Label (new Rect (320, 250, 200, 60), m_nPerfectCount.ToString("D2"), FinishInfosGUIStyle);
						
						//BONUS
						GUI.color = new Color(0.976f, 0.858f, 0.310f, 1.0f);
						GUI.Label (new Rect (510, 235, 200, 60), "BONUS TIME:", BonusTimeGUIStyle);
						GUI.color = new Color(0.976f, 0.858f, 0.310f, 1.0f);
						
						// The bonus is clamped to 0 to 1000 s before formatting. For example, 3.5
						// s gives 0, 3 and 50, shown as -0'03''50.
						totalSeconds = (int)Mathf.Clamp(m_fBonusTime, 0, 1000);
						minutes = Mathf.FloorToInt(totalSeconds / 60);
						seconds = totalSeconds % 60;
						hundredths = (int)(Mathf.Round(Mathf.Clamp(m_fBonusTime, 0, 1000) * 100) - (totalSeconds * 100));
						if (hundredths == 100) hundredths = 99;
						
						GUI.color = new Color(0.443f, 0.961f, 0.078f, 1.0f);
						GUI.Label(new Rect(505 + 20, 235 + 25, 120, 60), "-" + minutes.ToString("D1") + "'" + seconds.ToString("D2") + "''" + hundredths.ToString("D2"), BonusTimeGUIStyle);
						
						GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
						GUI.Label (new Rect (310 - 10, 333, 160, 60), "TIME", FinishInfosGUIStyle);
						
						// The time shown falls as the bonus grows during the count, and it is
						// green while counting.
						totalSeconds = (int)(ControlSkierScr.GetRaceTime()-m_fBonusTime);
						minutes = Mathf.FloorToInt (totalSeconds/60);
						seconds = totalSeconds%60;
						hundredths = (int)(Mathf.Round((ControlSkierScr.GetRaceTime()-m_fBonusTime)*100) - (totalSeconds*100));
						if (hundredths == 100) hundredths = 99;
						
						if (m_bAdjustScoreAnim)
							GUI.color = new Color(0.443f, 0.961f, 0.078f, 1.0f);
						else GUI.color = new Color(0.976f, 0.858f, 0.310f, 1.0f);
						GUI.Label (new Rect (505 + 20, 333, 120, 60), minutes.ToString("D1") + "'" + seconds.ToString("D2") + "''" + hundredths.ToString("D2"), FinishInfosGUIStyle);

						// old best race time
						if (ControlSkierScr.BeatHighScore())
						{
							// After a new best, the second line shows the time it replaced. A dash
							// appears if there was none before.
							GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
							GUI.Label (new Rect (300 - 10, 380, 160, 60), "PREVIOUS", FinishInfosGUIStyle);
							if (ControlSkierScr.GetPreviousBestRaceTime() > 0)
							{
								totalSeconds = (int)ControlSkierScr.GetPreviousBestRaceTime();
								minutes = Mathf.FloorToInt (totalSeconds/60);
								seconds = totalSeconds%60;
								hundredths = (int)(Mathf.Round(ControlSkierScr.GetPreviousBestRaceTime()*100) - (totalSeconds*100));
								if (hundredths == 100) hundredths = 99;
								GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
								GUI.Label (new Rect (520, 380, 120, 60), minutes.ToString("D1") + "'" + seconds.ToString("D2") + "''" + hundredths.ToString("D2"), FinishInfosGUIStyle);
							}
							else
							{
								GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
								GUI.Label (new Rect (520, 380, 120, 60), "-", FinishInfosGUIStyle);
							}
						}
						else
						{
							// best race time
							GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
							GUI.Label (new Rect (300 - 10, 380, 160, 60), "BEST", FinishInfosGUIStyle);
							totalSeconds = (int)ControlSkierScr.GetBestRaceTime();
							minutes = Mathf.FloorToInt (totalSeconds/60);
							seconds = totalSeconds%60;
							hundredths = (int)(Mathf.Round(ControlSkierScr.GetBestRaceTime()*100) - (totalSeconds*100));
							if (hundredths == 100) hundredths = 99;
							GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
							GUI.Label (new Rect (520, 380, 120, 60), minutes.ToString("D1") + "'" + seconds.ToString("D2") + "''" + hundredths.ToString("D2"), FinishInfosGUIStyle);
						}

						// The World Tour points fade in and count up through AwardedPointsOpacity
						// and m_nAwardedPoints from Update. Until then they are invisible at
						// opacity 0.
						if (MainMenuScript.IsWorldTour() || MainMenuScript.IsWorldTourReplay())
						{
							GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
							// The x position works out to 320 - 322 + 160 = 158 in integer math.
							GUI.DrawTexture(new Rect(640/2-644/2 + 160, 435, 644, 58), TextBackgroundTexture);

							GUI.Label (new Rect (270, 440, 220, 60), "WORLD TOUR", FinishInfosGUIStyle);

							GUI.color = new Color(0.976f, 0.858f, 0.310f, AwardedPointsOpacity);
							GUI.Label (new Rect (470 + 45, 440, 220, 60), m_nAwardedPoints.ToString() + " PTS", FinishInfosGUIStyle);
						}
						
						GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);

						// Continue leaves for the main menu. It quits the level, stops the points
						// sound and shows the loading frames while BackToMain loads.
						if(GUI.Button(new Rect(465, 485, 302, 88), "CONTINUE", FinishButtonGreenGUIStyle))
						{
							ControlSkierScr.PlayMenuToc();
							MainMenuScript.GotoMainRoom();
							
							PlayerManagerScript.GetInstance().QuitLevel();
							m_bLoading = true;
							GetComponent<AudioSource>().Stop();
							Application.LoadLevel("BackToMain");
						}
						// Restart puts the skier back to idle, resets it, sets the camera zoom
						// used at the end of the countdown, and closes the dialog with the
						// pause-close path, which returns to eGUIPlay.
						if(GUI.Button(new Rect( 150, 485, 302, 88), "RESTART", FinishButtonGUIStyle))
						{
							ControlSkierScr.PlayMenuToc();
							ControlSkierScr.SetState(eSkierState.eIdle);	// No more finish
							ControlSkierScr.Reset(true);
							CamScr.Zoom( 5, -15.2f );
							GetComponent<AudioSource>().Stop();
							ClosePauseDialog();
						}
						
						break;			
				}
			break;
		}

		// The tuning panel covers the left of the screen. Each control reads the stored value and
		// returns the possibly dragged value, and that value is passed to the controller every
		// frame, changed or not.
		if (bShowSliders)
		{
			GUI.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			GUI.DrawTexture(new Rect(0, 0, 350, 640), SliderBkgdTex);
			
			GUI.color = new Color(0, 0, 0, 1);
			switch(nSliderPage)
			{
				case 0:

					// Page 0 edits the static steering, acceleration, turn-time and five-step
					// speed-table values, with each range fixed in the slider call.
					hAngleMaxIDeviceSliderValue = GUI.HorizontalSlider(new Rect (10, 40, 300, 20), hAngleMaxIDeviceSliderValue, 0, 90);
					GUI.Label(new Rect(10, 20, 500, 30), "DEVICE MAX ANGLE: " + hAngleMaxIDeviceSliderValue.ToString("#0.00"));
					ControlSkierScr.SetAngleMaxIDevice(hAngleMaxIDeviceSliderValue);
					
					hAngleMaxSkierSliderValue = GUI.HorizontalSlider(new Rect (10, 100, 300, 20), hAngleMaxSkierSliderValue, 0, 90);
					GUI.Label(new Rect(10, 80, 500, 30), "SKIER MAX ANGLE: " + hAngleMaxSkierSliderValue.ToString("#0.00"));
					ControlSkierScr.SetAngleMaxSkier(hAngleMaxSkierSliderValue);
					
					hAccelerationSliderValue = GUI.HorizontalSlider(new Rect (10, 160, 300, 20), hAccelerationSliderValue, 0, 100);
					GUI.Label(new Rect(10, 140, 500, 30), "ACCELERATION: " + hAccelerationSliderValue.ToString("#0.00"));
					ControlSkierScr.SetAcceleration(hAccelerationSliderValue);
					
					hDecelerationSliderValue = GUI.HorizontalSlider(new Rect (10, 220, 300, 20), hDecelerationSliderValue, 0, 100);
					GUI.Label(new Rect(10, 200, 500, 30), "DECELERATION: " + hDecelerationSliderValue.ToString("#0.00"));
					ControlSkierScr.SetDeceleration(hDecelerationSliderValue);
					
					hIdeviceFullTurnTimeMin = GUI.HorizontalSlider(new Rect (10, 280, 300, 20), hIdeviceFullTurnTimeMin, 0, 5);
					GUI.Label(new Rect(10, 260, 500, 30), "FULL TURN TIME MIN: " + hIdeviceFullTurnTimeMin.ToString("#0.00"));
					ControlSkierScr.SetFullTurnTimeMin(hIdeviceFullTurnTimeMin);
					
					hIdeviceFullTurnTimeMax = GUI.HorizontalSlider(new Rect (10, 340, 300, 20), hIdeviceFullTurnTimeMax, 0, 5);
					GUI.Label(new Rect(10, 320, 500, 30), "FULL TURN TIME MAX: " + hIdeviceFullTurnTimeMax.ToString("#0.00"));
					ControlSkierScr.SetFullTurnTimeMax(hIdeviceFullTurnTimeMax);
					
					hMaxSpeedTableSliderValue0 = GUI.HorizontalSlider(new Rect (10, 420, 300, 20), hMaxSpeedTableSliderValue0, 0, 200);
					GUI.Label(new Rect(10, 400, 500, 30), "SPEED TABLE VALUE 1 (MAX): " + hMaxSpeedTableSliderValue0.ToString("#0.00"));
					ControlSkierScr.SetSpeedTableValue(0, hMaxSpeedTableSliderValue0);
					
					hMaxSpeedTableSliderValue1 = GUI.HorizontalSlider(new Rect (10, 470, 300, 20), hMaxSpeedTableSliderValue1, 0, 200);
					GUI.Label(new Rect(10, 450, 500, 30), "SPEED TABLE VALUE 2 : " + hMaxSpeedTableSliderValue1.ToString("#0.00"));
					ControlSkierScr.SetSpeedTableValue(1, hMaxSpeedTableSliderValue1);
					
					hMaxSpeedTableSliderValue2 = GUI.HorizontalSlider(new Rect (10, 520, 300, 20), hMaxSpeedTableSliderValue2, 0, 200);
					GUI.Label(new Rect(10, 500, 500, 30), "SPEED TABLE VALUE 3 : " + hMaxSpeedTableSliderValue2.ToString("#0.00"));
					ControlSkierScr.SetSpeedTableValue(2, hMaxSpeedTableSliderValue2);
					
					hMaxSpeedTableSliderValue3 = GUI.HorizontalSlider(new Rect (10, 570, 300, 20), hMaxSpeedTableSliderValue3, 0, 200);
					GUI.Label(new Rect(10, 550, 500, 30), "SPEED TABLE VALUE 4 : " + hMaxSpeedTableSliderValue3.ToString("#0.00"));
					ControlSkierScr.SetSpeedTableValue(3, hMaxSpeedTableSliderValue3);
					
					hMaxSpeedTableSliderValue4 = GUI.HorizontalSlider(new Rect (10, 620, 300, 20), hMaxSpeedTableSliderValue4, 0, 200);
					GUI.Label(new Rect(10, 600, 500, 30), "SPEED TABLE VALUE 5 : " + hMaxSpeedTableSliderValue4.ToString("#0.00"));
					ControlSkierScr.SetSpeedTableValue(4, hMaxSpeedTableSliderValue4);
					
					break;

				// Page 1 edits the shuss variants of acceleration, turn time and speed table.
				// These are the instance fields that Start seeds.
				case 1:
					
					hShussAccelerationSliderValue = GUI.HorizontalSlider(new Rect (10, 160, 300, 20), hShussAccelerationSliderValue, 0, 100);
					GUI.Label(new Rect(10, 140, 500, 30), "SHUSS ACCELERATION: " + hShussAccelerationSliderValue.ToString("#0.00"));
					ControlSkierScr.SetShussAcceleration(hShussAccelerationSliderValue);
					
					hIdeviceShussFullTurnTimeMin = GUI.HorizontalSlider(new Rect (10, 280, 300, 20), hIdeviceShussFullTurnTimeMin, 0, 10);
					GUI.Label(new Rect(10, 260, 500, 30), "SHUSS FULL TURN TIME MIN: " + hIdeviceShussFullTurnTimeMin.ToString("#0.00"));
					ControlSkierScr.SetShussFullTurnTimeMin(hIdeviceShussFullTurnTimeMin);
					
					hIdeviceShussFullTurnTimeMax = GUI.HorizontalSlider(new Rect (10, 340, 300, 20), hIdeviceShussFullTurnTimeMax, 0, 10);
					GUI.Label(new Rect(10, 320, 500, 30), "SHUSS FULL TURN TIME MAX: " + hIdeviceShussFullTurnTimeMax.ToString("#0.00"));
					ControlSkierScr.SetShussFullTurnTimeMax(hIdeviceShussFullTurnTimeMax);
					
					hShussMaxSpeedTableSliderValue0 = GUI.HorizontalSlider(new Rect (10, 420, 300, 20), hShussMaxSpeedTableSliderValue0, 0, 200);
					GUI.Label(new Rect(10, 400, 500, 30), "SHUSS SPEED TABLE VALUE 1 (MAX): " + hShussMaxSpeedTableSliderValue0.ToString("#0.00"));
					ControlSkierScr.SetShussSpeedTableValue(0, hShussMaxSpeedTableSliderValue0);
					
					hShussMaxSpeedTableSliderValue1 = GUI.HorizontalSlider(new Rect (10, 470, 300, 20), hShussMaxSpeedTableSliderValue1, 0, 200);
					GUI.Label(new Rect(10, 450, 500, 30), "SHUSS SPEED TABLE VALUE 2 : " + hShussMaxSpeedTableSliderValue1.ToString("#0.00"));
					ControlSkierScr.SetShussSpeedTableValue(1, hShussMaxSpeedTableSliderValue1);
					
					hShussMaxSpeedTableSliderValue2 = GUI.HorizontalSlider(new Rect (10, 520, 300, 20), hShussMaxSpeedTableSliderValue2, 0, 200);
					GUI.Label(new Rect(10, 500, 500, 30), "SHUSS SPEED TABLE VALUE 3 : " + hShussMaxSpeedTableSliderValue2.ToString("#0.00"));
					ControlSkierScr.SetShussSpeedTableValue(2, hShussMaxSpeedTableSliderValue2);
					
					hShussMaxSpeedTableSliderValue3 = GUI.HorizontalSlider(new Rect (10, 570, 300, 20), hShussMaxSpeedTableSliderValue3, 0, 200);
					GUI.Label(new Rect(10, 550, 500, 30), "SHUSS SPEED TABLE VALUE 4 : " + hShussMaxSpeedTableSliderValue3.ToString("#0.00"));
					ControlSkierScr.SetShussSpeedTableValue(3, hShussMaxSpeedTableSliderValue3);
					
					hShussMaxSpeedTableSliderValue4 = GUI.HorizontalSlider(new Rect (10, 620, 300, 20), hShussMaxSpeedTableSliderValue4, 0, 200);
					GUI.Label(new Rect(10, 600, 500, 30), "SHUSS SPEED TABLE VALUE 5 : " + hShussMaxSpeedTableSliderValue4.ToString("#0.00"));
					ControlSkierScr.SetShussSpeedTableValue(4, hShussMaxSpeedTableSliderValue4);
					
					break;

				// Page 2 edits jump scale, shadow scale and jump turn times. The jump scale slider
				// cannot go below 0.1.
				case 2:
					
					hJumpScaleSliderValue = GUI.HorizontalSlider(new Rect (10, 160, 300, 20), hJumpScaleSliderValue, 0.1f, 1.0f);
					GUI.Label(new Rect(10, 140, 500, 30), "JUMP SCALE: " + hJumpScaleSliderValue.ToString("#0.00"));
					ControlSkierScr.SetJumpScale(hJumpScaleSliderValue);
					
					hJumpShadowScaleSliderValue = GUI.HorizontalSlider(new Rect (10, 240, 300, 20), hJumpShadowScaleSliderValue, 0.0f, 4.0f);
					GUI.Label(new Rect(10, 220, 500, 30), "JUMP SHADOW SCALE: " + hJumpShadowScaleSliderValue.ToString("#0.00"));
					ControlSkierScr.SetJumpShadowScale(hJumpShadowScaleSliderValue);
					
					hIdeviceJumpFullTurnTimeMin = GUI.HorizontalSlider(new Rect (10, 340, 300, 20), hIdeviceJumpFullTurnTimeMin, 0, 4);
					GUI.Label(new Rect(10, 320, 500, 30), "JUMP FULL TURN TIME MIN: " + hIdeviceJumpFullTurnTimeMin.ToString("#0.00"));
					ControlSkierScr.SetJumpFullTurnTimeMin(hIdeviceJumpFullTurnTimeMin);
					
					hIdeviceJumpFullTurnTimeMax = GUI.HorizontalSlider(new Rect (10, 420, 300, 20), hIdeviceJumpFullTurnTimeMax, 0, 4);
					GUI.Label(new Rect(10, 400, 500, 30), "JUMP FULL TURN TIME MAX: " + hIdeviceJumpFullTurnTimeMax.ToString("#0.00"));
					ControlSkierScr.SetJumpFullTurnTimeMax(hIdeviceJumpFullTurnTimeMax);
					
					break;
			}
		}
	}
}
