/*
 * Drives the main menu's per-frame state and draws its IMGUI dialogs. Update advances timers (glow
 * pulse, flag and loading animations, the reward display countdown, the title splash and the
 * ambient volume fade). It also moves the slope carousel from arrow keys or touch swipes. The
 * popup, rewarded-video and more-apps windows must be called from the GUI pass each frame. They
 * only read and flip shared flags, such as ShowPopup, m_bShowRewardedVideoDialog,
 * m_bRewardedVideoPlaying and m_bShowReward, which Update and the ad callbacks also change.
 * DrawMedalCountToUnlock shows how close the player is to each medal requirement of one slope.
 */
using UnityEngine;

public partial class MainMenuScript : MonoBehaviour
{
	public virtual void  Update ()
	{
		CoinsManagerScript.GetInstance().Reset();
		AdsManager.GetInstance().UpdateAds();
		// Glow pulses between 0.7 and 1.2. On crossing a bound the step direction flips and the
		// same step is applied again, which pulls the value back inside the range before it is
		// used.
		GlowOpacity += GlowIncr * Time.deltaTime;
		if(GlowOpacity > 1.2F || GlowOpacity < 0.7F)
		{
			GlowIncr = -GlowIncr;
			GlowOpacity += GlowIncr * Time.deltaTime;
		}
		// The reward panel stays up for the 2 seconds set by RewardedVideoFinished, then both
		// reward flags clear, which closes the whole rewarded-video dialog.
		if(m_bShowReward)
		{
			m_fShowRewardTimeLeft -= Time.deltaTime;
			if(m_fShowRewardTimeLeft < 0)
			{
				m_bShowReward = false;
				m_bShowRewardedVideoDialog = false;
			}
		}
		// Flag animation cycles through frames 0 to 4, advancing once more than 0.066 s has
		// passed.
		TimeElapsedSinceLastFlagAnimFrame += Time.deltaTime;
		if(TimeElapsedSinceLastFlagAnimFrame > 0.066F)
		{
			TimeElapsedSinceLastFlagAnimFrame = 0;
			FlagAnimFrameIndex++;
			if(FlagAnimFrameIndex == 5)
				FlagAnimFrameIndex = 0;
		}
		int MinSlopeNumber;
		int MaxSlopeNumber;
		// Career mode limits the carousel to the current world's level range, while other rooms
		// use every entry of WTReverseSlopesPropArray.
		if(GUIRoom == eGUIRoom.eCareer)
		{
			MinSlopeNumber = WorldStartLevel[CurrentWorld];
			MaxSlopeNumber = WorldEndLevel[CurrentWorld];
		}
		else
		{
			MinSlopeNumber = 0;
			MaxSlopeNumber = WTReverseSlopesPropArray.Length - 1;
		}
		// Arrow keys clamp at the ends of the range, whereas swipes and auto-scroll below wrap
		// from last to first and back.
		if(Application.platform != RuntimePlatform.IPhonePlayer)
		{
			if(Input.GetKeyUp("right"))
			{
				m_nCurrentSlope++;
				if(m_nCurrentSlope >= MaxSlopeNumber + 1)
					m_nCurrentSlope = MaxSlopeNumber;
			}
			if(Input.GetKeyUp("left"))
			{
				m_nCurrentSlope--;
				if(m_nCurrentSlope < MinSlopeNumber)
					m_nCurrentSlope = MinSlopeNumber;
			}
		}
		if(ShowGameTitleSplashScreen)
		{
			m_fGameTitleSplashScreenElapsedTime += Time.deltaTime;
			// When the splash ends, volume is zeroed before the fade starts, so the ambient track
			// ramps up from silence.
			if(m_fGameTitleSplashScreenElapsedTime > m_fGameTitleSplashScreenTime)
			{
				ShowGameTitleSplashScreen = false;
				Audio.volume = 0;
				AmbientVolumeFade = true;
			}
		}
		if(m_bLoading)
		{
			m_fTimeElapsedSinceLastLoadingFrame += Time.deltaTime;
			if(m_fTimeElapsedSinceLastLoadingFrame > 0.05F)
			{
				m_fTimeElapsedSinceLastLoadingFrame = 0;
				m_nLoadingCurrentFrame++;
				// The loop restarts at 1, not 0, so frame 0 only appears before the first wrap.
				if(m_nLoadingCurrentFrame == LoadingTexturesArray.Length)
					m_nLoadingCurrentFrame = 1;
			}
		}
		LeaderBoardManagerScript.GetInstance().Update();
		if(GUIRoom == eGUIRoom.eCareer || GUIRoom == eGUIRoom.eWorldTourReplay)
		{
			// Touch input is ignored while an auto-scroll is running, so a new swipe cannot
			// interrupt the glide.
			if(Input.touchCount > 0 && !m_bAutoScroll)
			{
				Touch atouch = Input.touches[0];
				if(atouch.phase == TouchPhase.Began)
				{
					m_fScrollShift = 0;
					m_bSnaped = false;
					m_bMoved = false;
				}
				else if(atouch.phase == TouchPhase.Moved && !m_bSnaped)
				{
					m_bMoved = true;
					
					// Movement counts only if it is more than 3 px and goes the same way as the
					// shift already built up. At the last slope only rightward drags count, and at
					// the first only leftward ones. A negative (leftward) shift moves to the next
					// slope.
					if(((m_nCurrentSlope != MaxSlopeNumber || atouch.deltaPosition.x > 0) && (m_nCurrentSlope != MinSlopeNumber || atouch.deltaPosition.x < 0)) && ((atouch.deltaPosition.x < -3 && m_fScrollShift <= 0) || (atouch.deltaPosition.x > 3 && m_fScrollShift >= 0)))
					{
						m_fScrollShift += ScrollShiftRatio * atouch.deltaPosition.x;
						// The shift is not zeroed on snapping. It stays at or beyond 400 until the
						// next touch begins, and m_bSnaped blocks further steps from this drag.
						if(Mathf.Abs(m_fScrollShift) >= 400)
						{
							m_bSnaped = true;
							if(m_fScrollShift < 0)
							{
								m_nCurrentSlope++;
								if(m_nCurrentSlope == MaxSlopeNumber + 1)
									m_nCurrentSlope = MinSlopeNumber;
							}
							else
							{
								m_nCurrentSlope--;
								if(m_nCurrentSlope < MinSlopeNumber)
									m_nCurrentSlope = MaxSlopeNumber;
							}
						}
					}
				}
				else if(atouch.phase == TouchPhase.Ended && !m_bSnaped && Mathf.Abs(m_fScrollShift) < 400 && Mathf.Abs(m_fScrollShift) > SCROLL_SHIFT_THRESHOLD)
					m_bAutoScroll = true;
			}
			else if(m_bAutoScroll)
				if(Mathf.Abs(m_fScrollShift) < 400)
				{
					if(m_fScrollShift < 0)
					{
						m_fScrollShift -= Time.deltaTime * 1500;
						if(m_fScrollShift <= -400)
						{
							m_bAutoScroll = false;
							m_nCurrentSlope++;
							if(m_nCurrentSlope == MaxSlopeNumber + 1)
								m_nCurrentSlope = MinSlopeNumber;
							m_fScrollShift = 0;
							m_bMoved = false;
						}
					}
					else if(m_fScrollShift > 0)
					{
						m_fScrollShift += Time.deltaTime * 1500;
						if(m_fScrollShift >= 400)
						{
							m_bAutoScroll = false;
							m_nCurrentSlope--;
							if(m_nCurrentSlope < MinSlopeNumber)
								m_nCurrentSlope = MaxSlopeNumber;

							m_fScrollShift = 0;
							m_bMoved = false;
						}
					}
				}
				else
				{
					m_bAutoScroll = false;
					m_fScrollShift = 0;
					m_bMoved = false;
				}
			// Shifts within the threshold are treated as zero, so small jitters leave the carousel
			// at rest.
			int NextScrolled = 0;
			if(Mathf.Abs(m_fScrollShift) > SCROLL_SHIFT_THRESHOLD)
				NextScrolled = (int)m_fScrollShift;
			// The factor is |shift|/400, and Mathf.Lerp clamps it to 0..1. A negative shift slides
			// each slot toward its left neighbour and grows Plus1 toward full size. At a shift of
			// -200 the factor is 0.5, so both the middle and Plus1 ratios are 0.875.
			if(NextScrolled < 0)
			{
				ActualSlopeMiddlePos.x = Mathf.Lerp(SlopeMiddlePos.x, SlopeMinus1Pos.x, Mathf.Abs(NextScrolled) / 400F);
				ActualSlopeMinus1Pos.x = Mathf.Lerp(SlopeMinus1Pos.x, SlopeMinus2Pos.x, Mathf.Abs(NextScrolled) / 400F);
				ActualSlopeMinus2Pos.x = SlopeMinus2Pos.x;
				ActualSlopePlus1Pos.x = Mathf.Lerp(SlopePlus1Pos.x, SlopeMiddlePos.x, Mathf.Abs(NextScrolled) / 400F);
				ActualSlopePlus2Pos.x = Mathf.Lerp(SlopePlus2Pos.x, SlopePlus1Pos.x, Mathf.Abs(NextScrolled) / 400F);
				
				ActualSlopeMiddlePos.y = Mathf.Lerp(SlopeMiddlePos.y, SlopeMinus1Pos.y, Mathf.Abs(NextScrolled) / 400F);
				ActualSlopeMinus1Pos.y = Mathf.Lerp(SlopeMinus1Pos.y, SlopeMinus2Pos.y, Mathf.Abs(NextScrolled) / 400F);
				ActualSlopeMinus2Pos.y = SlopeMinus2Pos.y;
				ActualSlopePlus1Pos.y = Mathf.Lerp(SlopePlus1Pos.y, SlopeMiddlePos.y, Mathf.Abs(NextScrolled) / 400F);
				ActualSlopePlus2Pos.y = SlopePlus2Pos.y;
				
				ActualSlopeMinus1Ratio = Mathf.Lerp(0.75F, 0.75F, Mathf.Abs(NextScrolled) / 400F);
				ActualSlopeMinus2Ratio = 0.75F;
				ActualSlopePlus1Ratio = Mathf.Lerp(0.75F, 1, Mathf.Abs(NextScrolled) / 400F);
				ActualSlopePlus2Ratio = 0.75F;
			}
			else
			{
				ActualSlopeMiddlePos.x = Mathf.Lerp(SlopeMiddlePos.x, SlopePlus1Pos.x, Mathf.Abs(NextScrolled) / 400F);
				ActualSlopeMinus1Pos.x = Mathf.Lerp(SlopeMinus1Pos.x, SlopeMiddlePos.x, Mathf.Abs(NextScrolled) / 400F);
				ActualSlopeMinus2Pos.x = Mathf.Lerp(SlopeMinus2Pos.x, SlopeMinus1Pos.x, Mathf.Abs(NextScrolled) / 400F);
				ActualSlopePlus1Pos.x = Mathf.Lerp(SlopePlus1Pos.x, SlopePlus2Pos.x, Mathf.Abs(NextScrolled) / 400F);
				ActualSlopePlus2Pos.x = SlopePlus2Pos.x;
				
				ActualSlopeMiddlePos.y = Mathf.Lerp(SlopeMiddlePos.y, SlopePlus1Pos.y, Mathf.Abs(NextScrolled) / 400F);
				ActualSlopeMinus1Pos.y = Mathf.Lerp(SlopeMinus1Pos.y, SlopeMiddlePos.y, Mathf.Abs(NextScrolled) / 400F);
				ActualSlopeMinus2Pos.y = SlopeMinus2Pos.y;
				ActualSlopePlus1Pos.y = Mathf.Lerp(SlopePlus1Pos.y, SlopePlus2Pos.y, Mathf.Abs(NextScrolled) / 400F);
				ActualSlopePlus2Pos.y = SlopePlus2Pos.y;
				
				ActualSlopeMinus1Ratio = Mathf.Lerp(0.75F, 1, Mathf.Abs(NextScrolled) / 400F);
				ActualSlopeMinus2Ratio = 0.75F;
				ActualSlopePlus1Ratio = Mathf.Lerp(0.75F, 0.75F, Mathf.Abs(NextScrolled) / 400F);
				ActualSlopePlus2Ratio = 0.75F;
			}
			// The middle slope always shrinks from 1 to 0.75 in proportion to the shift, whichever
			// way it goes.
			ActualSlopeMiddleRatio = Mathf.Lerp(1, 0.75F, Mathf.Abs(NextScrolled) / 400F);
		}
		if(AmbientVolumeFade)
		{
			FadeVolumeElapsedTime += Time.deltaTime;
			// Linear ramp from 0 to 1 over FadeVolumeTime seconds. With a value of 2, volume is
			// 0.5 after 1 s, and the fade stops once it passes 1.
			float ActualVolume = FadeVolumeElapsedTime / FadeVolumeTime;
			if(ActualVolume > 1)
			{
				ActualVolume = 1F;
				AmbientVolumeFade = false;
			}
			Audio.volume = ActualVolume;
		}
	}

	/// <summary>
	/// Draws only while ShowPopup is set. With target eNone the only choice is OK. Any other target
	/// gets a SHOW ME button that switches GUIRoom, plus a close box unless the target is
	/// eCareerMenu. Either button clears ShowPopup.
	/// </summary>
	public virtual void ShowPopupWindow(string _title, string _text, Texture2D _picture, eGUIRoom _eRoomTarget)
	{
		if(ShowPopup)
		{
			GUI.color = new Color(1,1,1,1);
			GUI.DrawTexture(new Rect(0, 30, 960, 552), DialogBoxTexture);
			GUI.Label(new Rect(210, 110 + 128 * CoordRatio, 560, 50), _title, DialogTitleGUIStyle);
			GUI.Label(new Rect(110, 165 + 128 * CoordRatio, 740, 150 / CoordRatio), _text, DialogTextGUIStyle);
			GUI.DrawTexture(new Rect(224, 100, 512, 128 * CoordRatio), _picture);
			if(_eRoomTarget == eGUIRoom.eNone)
			{
				if(GUI.Button(new Rect(330, 450, 302, 88), "OK", ButtonGUIStyle))
					ShowPopup = false;
			}
			else
			{
				if(_eRoomTarget != eGUIRoom.eCareerMenu)
					if(GUI.Button(new Rect(880, 55, 64, 64 * CoordRatio), "", CloseBoxGUIStyle))
						ShowPopup = false;
				if(GUI.Button(new Rect(330, 450, 302, 88), "SHOW ME", ButtonGUIStyle))
				{
					// Before entering the skills room, the current player and skin are selected
					// and that player's object is activated and sent Select, so the room opens on
					// them.
					if(_eRoomTarget == eGUIRoom.eSkills)
					{
						CurrentSelectedPlayer = PlayerManagerScript.GetInstance().GetCurrentPlayer();
						CurrentSelectedSkin = PlayerManagerScript.GetInstance().GetCurrentSkin(CurrentSelectedPlayer);
						Players[PlayerManagerScript.GetInstance().GetCurrentPlayer()].SetActiveRecursively(true);
						Players[PlayerManagerScript.GetInstance().GetCurrentPlayer()].SendMessage("Select", SendMessageOptions.DontRequireReceiver);
					}
					GUIRoom = _eRoomTarget;
					ShowPopup = false;
				}
			}
		}
	}
	
	public virtual void ShowRewardedVideoWindow()
	{
		// The offer is hidden while the video plays, and nothing is drawn at all in that state.
		if(!m_bShowReward && !m_bRewardedVideoPlaying)
		{
			GUI.color = new Color(1,1,1,1);
			GUI.DrawTexture(new Rect(0, 30, 960, 552), DialogBoxTexture);
			GUI.Label(new Rect(210, 110 * CoordRatio, 560, 50), "REWARDED VIDEO", DialogTitleGUIStyle);
			GUI.Label(new Rect(110, 180 + 128 * CoordRatio, 740, 150 / CoordRatio), "Watch a video and earn 200 coins", DialogTextGUIStyle);
			GUI.DrawTexture(new Rect(405, 200, 150, 125 * CoordRatio), WatchVideoTexture);
			if(GUI.Button(new Rect(100, 450, 302, 88), "NO THANKS", ButtonGUIStyle))
			{
				m_bShowRewardedVideoDialog = false;
				AdsManager.GetInstance().DismissRewardedVideo();
			}
			if(GUI.Button(new Rect(515, 450, 302, 88), "WATCH", GreenButtonGUIStyle))
			{
				// Setting m_bRewardedVideoPlaying at once keeps the offer from showing again until
				// a finished, skipped or failed callback clears it.
				AdsManager.GetInstance().ShowRewardedVideo(true);
				m_bRewardedVideoPlaying = true;
			}
		}
		else if(m_bShowReward)
		{
			GUI.color = new Color(1,1,1,1);
			GUI.DrawTexture(new Rect(0, 30, 960, 552), DialogBoxTexture);
			GUI.Label(new Rect(210, 50 + 110 * CoordRatio, 560, 50), "YOUR REWARD", DialogTitleGUIStyle);
			GUI.DrawTexture(new Rect(290, 230, 380, 210), CoinsRewardTexture);
			GUI.color = new Color(0.976F, 0.858F, 0.31F, 1);
			// The shown amount matches the 200 coins added in RewardedVideoFinished.
			GUI.Label(new Rect(530, 342, 100, 60), "200", VideoRewardGUIStyle);
		}
	}
	
	public virtual void RewardedVideoFinished()
	{
		// Coins are granted whether or not the dialog is open, but the sound plays only when it
		// is. Setting m_bShowReward starts the 2-second countdown that Update runs.
		CoinsManagerScript.GetInstance().AddCoins(200);
		if(m_bShowRewardedVideoDialog)
			GetComponent<AudioSource>().PlayOneShot(CoinRewardSound);
		m_bShowReward = true;
		m_fShowRewardTimeLeft = 2;
		m_bRewardedVideoPlaying = false;
	}
	
	/// <summary>
	/// A skipped video closes the dialog without granting coins.
	/// </summary>
	public virtual void RewardedVideoSkipped()
	{
		m_bShowRewardedVideoDialog = false;
		m_bRewardedVideoPlaying = false;
	}
	
	/// <summary>
	/// A failed video closes the dialog the same way, also without coins.
	/// </summary>
	public virtual void RewardedVideoFailed()
	{
		m_bShowRewardedVideoDialog = false;
		m_bRewardedVideoPlaying = false;
	}
	
	/// <summary>
	/// The close box and both reward buttons call ResetMoreAppsTime.
	/// </summary>
	public virtual void ShowMoreAppsWindow()
	{
		GUI.color = new Color(1,1,1,1);
		GUI.DrawTexture(new Rect(0, 30, 960, 552), DialogBoxTexture);
		GUI.Label(new Rect(210, 110 * CoordRatio, 560, 50), "MORE APPS", DialogTitleGUIStyle);
		GUI.Label(new Rect(110, 280 + 128 * CoordRatio, 740, 150 / CoordRatio), "Try Caltarix apps and earn 200 coins", DialogTextGUIStyle);
		if(GUI.Button(new Rect(880, 55, 64, 64 * CoordRatio), "", CloseBoxGUIStyle))
		{
			m_bShowMoreAppsDialog = false;
			AdsManager.GetInstance().ResetMoreAppsTime();
		}
		// Each button is greyed out once its PlayerPrefs flag is set, so each reward can be
		// claimed only once. GUI.enabled is restored after each button so later controls stay
		// active.
		if(PlayerPrefs.GetInt("GotSPFreeCoins") != 0)
			GUI.enabled = false;
		if(GUI.Button(new Rect(260, 250, 150, 150 * CoordRatio), "SQUARE PLANET", SPButtonGUIStyle))
		{
			GetComponent<AudioSource>().PlayOneShot(TocSound);
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.lorvifen.squareplanet");
			// The flag is saved right after the coins are added, so the reward is not offered
			// again in later sessions.
			CoinsManagerScript.GetInstance().AddCoins(200);
			PlayerPrefs.SetInt("GotSPFreeCoins", 1);
			PlayerPrefs.Save();
			AdsManager.GetInstance().ResetMoreAppsTime();
		}
		GUI.enabled = true;
		if(PlayerPrefs.GetInt("GotJTFreeCoins") != 0)
			GUI.enabled = false;
		if(GUI.Button(new Rect(550, 250, 150, 150 * CoordRatio), "JUMP TRAIL", JTButtonGUIStyle))
		{
			GetComponent<AudioSource>().PlayOneShot(TocSound);
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.caltarix.jumptrail");
			CoinsManagerScript.GetInstance().AddCoins(200);
			PlayerPrefs.SetInt("GotJTFreeCoins", 1);
			PlayerPrefs.Save();
			AdsManager.GetInstance().ResetMoreAppsTime();
		}
		GUI.enabled = true;
		// The window closes itself once both rewards have been claimed.
		if(PlayerPrefs.GetInt("GotSPFreeCoins") == 1 && PlayerPrefs.GetInt("GotJTFreeCoins") == 1)
			m_bShowMoreAppsDialog = false;
	}
	
	/// <summary>
	/// For each medal type the slope at _index requires (count above zero), this draws an icon in a
	/// column at _posx, 45 px apart, with an owned/required label to its left. The owned value is
	/// capped at the requirement. Owning 7 bronze against 5 shows "5/5" in green, while owning 3
	/// shows "3/5" in black.
	/// </summary>
	public virtual void DrawMedalCountToUnlock(int _index, int _posx)
	{
		int MedalCount;
		if(SlopesPropArray[_index].m_nBronze > 0)
		{
			GUI.color = new Color(1,1,1,1);
			GUI.DrawTexture(new Rect(_posx, 303, 46, 47 * CoordRatio), BronzeMedalTexture);
			if(m_nBronzeMedals >= SlopesPropArray[_index].m_nBronze)
				GUI.color = new Color(0,1,0,1);
			else
				GUI.color = new Color(0,0,0,1);
			MedalCount = Mathf.Min(m_nBronzeMedals, SlopesPropArray[_index].m_nBronze);
			GUI.Label(new Rect(_posx - 105, 301, 100, 60), MedalCount.ToString() + "/" + SlopesPropArray[_index].m_nBronze.ToString(), MedalCountGUIStyle);
		}
		if(SlopesPropArray[_index].m_nSilver > 0)
		{
			GUI.color = new Color(1,1,1,1);
			GUI.DrawTexture(new Rect(_posx, 348, 46, 47 * CoordRatio), SilverMedalTexture);
			if(m_nSilverMedals >= SlopesPropArray[_index].m_nSilver)
				GUI.color = new Color(0,1,0,1);
			else
				GUI.color = new Color(0,0,0,1);
			MedalCount = Mathf.Min(m_nSilverMedals, SlopesPropArray[_index].m_nSilver);
			GUI.Label(new Rect(_posx - 105, 346, 100, 60), MedalCount.ToString() + "/" + SlopesPropArray[_index].m_nSilver.ToString(), MedalCountGUIStyle);
		}
		if(SlopesPropArray[_index].m_nGold > 0)
		{
			GUI.color = new Color(1,1,1,1);
			GUI.DrawTexture(new Rect(_posx, 393, 46, 47 * CoordRatio), GoldMedalTexture);
			if(m_nGoldMedals >= SlopesPropArray[_index].m_nGold)
				GUI.color = new Color(0,1,0,1);
			else
				GUI.color = new Color(0,0,0,1);
			MedalCount = Mathf.Min(m_nGoldMedals, SlopesPropArray[_index].m_nGold);
			GUI.Label(new Rect(_posx - 105, 391, 100, 60), MedalCount.ToString() + "/" + SlopesPropArray[_index].m_nGold.ToString(), MedalCountGUIStyle);
		}
		if(SlopesPropArray[_index].m_nSuper > 0)
		{
			GUI.color = new Color(1,1,1,1);
			GUI.DrawTexture(new Rect(_posx, 438, 46, 47 * CoordRatio), SuperMedalTexture);
			if(m_nSuperMedals >= SlopesPropArray[_index].m_nSuper)
				GUI.color = new Color(0,1,0,1);
			else
				GUI.color = new Color(0,0,0,1);
			MedalCount = Mathf.Min(m_nSuperMedals, SlopesPropArray[_index].m_nSuper);
			GUI.Label(new Rect(_posx - 105, 436, 100, 60), MedalCount.ToString() + "/" + SlopesPropArray[_index].m_nSuper.ToString(), MedalCountGUIStyle);
		}
		// Resetting to white keeps later GUI drawing from being tinted by the last label colour.
		GUI.color = new Color(1,1,1,1);
	}
}
