/*
 * Draws the menu with Unity's immediate-mode GUI and handles clicks in the same pass: OnGUI
 * switches on GUIRoom, draws that screen, and a clicked button changes GUIRoom so the next pass
 * draws the new one. GUIMainRoom remembers the hub (main, career, world tour or replay) that the
 * shop, skills, rewards and friends screens return to. Popups run on PlayerPrefs keys: with
 * ShowPopup set, a screen shows the first key reading 1 and clears it once ShowPopupWindow clears
 * ShowPopup. Coins, prices, skills, riders and tour data come from manager singletons.
 */
using UnityEngine;
using Prime31;

public partial class MainMenuScript : MonoBehaviour {

	/// <summary>
	/// Unity calls OnGUI several times a frame, once per GUI event. Every branch therefore redraws
	/// from current state on each call, and a button's body runs only on the event that completes
	/// the click.
	/// </summary>
	public void OnGUI()
	{
		GUI.skin = guiSkin;
		GUI.FocusWindow(0);
		
		switch (GUIRoom)
		{
		case eGUIRoom.eMain :
		{
			// Each room starts by scaling GUI.matrix by CoordRatioX and CoordRatioY, so every Rect
			// below is in design coordinates rather than screen pixels.
			GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity, new Vector3 (CoordRatioX, CoordRatioY, 1)); 
			GUI.color = new Color(1,1,1,1);

			if (ShowGameTitleSplashScreen)
			{
				float opacity = 1.0f;
				// Fully opaque until the last second, then fading linearly: with a 3 s splash, the
				// opacity at 2.5 s elapsed is 0.5.
				if (m_fGameTitleSplashScreenElapsedTime >= m_fGameTitleSplashScreenTime-1)
				{
					opacity = m_fGameTitleSplashScreenTime - m_fGameTitleSplashScreenElapsedTime;
				}
				GUI.color = new Color(1,1,1,opacity);
				GUI.DrawTexture (new Rect(15, 90, 937, 398*CoordRatio), TitleTexture);
			}
			else
			{	
				// While a popup is pending, the video and more-apps dialogs are closed. Each popup
				// branch returns, so nothing else is drawn under it, and the welcome popup takes
				// priority over the locked-tour notice.
				if (ShowPopup)
				{
					m_bShowRewardedVideoDialog = false;
					m_bShowMoreAppsDialog = false;
					
					if (PlayerPrefs.GetInt("ShowNewModeDLG") == 1)
					{
						ShowPopupWindow("WELCOME!", "Start your CAREER to progress and unlock bonuses and skills. Then try the WORLD TOUR to compete with the best!", PopupTexture[6], eGUIRoom.eNone);
						// The key is cleared only after ShowPopupWindow has turned ShowPopup off,
						// so a popup that is not dismissed shows again on every pass.
						if (!ShowPopup)
							PlayerPrefs.SetInt("ShowNewModeDLG", 0);
						return;
					}
					if (PlayerPrefs.GetInt("ShowWTLockedDLG") == 1)
					{
						ShowPopupWindow("NOT YET AVAILABLE ", "Progress in your career to win your place to this worldwide competition!", PopupTexture[0], eGUIRoom.eNone);
						if (!ShowPopup)
							PlayerPrefs.SetInt("ShowWTLockedDLG", 0);
						return;
					}
				}
				
				// The rewarded video and more-apps dialogs replace the whole main screen while
				// their flag is set.
				if (m_bShowRewardedVideoDialog) {
					ShowRewardedVideoWindow();
				} else if (m_bShowMoreAppsDialog) {
					ShowMoreAppsWindow();
				} else {
					
					// title
					GUI.DrawTexture (new Rect(0, 0, 454, 239), TitleTexture);
					
					// flag
			        GUI.color = new Color(1,1,1,1);
			        GUI.DrawTexture (new Rect(880, 310, 70, 204*CoordRatio), FlagAnimTexture[FlagAnimFrameIndex]);
	
							
					// world tour button	
					if ( !PlayerPrefs.HasKey("WorldTourUnlocked") )
						GUI.color = new Color(0.75f, 0.75f, 0.75f, 0.75f);

			    	// The button stays clickable when locked and is only tinted grey. A click then
			    	// queues the "not yet available" popup instead of entering.
			    	if (GUI.Button(new Rect(60,287,278*CoordRatio,271*CoordRatio), "", WorldTourBtnGUIStyle))
					{
			    		if ( PlayerPrefs.HasKey("WorldTourUnlocked") )
						{
							GUIRoom = eGUIRoom.eWorldTour;
							GUIMainRoom = eGUIRoom.eWorldTour;
							// m_nCurrentSlope is one cursor shared by all modes. Each mode loads
							// its own saved position on entry and writes it back while its
							// carousel is drawn.
							m_nCurrentSlope = m_nCurrentWTRSlope;
							// The first visit queues page 1 of the help chain and sets VisitedWT;
							// later visits queue only the new-event popup (help 5).
							if (PlayerPrefs.GetInt("VisitedWT") == 0)
							{
								PlayerPrefs.SetInt("VisitedWT",1);
								PlayerPrefs.SetInt("ShowWTHelp1DLG", 1);
								ShowPopup = true;
								Debug.Log("SHOWPOPUP 9");
							}
							else
							{
								PlayerPrefs.SetInt("ShowWTHelp5DLG", 1);
								ShowPopup = true;
								Debug.Log("SHOWPOPUP 11");
							}
							
						}
						else
						{
							PlayerPrefs.SetInt("ShowWTLockedDLG", 1);
							ShowPopup = true;
						Debug.Log("SHOWPOPUP 10");
						}
					}
						
					// world tour lock
					GUI.color = new Color(1,1,1,1);
					// A lock covers the button while the tour is locked. Once it is unlocked, a
					// pulsing NEW label shows until the first event is played (PlayedEvent).
					if ( !PlayerPrefs.HasKey("WorldTourUnlocked") )
						GUI.DrawTexture (new Rect(60, 430, 85, 116*CoordRatio), BigLockTexture);
					else if (!PlayerPrefs.HasKey("PlayedEvent"))
					{
						GUI.color = new Color(1,1,1,GlowOpacity);
						GUI.DrawTexture (new Rect(74, 271, 150, 74*CoordRatio), NewLabelTexture);
					}
					GUI.color = new Color(1,1,1,1);
	
						
					// career button	
			    	if (GUI.Button (new Rect(324,207,278*CoordRatio,271*CoordRatio),"", CareerBtnGUIStyle))
					{
							GUIRoom = eGUIRoom.eCareerMenu;
							GUIMainRoom = eGUIRoom.eCareerMenu;
							m_nCurrentSlope = m_nCurrentCareerSlope;
					}
					
					// riders button
			    	if (GUI.Button (new Rect(586, 134,278*CoordRatio,271*CoordRatio),"", RidersBtnGUIStyle))
			    	{
							// Opens the skills screen on the current rider and its current skin,
							// with that rider's model activated and sent Select. Opening it also
							// clears the new-skins badge.
							GetComponent<AudioSource>().PlayOneShot(TocSound);
							GUIRoom = eGUIRoom.eSkills;
							CurrentSelectedPlayer = PlayerManagerScript.GetInstance().GetCurrentPlayer();
							CurrentSelectedSkin = PlayerManagerScript.GetInstance().GetCurrentSkin(CurrentSelectedPlayer);
							Players[PlayerManagerScript.GetInstance().GetCurrentPlayer()].SetActiveRecursively(true);
							// DontRequireReceiver lets a model without a Select handler pass
							// silently.
							Players[PlayerManagerScript.GetInstance().GetCurrentPlayer()].SendMessage("Select",SendMessageOptions.DontRequireReceiver);
							PlayerPrefs.SetInt("ShowNewSkins",0);
							PlayerPrefs.Save();
			    	}
					if (PlayerPrefs.GetInt("ShowNewSkins") == 1)
					{
						GUI.color = new Color(1,1,1,GlowOpacity);
						GUI.DrawTexture (new Rect(600, 178, 150, 74*CoordRatio), NewLabelTexture);
						GUI.color = new Color(1,1,1,1);
					}
		        	// options button
		        	if (GUI.Button (new Rect(881,9,69,70*CoordRatio), "", OptionsButtonGUIStyle))
		        	{
			        		// Starts the options box's fade-in, which the options room advances.
			        		GUIRoom = eGUIRoom.eOptions;
			        		OptionsDialogPopping = true;
			        		OptionsDialogPopElapsedTime = 0;
		        	}
				}
			}
			break;
		}
		// Career menu with one card per world, plus coin count, shop and home buttons. Worlds 2
		// and 3 can be entered only once their first slope is unlocked.
		case eGUIRoom.eCareerMenu:
		{
			GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity, new Vector3 (CoordRatioX, CoordRatioY, 1)); 
			GUI.color = new Color(1,1,1,1);
			
			// flag
	        GUI.color = new Color(1,1,1,1);
	        GUI.DrawTexture (new Rect(880, 310, 70, 204*CoordRatio), FlagAnimTexture[FlagAnimFrameIndex]);
	    
			// coins
			GUI.color = new Color(1,1,1,1);
			GUI.DrawTexture(new Rect(82, 15, 77, 49*CoordRatio), CoinsIconTexture);
			// Gold tint for the coin count, used on every screen that shows it.
			GUI.color = new Color(250/256f, 217/256f, 80/256f, 1);
			GUI.Label(new Rect(156, 28, 150, 60), CoinsManagerScript.GetInstance().GetNbCoins().ToString(), ShoppingInfosGUIStyle);
			GUI.color = new Color(1,1,1,1);
				
			// shopping	
        	if (GUI.Button(new Rect(9,9,69,70*CoordRatio), "", ShoppingButtonGUIStyle))
        	{
				GetComponent<AudioSource>().PlayOneShot(TocSound);
				GUIRoom = eGUIRoom.eMoney;				
			}
				
			// return to main menu button
        	if (GUI.Button(new Rect(881,9,69,70*CoordRatio), "", ReturnToHomeBtnGUIStyle))
        	{
					GetComponent<AudioSource>().PlayOneShot(TocSound);
					GUIRoom = eGUIRoom.eMain;
					GUIMainRoom = eGUIRoom.eMain;
			}
				
			// world 1
			GUI.DrawTexture(new Rect(51, 150, 286, 364*CoordRatio), World1Texture);
			GUI.DrawTexture(new Rect(80, 435, 229, 83*CoordRatio), BandeauTexture);
			
			// Shows the best cup tier earned on every slope of the world, checking super first,
			// then gold, silver and bronze. If none is earned, the empty cup shows.
			if (PlayerPrefs.GetInt("World1AllSuper") == 1)
				GUI.DrawTexture(new Rect(157, 415, 75, 83*CoordRatio), SuperCupTexture);
			else if (PlayerPrefs.GetInt("World1AllGold") == 1)
				GUI.DrawTexture(new Rect(157, 415, 75, 83*CoordRatio), GoldCupTexture);
			else if (PlayerPrefs.GetInt("World1AllSilver") == 1)
				GUI.DrawTexture(new Rect(157, 415, 75, 83*CoordRatio), SilverCupTexture);
			else if (PlayerPrefs.GetInt("World1AllBronze") == 1)
				GUI.DrawTexture(new Rect(157, 415, 75, 83*CoordRatio), BronzeCupTexture);
			else
				GUI.DrawTexture(new Rect(157, 415, 75, 83*CoordRatio), EmptyCupTexture);

			// The NEW label shows while the world's first slope has a nonzero " New" key;
			// finishing a career race on that slope sets the key to 0.
			if (PlayerPrefs.GetInt(SlopesPropArray[WorldStartLevel[0]].m_LevelName + " New") != 0)
			{
				GUI.color = new Color(1,1,1,GlowOpacity);
				GUI.DrawTexture (new Rect(60, 139, 150, 74*CoordRatio), NewLabelTexture);
				GUI.color = new Color(1,1,1,1);
			}
			// The whole card is the button. Picking another world moves the slope cursor to that
			// world's first slope, while picking the current world keeps the cursor where it was.
			if (GUI.Button (new Rect(51,150,286,364*CoordRatio),"", WorldStartBtnGUIStyle))
			{
				GUIRoom = eGUIRoom.eCareer;
				GUIMainRoom = eGUIRoom.eCareer;
				if (CurrentWorld != 0)
				{
					CurrentWorld = 0;
					m_nCurrentSlope = WorldStartLevel[CurrentWorld];
				}
			}

			// world 2
			GUI.DrawTexture(new Rect(337, 150, 286, 364*CoordRatio), World2Texture);
			// Unlock is read from the first slope's " Locked" key. A missing key reads 0, so the
			// world shows as open unless the key was set nonzero.
			if (PlayerPrefs.GetInt(SlopesPropArray[WorldStartLevel[1]].m_LevelName + " Locked") == 0)
			{
				GUI.DrawTexture(new Rect(364, 435, 229, 83*CoordRatio), BandeauTexture);
	
				if (PlayerPrefs.GetInt("World2AllSuper") == 1)
					GUI.DrawTexture(new Rect(444, 415, 75, 83*CoordRatio), SuperCupTexture);
				else if (PlayerPrefs.GetInt("World2AllGold") == 1)
					GUI.DrawTexture(new Rect(444, 415, 75, 83*CoordRatio), GoldCupTexture);
				else if (PlayerPrefs.GetInt("World2AllSilver") == 1)
					GUI.DrawTexture(new Rect(444, 415, 75, 83*CoordRatio), SilverCupTexture);
				else if (PlayerPrefs.GetInt("World2AllBronze") == 1)
					GUI.DrawTexture(new Rect(444, 415, 75, 83*CoordRatio), BronzeCupTexture);
					else
					GUI.DrawTexture(new Rect(444, 415, 75, 83*CoordRatio), EmptyCupTexture);
	
				if (PlayerPrefs.GetInt(SlopesPropArray[WorldStartLevel[1]].m_LevelName + " New") != 0)
				{
					GUI.color = new Color(1,1,1,GlowOpacity);
					GUI.DrawTexture (new Rect(346, 139, 150, 74*CoordRatio), NewLabelTexture);
					GUI.color = new Color(1,1,1,1);
				}
				if (GUI.Button (new Rect(337,150,286,364*CoordRatio),"", WorldStartBtnGUIStyle))
				{
					GUIRoom = eGUIRoom.eCareer;
					GUIMainRoom = eGUIRoom.eCareer;
					if (CurrentWorld != 1)
					{
						CurrentWorld = 1;
						m_nCurrentSlope = WorldStartLevel[CurrentWorld];
					}
				}
			}
			else
			{
				GUI.DrawTexture (new Rect(527, 169, 85, 116*CoordRatio), BigLockTexture);
				// A locked world shows a lock and the medal count still needed, placed at the x
				// value passed.
				DrawMedalCountToUnlock(WorldStartLevel[1], 545);
			}

			// world 3
			GUI.DrawTexture(new Rect(623, 150, 286, 364*CoordRatio), World3Texture);
			if (PlayerPrefs.GetInt(SlopesPropArray[WorldStartLevel[2]].m_LevelName + " Locked") == 0)
			{
				GUI.DrawTexture(new Rect(653, 435, 229, 83*CoordRatio), BandeauTexture);
		
				if (PlayerPrefs.GetInt("World3AllSuper") == 1)
					GUI.DrawTexture(new Rect(730, 415, 75, 83*CoordRatio), SuperCupTexture);
				else if (PlayerPrefs.GetInt("World3AllGold") == 1)
					GUI.DrawTexture(new Rect(730, 415, 75, 83*CoordRatio), GoldCupTexture);
				else if (PlayerPrefs.GetInt("World3AllSilver") == 1)
					GUI.DrawTexture(new Rect(730, 415, 75, 83*CoordRatio), SilverCupTexture);
				else if (PlayerPrefs.GetInt("World3AllBronze") == 1)
					GUI.DrawTexture(new Rect(730, 415, 75, 83*CoordRatio), BronzeCupTexture);
				else
					GUI.DrawTexture(new Rect(730, 415, 75, 83*CoordRatio), EmptyCupTexture);
		
				if (PlayerPrefs.GetInt(SlopesPropArray[WorldStartLevel[2]].m_LevelName + " New") != 0)
				{
					GUI.color = new Color(1,1,1,GlowOpacity);
					GUI.DrawTexture (new Rect(631, 139, 150, 74*CoordRatio), NewLabelTexture);
					GUI.color = new Color(1,1,1,1);
				}
				if (GUI.Button (new Rect(623,150,286,364*CoordRatio),"", WorldStartBtnGUIStyle))
				{
					GUIRoom = eGUIRoom.eCareer;
					GUIMainRoom = eGUIRoom.eCareer;
					if (CurrentWorld != 2)
					{
						CurrentWorld = 2;
						m_nCurrentSlope = WorldStartLevel[CurrentWorld];
					}
				}
			}
			else
			{
				GUI.DrawTexture (new Rect(812, 169, 85, 116*CoordRatio), BigLockTexture);
				DrawMedalCountToUnlock(WorldStartLevel[2], 831);
			}
	
	
			break;
		}
		// Career slope selection: a carousel of up to five slope windows around m_nCurrentSlope,
		// with leaderboard, skills, friends, shop and back buttons. While a slope loads, a loading
		// screen replaces it all.
		case eGUIRoom.eCareer:
		{
			GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity, new Vector3 (CoordRatioX, CoordRatioY, 1)); 
			GUI.color = new Color(1,1,1,1);
			// The loading screen stacks frame 0 under the current animation frame. The tip is
			// drawn twice, in black and then in white 3 units up and left, as a drop shadow.
			if (m_bLoading)
			{
				GUI.DrawTexture (new Rect(383, 223, 194, 194*CoordRatio), LoadingTexturesArray[0]);
				GUI.DrawTexture (new Rect(383, 223, 194, 194*CoordRatio), LoadingTexturesArray[m_nLoadingCurrentFrame]);
				GUI.color = new Color(0,0,0,1);
				GUI.Label(new Rect(50, 50, 860, 300), "PRO TIP: " + TipsArray[CurrentTip], TipsGUIStyle);
				GUI.color = new Color(1,1,1,1);
				GUI.Label(new Rect(47, 47, 860, 300), "PRO TIP: " + TipsArray[CurrentTip], TipsGUIStyle);
			}
			else
			{
				if (ShowPopup)
				{
					Debug.Log("SHOW POPUP");
					
					m_bShowRewardedVideoDialog = false;
					m_bShowMoreAppsDialog = false;
						
					// While a popup is pending, a count of 10 or more is lowered to 9, so the like
					// prompt below (which needs 10) waits for at least one more slope.
					if (NbSlopesSinceLastLikePopup >= 10)
					{
						NbSlopesSinceLastLikePopup = 9;
						PlayerPrefs.SetInt("LikeSlopeCount", NbSlopesSinceLastLikePopup);
						PlayerPrefs.Save();
					}
					
					// Popups are checked in a fixed priority. Each branch returns, so only one
					// shows per pass and the next one waits until the previous key clears.
					if (PlayerPrefs.GetInt("ShowImproveDLG") == 1)
					{
						ShowPopupWindow("CHOOSE YOUR CHAMPION!", "Improve your champion, or unlock new ones to beat your records!", PopupTexture[2], eGUIRoom.eSkills);
						if (!ShowPopup)
							PlayerPrefs.SetInt("ShowImproveDLG", 0);
						return;
					}
					if (PlayerPrefs.GetInt("ShowUnlockMnt2DLG") == 1)
					{
						ShowPopupWindow("NEW MOUNTAIN!", "Congratulations! You just unlocked DIRT COAST! Are you up to the challenge?", PopupTexture[3], eGUIRoom.eCareerMenu);
						if (!ShowPopup)
							PlayerPrefs.SetInt("ShowUnlockMnt2DLG", 0);
						return;
					}
					if (PlayerPrefs.GetInt("ShowUnlockMnt3DLG") == 1)
					{
						ShowPopupWindow("NEW MOUNTAIN!", "Congratulations! You just unlocked BLACK ROCK! Are you up to the challenge?", PopupTexture[4], eGUIRoom.eCareerMenu);
						if (!ShowPopup)
							PlayerPrefs.SetInt("ShowUnlockMnt3DLG", 0);
						return;
					}
					if (PlayerPrefs.GetInt("ShowUnlockSuperStartDLG") == 1)
					{
						ShowPopupWindow("NEW BONUS!", "The SUPERSTART gives a speed boost to your champion at the start line. Try it on the next race!", PopupTexture[1], eGUIRoom.eNone);
						if (!ShowPopup)
							PlayerPrefs.SetInt("ShowUnlockSuperStartDLG", 0);
						return;
					}
					if (PlayerPrefs.GetInt("ShowUnlockPerfectPlusDLG") == 1)
					{
						ShowPopupWindow("NEW BONUS!", "With the SUPERPERFECT, save more time each time you pass a gate perfectly. Try it on the next race!", PopupTexture[8], eGUIRoom.eNone);
						if (!ShowPopup)
							PlayerPrefs.SetInt("ShowUnlockPerfectPlusDLG", 0);
						return;
					}
					if (PlayerPrefs.GetInt("ShowUnlockShussDLG") == 1)
					{
						ShowPopupWindow("NEW BONUS!", "PUSH the TURBO BUTTON to speed up your champion for the next 8 seconds. Try it on the next race!", PopupTexture[9], eGUIRoom.eNone);
						if (!ShowPopup)
							PlayerPrefs.SetInt("ShowUnlockShussDLG", 0);
						return;
					}
					if (PlayerPrefs.GetInt("ShowUnlockSlopeDLG") == 1)
					{
						ShowPopupWindow("UNLOCK A SLOPE", "Unlock a new slope by winning all the required medals on any of the previous slaloms!", PopupTexture[10], eGUIRoom.eNone);
						if (!ShowPopup)
							PlayerPrefs.SetInt("ShowUnlockSlopeDLG", 0);
						return;
					}
				}
				
				if (m_bShowRewardedVideoDialog)
				{
					Debug.Log("SHOW REWARDED VIDEO DIALOG");
					
					ShowRewardedVideoWindow();
				}
				else if (m_bShowMoreAppsDialog)
				{
					ShowMoreAppsWindow();
				}
				else
				{	
					// The like prompt fires at most once per 10 slopes and never after the like
					// reward was taken. The counter is zeroed and saved before the prompt starts,
					// so it cannot fire again on the next pass.
					if (PlayerPrefs.GetInt("GotLikeOnFBFreeCoins") == 0 && NbSlopesSinceLastLikePopup >= 10 && !m_bSlopeSelectionBtnAnim)
					{
						NbSlopesSinceLastLikePopup = 0;
						PlayerPrefs.SetInt("LikeSlopeCount", NbSlopesSinceLastLikePopup);
						PlayerPrefs.Save();
						StartAskForFBLikePopup();
					}
			        
					GUI.color = new Color(1,1,1,1);			        
			        GUI.DrawTexture (new Rect(880, 310, 70, 204*CoordRatio), FlagAnimTexture[FlagAnimFrameIndex]);
			        	
		 			// Windows two before and two after the cursor are drawn only inside the
		 			// current world's bounds. For a world of slopes 0 to 9 with the cursor on 1,
		 			// the window two before is skipped (1 > 1 fails) and the other four are drawn.
		 			if (m_nCurrentSlope > WorldStartLevel[CurrentWorld] + 1 )
						DrawSlopeWindow(ActualSlopeMinus2Pos, ActualSlopeMinus2Ratio, m_nCurrentSlope-2);
						
					if (m_nCurrentSlope > WorldStartLevel[CurrentWorld])
						DrawSlopeWindow(ActualSlopeMinus1Pos, ActualSlopeMinus1Ratio, m_nCurrentSlope-1);
		
					DrawSlopeWindow(ActualSlopeMiddlePos, ActualSlopeMiddleRatio, m_nCurrentSlope);
			
					if (m_nCurrentSlope < WorldEndLevel[CurrentWorld])
						DrawSlopeWindow(ActualSlopePlus1Pos, ActualSlopePlus1Ratio, m_nCurrentSlope+1);
						
					if (m_nCurrentSlope < WorldEndLevel[CurrentWorld] - 1)
						DrawSlopeWindow(ActualSlopePlus2Pos, ActualSlopePlus2Ratio, m_nCurrentSlope+2);
					// Stored on every pass so that returning to the career reopens this slope.
					m_nCurrentCareerSlope = m_nCurrentSlope;

					// The base matrix and colour are set again before the buttons, whatever the
					// slope windows left set.
					GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity, new Vector3 (CoordRatioX, CoordRatioY, 1)); 
					GUI.color = new Color(1,1,1,1);
					
					// Without a leaderboard sign-in the button is drawn disabled and cannot be
					// clicked; GUI.enabled is turned back on right after it.
					if (!LeaderBoardManagerScript.GetInstance().IsSignedIn())
						GUI.enabled = false;
					if (GUI.Button (new Rect(423,486,114*CoordRatio,113*CoordRatio),"", WorldTourLeaderBoardBtnGUIStyle))
					{
						GetComponent<AudioSource>().PlayOneShot(TocSound);
						string leaderboardSlope;
						// Shows the leaderboard tied to the level name of the slope under the
						// cursor.
						leaderboardSlope = LeaderBoardManagerScript.GetInstance().GetLeaderboardDataFromLevelName(SlopesPropArray[m_nCurrentSlope].m_LevelName).sLeaderboardName;
						
						PlayGameServices.showLeaderboard(leaderboardSlope);
					}
					GUI.enabled = true;
					
					GUI.color = new Color(1,1,1,1);
					if (GUI.Button (new Rect(20,430,156,175*CoordRatio),"", SkillMenuGUIStyle))
			    	{
							GetComponent<AudioSource>().PlayOneShot(TocSound);
							GUIRoom = eGUIRoom.eSkills;
							CurrentSelectedPlayer = PlayerManagerScript.GetInstance().GetCurrentPlayer();
							CurrentSelectedSkin = PlayerManagerScript.GetInstance().GetCurrentSkin(CurrentSelectedPlayer);
							Players[PlayerManagerScript.GetInstance().GetCurrentPlayer()].SetActiveRecursively(true);
							Players[PlayerManagerScript.GetInstance().GetCurrentPlayer()].SendMessage("Select",SendMessageOptions.DontRequireReceiver);
							PlayerPrefs.SetInt("ShowNewSkins",0);
							PlayerPrefs.Save();
					}
					if (PlayerPrefs.GetInt("ShowNewSkins") == 1)
					{
						GUI.color = new Color(1,1,1,GlowOpacity);
						GUI.DrawTexture (new Rect(24, 410, 150, 74*CoordRatio), NewLabelTexture);
						GUI.color = new Color(1,1,1,1);
					}
		
					
					// invite friend
					GUI.color = new Color(1,1,1,1);
					// Invite opens the friends screen, whose close button returns to GUIMainRoom.
					if (GUI.Button (new Rect(272,486,114*CoordRatio,113*CoordRatio),"", InviteFriendButtonGUIStyle))
					{
						GetComponent<AudioSource>().PlayOneShot(TocSound);
						GUIRoom = eGUIRoom.eFriends;
					}

					GUI.color = new Color(1,1,1,1);
					GUI.DrawTexture(new Rect(82, 15, 77, 49*CoordRatio), CoinsIconTexture);
					GUI.color = new Color(250/256f, 217/256f, 80/256f, 1);
					GUI.Label(new Rect(156, 28, 150, 60), CoinsManagerScript.GetInstance().GetNbCoins().ToString(), ShoppingInfosGUIStyle);
					GUI.color = new Color(1,1,1,1);
		
				// shop
		        	if (GUI.Button(new Rect(9,9,69,70*CoordRatio), "", ShoppingButtonGUIStyle))
		        	{
						GetComponent<AudioSource>().PlayOneShot(TocSound);
						GUIRoom = eGUIRoom.eMoney;				
					}
						
					// return to main menu button
		        	if (GUI.Button(new Rect(881,9,69,70*CoordRatio), "", ReturnToHomeBtnGUIStyle))
		        	{
							// Back from the career carousel goes to the career menu, not the main
							// menu.
							GetComponent<AudioSource>().PlayOneShot(TocSound);
							GUIRoom = eGUIRoom.eCareerMenu;
							GUIMainRoom = eGUIRoom.eCareerMenu;
					}
				}
			}
			break;
		}
		// World tour hub: the current event's place, remaining days, medals earned, next medal
		// limit, event and tour points and ranking. Buttons lead to play, rewards, skills,
		// leaderboard, help and replay.
		case eGUIRoom.eWorldTour:
		{
			
			GUI.color = new Color(1,1,1,1);
			GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity, new Vector3 (CoordRatioX, CoordRatioY, 1)); 
			
			
			if (m_bLoading)
			{
				GUI.DrawTexture (new Rect(383, 223, 194, 194*CoordRatio), LoadingTexturesArray[0]);
				GUI.DrawTexture (new Rect(383, 223, 194, 194*CoordRatio), LoadingTexturesArray[m_nLoadingCurrentFrame]);
				GUI.color = new Color(0,0,0,1);
				GUI.Label(new Rect(50, 50, 860, 300), "PRO TIP: " + TipsArray[CurrentTip], TipsGUIStyle);
				GUI.color = new Color(1,1,1,1);
				GUI.Label(new Rect(47, 47, 860, 300), "PRO TIP: " + TipsArray[CurrentTip], TipsGUIStyle);
			}
			else
			{
				if (ShowPopup)
				{	
					m_bShowRewardedVideoDialog = false;
					m_bShowMoreAppsDialog = false;
					
					if (NbSlopesSinceLastLikePopup >= 10)
					{
						NbSlopesSinceLastLikePopup = 9;
						PlayerPrefs.SetInt("LikeSlopeCount", NbSlopesSinceLastLikePopup);
						PlayerPrefs.Save();
					}
					
					// The help pages are chained: closing page 1 clears its key, sets page 2's key
					// and turns ShowPopup back on, so the next pass shows page 2. Pages 2 and 3
					// hand on the same way, and page 4 ends the chain.
					if (PlayerPrefs.GetInt("ShowWTHelp1DLG") == 1)
					{
						
						ShowPopupWindow("THE WORLD TOUR", "This global challenge pits all the best skiers against each other through unique periodic events changing every month.", PopupTexture[5], eGUIRoom.eNone);
						if (!ShowPopup)
						{
							PlayerPrefs.SetInt("ShowWTHelp1DLG", 0);
							PlayerPrefs.SetInt("ShowWTHelp2DLG", 1);
							ShowPopup = true;
							Debug.Log("SHOWPOPUP 12");
						}
						return;
					}
					if (PlayerPrefs.GetInt("ShowWTHelp2DLG") == 1)
					{
						ShowPopupWindow("POINTS AND EVENTS", "At every race, the better your time, the more points you get. Points are cumulated over time in the world leaderboard!", PopupTexture[6], eGUIRoom.eNone);
						if (!ShowPopup)
						{
							PlayerPrefs.SetInt("ShowWTHelp2DLG", 0);
							PlayerPrefs.SetInt("ShowWTHelp3DLG", 1);
							ShowPopup = true;
							Debug.Log("SHOWPOPUP 13");
						}
						return;
					}
					if (PlayerPrefs.GetInt("ShowWTHelp3DLG") == 1)
					{
						ShowPopupWindow("UNIQUE REWARDS", "Win medals and  get rewarded with coins and bonus packs!", PopupTexture[7], eGUIRoom.eNone);
						if (!ShowPopup)
						{
							PlayerPrefs.SetInt("ShowWTHelp3DLG", 0);
							PlayerPrefs.SetInt("ShowWTHelp4DLG", 1);
							ShowPopup = true;
							Debug.Log("SHOWPOPUP 14");
						}
						return;
					}

					if (PlayerPrefs.GetInt("ShowWTHelp4DLG") == 1)
					{
						// CurrentEventNo is 1-based, so event n reads WTSlopesPropArray[n − 1] and
						// must be at least 1 here.
						ShowPopupWindow("EVENT " + CurrentEventNo.ToString() + " -- " + WTSlopesPropArray[CurrentEventNo - 1].m_Name, "Welcome to " + WTSlopesPropArray[CurrentEventNo - 1].m_Name + " event. If you missed some events, go to the 'REPLAY' menu and replay previous events to improve your ranking!", PopupTexture[6], eGUIRoom.eNone);
						if (!ShowPopup)
							PlayerPrefs.SetInt("ShowWTHelp4DLG", 0);
						return;
					}

					// The new-event popup that later visits from the main menu queue.
					if (PlayerPrefs.GetInt("ShowWTHelp5DLG") == 1)
					{
						ShowPopupWindow("NEW EVENT -- " + WTSlopesPropArray[CurrentEventNo - 1].m_Name, "Welcome to " + WTSlopesPropArray[CurrentEventNo - 1].m_Name + " event. If you missed some events, go to the 'REPLAY' menu and replay previous events to improve your ranking!", PopupTexture[5], eGUIRoom.eNone);
						if (!ShowPopup)
							PlayerPrefs.SetInt("ShowWTHelp5DLG", 0);
						return;
					}
				}
				
				if (m_bShowRewardedVideoDialog) {
					ShowRewardedVideoWindow();
				} else if (m_bShowMoreAppsDialog) {
					ShowMoreAppsWindow();
				} else {
				
					if (PlayerPrefs.GetInt("GotLikeOnFBFreeCoins") == 0 && NbSlopesSinceLastLikePopup >= 10 && !m_bSlopeSelectionBtnAnim)
					{
						NbSlopesSinceLastLikePopup = 0;
						PlayerPrefs.SetInt("LikeSlopeCount", NbSlopesSinceLastLikePopup);
						PlayerPrefs.Save();
						StartAskForFBLikePopup();
					}
					
					// flag
					GUI.color = new Color(1,1,1,1);
			        GUI.DrawTexture (new Rect(880, 310, 70, 204*CoordRatio), FlagAnimTexture[FlagAnimFrameIndex]);
			        	
			       	// return to main menu button
		        	if (GUI.Button(new Rect(881,9,69,70*CoordRatio), "", ReturnToHomeBtnGUIStyle))
		        	{
							GetComponent<AudioSource>().PlayOneShot(TocSound);
							GUIRoom = eGUIRoom.eMain;
							GUIMainRoom = eGUIRoom.eMain;
					}

					GUI.color = new Color(1,1,1,1);
					GUI.DrawTexture(new Rect(82, 15, 77, 49*CoordRatio), CoinsIconTexture);
					GUI.color = new Color(250/256f, 217/256f, 80/256f, 1);
					GUI.Label(new Rect(156, 28, 150, 60), CoinsManagerScript.GetInstance().GetNbCoins().ToString(), ShoppingInfosGUIStyle);
					GUI.color = new Color(1,1,1,1);
		
				// shop
		        	if (GUI.Button(new Rect(9,9,69,70*CoordRatio), "", ShoppingButtonGUIStyle))
		        	{
						GetComponent<AudioSource>().PlayOneShot(TocSound);
						GUIRoom = eGUIRoom.eMoney;
					}
					
					GUI.DrawTexture(new Rect(197, 6, 671, 446), WorldTourEventWindowTexture);
					
					GUI.DrawTexture(new Rect(10, 100, 202, 52), WorldTourEventCartouche);
					
					//flags
					GUI.DrawTexture(new Rect(495, 62, 64, 32), WTEventsFlags[CurrentEventNo - 1]);
					
					
					GUI.color = new Color(250/256f, 217/256f, 80/256f, 1);
					GUI.Label(new Rect(20, 116, 180, 30), "EVENT " + WorldTourManagerScript.GetInstance().GetEventNumber().ToString(), SlopeTimesGUIStyle);
					
					GUI.color = new Color(74/256f, 89/256f, 117/256f, 1);
					GUI.Label(new Rect(294, 50, 250, 60), WTSlopesPropArray[CurrentEventNo - 1].m_Name, EventPlaceGUIStyle);
					
					GUI.color = new Color(0,0,0,1);
					
					// A value of −1 marks the final event; any other value is shown as days
					// remaining.
					int remaining = WorldTourManagerScript.GetInstance().GetEventRemainingTime();
					if (remaining == -1)
						GUI.Label(new Rect(285, 115, 400, 30), "WORLD TOUR FINAL EVENT", SlopeTimesGUIStyle);
					else
						GUI.Label(new Rect(285, 115, 400, 30), WorldTourManagerScript.GetInstance().GetEventRemainingTime().ToString() + " REMAINING DAYS", SlopeTimesGUIStyle);

					GUI.color = new Color(1, 1, 1, 1);
					
					// Each threshold the stored event medal passes draws that medal and raises
					// nextMedal by one. A stored 2 draws bronze and silver and leaves nextMedal at
					// 3, gold.
					int nextMedal = 1;
					if (PlayerPrefs.GetInt("Event" + CurrentEventNo.ToString() + " Medal") > 0)
					{
						GUI.DrawTexture (new Rect(272, 235, 66, 63), BronzeMedalTexture);
						nextMedal = 2;
					}
					if (PlayerPrefs.GetInt("Event" + CurrentEventNo.ToString() + " Medal")   > 1)
					{
						GUI.DrawTexture (new Rect(330, 235, 66, 63), SilverMedalTexture);
						nextMedal = 3;
					}
					if (PlayerPrefs.GetInt("Event" + CurrentEventNo.ToString() + " Medal")   > 2)
					{
						GUI.DrawTexture (new Rect(388, 235, 66, 63), GoldMedalTexture);
						nextMedal = 4;
					}
					if (PlayerPrefs.GetInt("Event" + CurrentEventNo.ToString() + " Medal")   > 3)
					{
						GUI.DrawTexture (new Rect(446, 235, 66, 63), SuperMedalTexture);
						nextMedal = 5;
					}
	
					float medalTime = 0;
					// Shows the next medal's icon and time limit; with all four held (5), no limit
					// is shown.
					switch(nextMedal)
					{
						case 1 :
							GUI.DrawTexture (new Rect(600, 245, 43, 42*CoordRatio), BronzeMedalTexture);
							medalTime = GetMedalTime(nextMedal, WTSlopesPropArray[CurrentEventNo-1].m_LevelName);
							break;
						case 2 :
							GUI.DrawTexture (new Rect(600, 245, 43, 42*CoordRatio), SilverMedalTexture);
							medalTime = GetMedalTime(nextMedal, WTSlopesPropArray[CurrentEventNo-1].m_LevelName);
							break;
						case 3 :
							GUI.DrawTexture (new Rect(600, 245, 43, 42*CoordRatio), GoldMedalTexture);
							medalTime = GetMedalTime(nextMedal, WTSlopesPropArray[CurrentEventNo-1].m_LevelName);
							break;
						case 4 :
							GUI.DrawTexture (new Rect(600, 245, 43, 42*CoordRatio), SuperMedalTexture);
							medalTime = GetMedalTime(nextMedal, WTSlopesPropArray[CurrentEventNo-1].m_LevelName);
							break;
						case 5 :
							medalTime = 0;
							break;
					}
					// A limit of 83.456 s shows as 1'23''46: 1 minute, 23 seconds, and
					// round(8345.6) − 8300 = 46 hundredths.
					int medalMinutes = Mathf.FloorToInt(medalTime / 60F);
					int medalSeconds = (int)(medalTime % 60);
					int medalHundredths = (int)(Mathf.Round(medalTime * 100) - (Mathf.Floor(medalTime)*100));
					// Rounding can carry to 100: 83.996 gives 8400 − 8300. Capping at 99 keeps the
					// field at two digits.
					if (medalHundredths == 100)
						medalHundredths = 99;
					if (medalTime > 0)
					{
						GUI.color = new Color(1, 1, 1, 1);
						GUI.Label(new Rect(650, 256, 120, 30), medalMinutes.ToString("D1") + "'" + medalSeconds.ToString("D2") + "''" + medalHundredths.ToString("D2"), SlopeTimesGUIStyle);
					}
					
					// The best event time uses the same format, and 0 or less shows a dash.
					float eventTime = WorldTourManagerScript.GetInstance().GetEventTime();
					int minutes = Mathf.FloorToInt(eventTime / 60F);
					int seconds = (int)(eventTime % 60);
					int hundredths = (int)(Mathf.Round(eventTime * 100) - (Mathf.Floor(eventTime)*100));

					if (hundredths == 100)
						hundredths = 99;
					GUI.color = new Color(1, 248/256f, 51/256f, 1);
					if (eventTime > 0)
						GUI.Label(new Rect(360, 322, 120, 30), minutes.ToString("D1") + "'" + seconds.ToString("D2") + "''" + hundredths.ToString("D2"), SlopeTimesGUIStyle);
					else
						GUI.Label(new Rect(360, 322, 120, 30), "-", SlopeTimesGUIStyle);

					GUI.Label(new Rect(295, 378, 200, 30), WorldTourManagerScript.GetInstance().GetEventScore().ToString() + " PTS", EventPointsGUIStyle);
					
					GUI.color = new Color(74/256f, 89/256f, 117/256f, 1);
					GUI.Label(new Rect(580, 322, 200, 30), WorldTourManagerScript.GetInstance().GetWorldTourScore().ToString() + " PTS", EventPointsGUIStyle);

					// A ranking of 0 or less shows a dash.
					if (WorldTourManagerScript.GetInstance().GetWorldTourRanking() > 0)
						GUI.Label(new Rect(570, 378, 200, 30), "#" + WorldTourManagerScript.GetInstance().GetWorldTourRanking().ToString(), EventPointsGUIStyle);
					else
						GUI.Label(new Rect(570, 378, 200, 30), "-", EventPointsGUIStyle);

					GUI.color = new Color(1,1,1,1);
			
					// reward button
					if (GUI.Button (new Rect(272,486,114*CoordRatio,113*CoordRatio),"", RewardsMenuBtnGUIStyle))
					{
						// Rewards lists the medal gifts; its back button returns to GUIMainRoom.
						GetComponent<AudioSource>().PlayOneShot(TocSound);
						GUIRoom = eGUIRoom.eRewards;			
					}
					
					// skills button
					if (GUI.Button (new Rect(20,430,156,175*CoordRatio),"", SkillMenuGUIStyle))
			    	{
							GetComponent<AudioSource>().PlayOneShot(TocSound);
							GUIRoom = eGUIRoom.eSkills;
							CurrentSelectedPlayer = PlayerManagerScript.GetInstance().GetCurrentPlayer();
							CurrentSelectedSkin = PlayerManagerScript.GetInstance().GetCurrentSkin(CurrentSelectedPlayer);
							Players[PlayerManagerScript.GetInstance().GetCurrentPlayer()].SetActiveRecursively(true);
							Players[PlayerManagerScript.GetInstance().GetCurrentPlayer()].SendMessage("Select",SendMessageOptions.DontRequireReceiver);
							PlayerPrefs.SetInt("ShowNewSkins",0);
							PlayerPrefs.Save();
					}
					if (PlayerPrefs.GetInt("ShowNewSkins") == 1)
					{
						GUI.color = new Color(1,1,1,GlowOpacity);
						GUI.DrawTexture (new Rect(24, 410, 150, 74), NewLabelTexture);
						GUI.color = new Color(1,1,1,1);
					}
					
					//play button
				    if (GUI.Button(new Rect(197,6,671,446), "", EventStartBtnGUIStyle))
					{
						// Play shows the loading screen from frame 1 and counts the slope toward
						// the rate and like prompts. It marks PlayedEvent, which removes the NEW
						// label on the main menu, and starts loading the event's level
						// asynchronously.
						m_bSlopeSelectionBtnAnim = false;
						
						m_bLoading = true;
						m_nLoadingCurrentFrame = 1;
						m_fTimeElapsedSinceLastLoadingFrame = 0;
						m_fLoadTotalTime = 0;
						
						NbSlopesSinceLastRatePopup++;
				    	PlayerPrefs.SetInt("RateSlopeCount", NbSlopesSinceLastRatePopup);
						NbSlopesSinceLastLikePopup++;
				    	PlayerPrefs.SetInt("LikeSlopeCount", NbSlopesSinceLastLikePopup);

						PlayerPrefs.SetInt("PlayedEvent", 1);
						PlayerPrefs.Save();
						
						Application.LoadLevelAsync(WTSlopesPropArray[CurrentEventNo - 1].m_LevelName);
					}

					if (!LeaderBoardManagerScript.GetInstance().IsSignedIn())
						GUI.enabled = false;
					if (GUI.Button (new Rect(423,486,114*CoordRatio,113*CoordRatio),"", WorldTourLeaderBoardBtnGUIStyle))
					{
						GetComponent<AudioSource>().PlayOneShot(TocSound);
						string leaderboardWTE;
						leaderboardWTE = LeaderBoardManagerScript.GetInstance().GetLeaderboardDataFromLevelName("WorldTourEvent").sLeaderboardName;
						PlayGameServices.showLeaderboard(leaderboardWTE);
					}

					GUI.enabled = true;
					// Help restarts the chain from page 1.
					if (GUI.Button (new Rect(573,486,114*CoordRatio,113*CoordRatio),"", WorldTourHelpBtnGUIStyle))
					{
						GetComponent<AudioSource>().PlayOneShot(TocSound);
						PlayerPrefs.SetInt("ShowWTHelp1DLG", 1);
						ShowPopup = true;
						Debug.Log("SHOWPOPUP 15");
					}

					// Replay is disabled for the first event, since there is no earlier one.
					if (CurrentEventNo < 2)
						GUI.enabled = false;
					if (GUI.Button (new Rect(790,430,156,175*CoordRatio),"", WorldTourReplayBtnGUITStyle))
					{
						GetComponent<AudioSource>().PlayOneShot(TocSound);
						// The replay explanation is queued only until ReplayDLGShown exists; the
						// replay room sets that key when the explanation is dismissed.
						if (!PlayerPrefs.HasKey("ReplayDLGShown"))
						{
							PlayerPrefs.SetInt("ShowWTReplayDLG", 1);
							ShowPopup = true;
							Debug.Log("SHOWPOPUP 16");
						}
						GUIRoom = eGUIRoom.eWorldTourReplay;			
						GUIMainRoom = eGUIRoom.eWorldTourReplay;			
					}
				}
			}
			break;
		}
		// Replays past events with the same carousel as the career, over WTReverseSlopesPropArray
		// with 0-based indices, plus the tour leaderboard.
		case eGUIRoom.eWorldTourReplay:
		{
			GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity, new Vector3 (CoordRatioX, CoordRatioY, 1)); 
			GUI.color = new Color(1,1,1,1);
			if (m_bLoading)
			{
				GUI.DrawTexture (new Rect(383, 223, 194, 194*CoordRatio), LoadingTexturesArray[0]);
				GUI.DrawTexture (new Rect(383, 223, 194, 194*CoordRatio), LoadingTexturesArray[m_nLoadingCurrentFrame]);
				GUI.color = new Color(0,0,0,1);
				GUI.Label(new Rect(50, 50, 860, 300), "PRO TIP: " + TipsArray[CurrentTip], TipsGUIStyle);
				GUI.color = new Color(1,1,1,1);
				GUI.Label(new Rect(47, 47, 860, 300), "PRO TIP: " + TipsArray[CurrentTip], TipsGUIStyle);
			}
			else
			{
				if (ShowPopup)
				{
					m_bShowRewardedVideoDialog = false;
					m_bShowMoreAppsDialog = false;
					
					if (NbSlopesSinceLastLikePopup >= 10)
					{
						NbSlopesSinceLastLikePopup = 9;
						PlayerPrefs.SetInt("LikeSlopeCount", NbSlopesSinceLastLikePopup);
						PlayerPrefs.Save();
					}
					
					if (PlayerPrefs.GetInt("ShowWTReplayDLG") == 1)
					{
						ShowPopupWindow("PREVIOUS EVENTS", "Unlock previous world tour slaloms, to get more medals and more points for your ranking!", PopupTexture[6], eGUIRoom.eNone);
						if (!ShowPopup)
						{
							PlayerPrefs.SetInt("ShowWTReplayDLG", 0);
							PlayerPrefs.SetInt("ReplayDLGShown", 1);
						}
						return;
					}
				}
				
				if (m_bShowRewardedVideoDialog) {
					ShowRewardedVideoWindow();
				} else if (m_bShowMoreAppsDialog) {
					ShowMoreAppsWindow();
				} else {
					if (PlayerPrefs.GetInt("GotLikeOnFBFreeCoins") == 0 && NbSlopesSinceLastLikePopup >= 10 && !m_bSlopeSelectionBtnAnim)
					{
						NbSlopesSinceLastLikePopup = 0;
						PlayerPrefs.SetInt("LikeSlopeCount", NbSlopesSinceLastLikePopup);
						PlayerPrefs.Save();
						StartAskForFBLikePopup();
					}
					
					// flag
					GUI.color = new Color(1,1,1,1);
			        GUI.DrawTexture (new Rect(880, 310, 70, 204*CoordRatio), FlagAnimTexture[FlagAnimFrameIndex]);
		 			// A window is drawn only where the array has an entry at that offset. With
		 			// three entries and the cursor on 0, the middle, +1 and +2 windows show.
		 			if (m_nCurrentSlope > 1 && WTReverseSlopesPropArray.Length > 2 )
						DrawWTReplaySlopeWindow(ActualSlopeMinus2Pos, ActualSlopeMinus2Ratio, m_nCurrentSlope-2);
						
					if (m_nCurrentSlope > 0 && WTReverseSlopesPropArray.Length > 1)
						DrawWTReplaySlopeWindow(ActualSlopeMinus1Pos, ActualSlopeMinus1Ratio, m_nCurrentSlope-1);
			
					DrawWTReplaySlopeWindow(ActualSlopeMiddlePos, ActualSlopeMiddleRatio, m_nCurrentSlope);
			
					if (m_nCurrentSlope < WTReverseSlopesPropArray.Length - 1)
						DrawWTReplaySlopeWindow(ActualSlopePlus1Pos, ActualSlopePlus1Ratio, m_nCurrentSlope+1);
						
					if (m_nCurrentSlope < WTReverseSlopesPropArray.Length - 2)
						DrawWTReplaySlopeWindow(ActualSlopePlus2Pos, ActualSlopePlus2Ratio, m_nCurrentSlope+2);
					// Saved so that the next visit from the main menu opens on the same event.
					m_nCurrentWTRSlope = m_nCurrentSlope;

					GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity, new Vector3 (CoordRatioX, CoordRatioY, 1)); 
					GUI.color = new Color(1,1,1,1);
					
					if (!LeaderBoardManagerScript.GetInstance().IsSignedIn())
						GUI.enabled = false;
					if (GUI.Button (new Rect(423,486,114*CoordRatio,113*CoordRatio),"", WorldTourLeaderBoardBtnGUIStyle))
					{
						GetComponent<AudioSource>().PlayOneShot(TocSound);
						string leaderboardWTE;
						leaderboardWTE = LeaderBoardManagerScript.GetInstance().GetLeaderboardDataFromLevelName("WorldTourEvent").sLeaderboardName;
						PlayGameServices.showLeaderboard(leaderboardWTE);
					}
					GUI.enabled = true;
					
					GUI.color = new Color(1,1,1,1);
					if (GUI.Button (new Rect(20,430,156,175*CoordRatio),"", SkillMenuGUIStyle))
				    {
							GetComponent<AudioSource>().PlayOneShot(TocSound);
							GUIRoom = eGUIRoom.eSkills;
							CurrentSelectedPlayer = PlayerManagerScript.GetInstance().GetCurrentPlayer();
							CurrentSelectedSkin = PlayerManagerScript.GetInstance().GetCurrentSkin(CurrentSelectedPlayer);
							Players[PlayerManagerScript.GetInstance().GetCurrentPlayer()].SetActiveRecursively(true);
							Players[PlayerManagerScript.GetInstance().GetCurrentPlayer()].SendMessage("Select",SendMessageOptions.DontRequireReceiver);
							PlayerPrefs.SetInt("ShowNewSkins",0);
							PlayerPrefs.Save();
					}
					if (PlayerPrefs.GetInt("ShowNewSkins") == 1)
					{
						GUI.color = new Color(1,1,1,GlowOpacity);
						GUI.DrawTexture (new Rect(24, 410, 150, 74*CoordRatio), NewLabelTexture);
						GUI.color = new Color(1,1,1,1);
					}
		
					
					// invite friend
					GUI.color = new Color(1,1,1,1);
					if (GUI.Button (new Rect(272,486,114*CoordRatio,113*CoordRatio),"", InviteFriendButtonGUIStyle))
					{
						GetComponent<AudioSource>().PlayOneShot(TocSound);
						GUIRoom = eGUIRoom.eFriends;
					}

					GUI.color = new Color(1,1,1,1);
					GUI.DrawTexture(new Rect(82, 15, 77, 49*CoordRatio), CoinsIconTexture);
					GUI.color = new Color(250/256f, 217/256f, 80/256f, 1);
					GUI.Label(new Rect(156, 28, 150, 60), CoinsManagerScript.GetInstance().GetNbCoins().ToString(), ShoppingInfosGUIStyle);
					GUI.color = new Color(1,1,1,1);
			
				// shop
		        	if (GUI.Button(new Rect(9,9,69,70*CoordRatio), "", ShoppingButtonGUIStyle))
		        	{
						GetComponent<AudioSource>().PlayOneShot(TocSound);
						GUIRoom = eGUIRoom.eMoney;				
					}
						
					// return to world tour button
		        	if (GUI.Button(new Rect(881,9,69,70*CoordRatio), "", ReturnToHomeBtnGUIStyle))
		        	{
							// Back goes to the world tour hub.
							GetComponent<AudioSource>().PlayOneShot(TocSound);
							GUIRoom = eGUIRoom.eWorldTour;
							GUIMainRoom = eGUIRoom.eWorldTour;
					}
				}
			}
			
			break;
		}
		// Rewards has four rows from super down to bronze. Each row shows its medal and reward
		// picture, and a check mark once the tour manager reports that gift taken.
		case eGUIRoom.eRewards:
		{	
			
			GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity, new Vector3 (CoordRatioX, CoordRatioY, 1)); 
			GUI.color = new Color(1,1,1,1);
	
			GUI.color = new Color(1,1,1,1);
			GUI.DrawTexture(new Rect(880, 310, 70, 204*CoordRatio), FlagAnimTexture[FlagAnimFrameIndex]);

			GUI.DrawTexture(new Rect(83,72,741,122*CoordRatio), RewardLineTexture);			
			GUI.DrawTexture(new Rect(59, 76, 128, 128*CoordRatio), SuperMedalTexture);
			GUI.DrawTexture(new Rect(284, 1, 380, 210*CoordRatio), RewardsTextures[3]);
			if (WorldTourManagerScript.GetInstance().GotSuperMedalGift())
				GUI.DrawTexture(new Rect(746, 72, 135, 116*CoordRatio), CheckRewardTexture);
			
			GUI.DrawTexture(new Rect(70,207,741,122*CoordRatio), RewardLineTexture);			
			GUI.DrawTexture(new Rect(46,211,128,128*CoordRatio), GoldMedalTexture);
			GUI.DrawTexture(new Rect(271,136,380,210*CoordRatio), RewardsTextures[2]);
			if (WorldTourManagerScript.GetInstance().GotGoldMedalGift())
				GUI.DrawTexture(new Rect(733, 207, 135, 116*CoordRatio), CheckRewardTexture);
			
			GUI.DrawTexture(new Rect(57,340,741,122*CoordRatio), RewardLineTexture);
			GUI.DrawTexture(new Rect(33,344,128,128*CoordRatio), SilverMedalTexture);
			GUI.DrawTexture(new Rect(258,269,380,210*CoordRatio), RewardsTextures[1]);
			if (WorldTourManagerScript.GetInstance().GotSilverMedalGift())
				GUI.DrawTexture(new Rect(720, 340, 135, 116*CoordRatio), CheckRewardTexture);
			
			GUI.DrawTexture(new Rect(44,476,741,122*CoordRatio), RewardLineTexture);
			GUI.DrawTexture(new Rect(20,480,128,128*CoordRatio), BronzeMedalTexture);
			GUI.DrawTexture(new Rect(245,405,380,210*CoordRatio), RewardsTextures[0]);
			if (WorldTourManagerScript.GetInstance().GotBronzeMedalGift())
				GUI.DrawTexture(new Rect(707, 476, 135, 116*CoordRatio), CheckRewardTexture);
			
			// return button
	       	if (GUI.Button(new Rect(881,9,69,70*CoordRatio), "", ReturnToHomeBtnGUIStyle))
	       	{
					GetComponent<AudioSource>().PlayOneShot(TocSound);
					// Back returns to whichever hub opened rewards.
					GUIRoom = GUIMainRoom;
			}
			
			break;
		}
		// Skills and riders. An owned rider shows four skill bars with buy buttons and a skin
		// selector; an unowned one shows its poster and price. The arrows at the bottom switch
		// riders.
		case eGUIRoom.eSkills:
		{
			GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity, new Vector3 (CoordRatioX, CoordRatioY, 1)); 
			GUI.color = new Color(1,1,1,1);
			GUI.DrawTexture(new Rect(82, 15, 77, 49*CoordRatio), CoinsIconTexture);
			GUI.color = new Color(250/256f, 217/256f, 80/256f, 1);
			GUI.Label(new Rect(156, 28, 150, 60), CoinsManagerScript.GetInstance().GetNbCoins().ToString(), ShoppingInfosGUIStyle);
			GUI.color = new Color(1,1,1,1);

			// shop
	        	if (GUI.Button(new Rect(9,9,69,70*CoordRatio), "", ShoppingButtonGUIStyle))
	        	{
					GetComponent<AudioSource>().PlayOneShot(TocSound);
					// The shop opens with an empty argument, and the rider models are hidden while
					// it shows.
					GotoMoneyRoom("");
					DisablePlayers();
				}
			// flag
			GUI.color = new Color(1,1,1,1);
	        GUI.DrawTexture (new Rect(880, 310, 70, 204*CoordRatio), FlagAnimTexture[FlagAnimFrameIndex]);

			GUI.DrawTexture(new Rect(301, 0, 659, 640), SkillsBoard);

			GUI.color = new Color(1,1,1,1);
			// Closing saves the player manager, hides every rider model and frees assets no longer
			// referenced.
			if (GUI.Button (new Rect(890,8,59,60*CoordRatio),"", CloseButtonGUIStyle))
			{
				GetComponent<AudioSource>().PlayOneShot(TocSound);
				GUIRoom = GUIMainRoom;
				PlayerManagerScript.GetInstance().Save();
				for (int i=0; i<Players.Length; i++)
					Players[i].SetActiveRecursively(false);
					
				Resources.UnloadUnusedAssets();
			}
			
			// ********* SKILLS PART ********* //
			GUI.color = new Color(1,1,1,1);
			// One price variable is reused by each buy button in turn.
			int priceSkillBtn = 0;
			if (PlayerManagerScript.GetInstance().IsPlayerPurchased(CurrentSelectedPlayer))
			{
				GUI.color = new Color(1,1,1,1);

				int nbSkill = 0;
				// One green brick per level reached and blue bricks for the rest, five in all at
				// 67-unit steps. At level 3, green bricks sit at x 392, 459 and 526 and blue ones
				// at 593 and 660.
				for(nbSkill = 0; nbSkill < SkillsManagerScript.GetInstance().GetAccelerationSkillLevel(CurrentSelectedPlayer); ++nbSkill)
					GUI.DrawTexture (new Rect( 392+nbSkill*67, 110, 73, 25), SkillGreenBrickTexture);
				for(nbSkill = SkillsManagerScript.GetInstance().GetAccelerationSkillLevel(CurrentSelectedPlayer); nbSkill < 5; ++nbSkill)
					GUI.DrawTexture (new Rect( 392+nbSkill*67, 110, 73, 25), SkillBlueBrickTexture);
				GUI.DrawTexture (new Rect( 381, 78, 369, 66), SkillGaugeTexture);
	        	GUI.Label ( new Rect(475,83,200,30), "ACCELERATION", SkillGaugeTitleGUIStyle ); 

				// Each level shows as 5 percent, so level 3 reads +15%.
				int accelerationBonus = SkillsManagerScript.GetInstance().GetAccelerationSkillLevel(CurrentSelectedPlayer)*5;
				GUI.color = new Color(250/256f, 217/256f, 80/256f, 1);
	        	GUI.Label ( new Rect(678,83,70,30), "+" + accelerationBonus.ToString() + "%", SkillGaugeTitleGUIStyle ); 
				GUI.color = new Color(1,1,1,1);

				// The buy button shows below level 5 and is priced for the current level. With
				// enough coins the level is raised and then paid for; otherwise the shop opens.
				if ( SkillsManagerScript.GetInstance().GetAccelerationSkillLevel(CurrentSelectedPlayer) < 5 )
				{
					priceSkillBtn = SkillsManagerScript.GetInstance().GetNextStepPrice(SkillsManagerScript.GetInstance().GetAccelerationSkillLevel(CurrentSelectedPlayer));
					if ( GUI.Button (new Rect(753,87,165,54), priceSkillBtn.ToString(), SkillBuyBtnGUIStyle) )
						if ( CoinsManagerScript.GetInstance().GetNbCoins() >= priceSkillBtn )
						{
							SkillsManagerScript.GetInstance().IncreaseAccelerationSkillLevel(CurrentSelectedPlayer);
							CoinsManagerScript.GetInstance().Pay(priceSkillBtn);
							GetComponent<AudioSource>().PlayOneShot(BonusStatSound);
						}
						else
						{
							GetComponent<AudioSource>().PlayOneShot(TocSound);
							GotoMoneyRoom("");
							DisablePlayers();
						}
				}
				
				GUI.color = new Color(1,1,1,1);
				// Agility, turning speed and schuss speed repeat the same bar, label and buy
				// pattern, one row 95 units lower each.
				for(nbSkill = 0; nbSkill < SkillsManagerScript.GetInstance().GetAgilitySkillLevel(CurrentSelectedPlayer); ++nbSkill)
					GUI.DrawTexture (new Rect( 392+nbSkill*67, 205, 73, 25), SkillGreenBrickTexture);
				for(nbSkill = SkillsManagerScript.GetInstance().GetAgilitySkillLevel(CurrentSelectedPlayer); nbSkill < 5; ++nbSkill)
					GUI.DrawTexture (new Rect( 392+nbSkill*67, 205, 73, 25), SkillBlueBrickTexture);
				GUI.DrawTexture (new Rect( 381, 173, 369, 66), SkillGaugeTexture);
	        	GUI.Label ( new Rect(475,178,200,30), "AGILITY", SkillGaugeTitleGUIStyle ); 
				int agilityBonus = SkillsManagerScript.GetInstance().GetAgilitySkillLevel(CurrentSelectedPlayer)*5;
				GUI.color = new Color(250/256f, 217/256f, 80/256f, 1);
	        	GUI.Label ( new Rect(678,178,70,30), "+" + agilityBonus.ToString() + "%", SkillGaugeTitleGUIStyle ); 
				GUI.color = new Color(1,1,1,1);

				if ( SkillsManagerScript.GetInstance().GetAgilitySkillLevel(CurrentSelectedPlayer) < 5 )
				{
					priceSkillBtn = SkillsManagerScript.GetInstance().GetNextStepPrice(SkillsManagerScript.GetInstance().GetAgilitySkillLevel(CurrentSelectedPlayer));
					if ( GUI.Button (new Rect(753,182,165,54), priceSkillBtn.ToString(), SkillBuyBtnGUIStyle) )
						if ( CoinsManagerScript.GetInstance().GetNbCoins() >= priceSkillBtn )
						{
							SkillsManagerScript.GetInstance().IncreaseAgilitySkillLevel(CurrentSelectedPlayer);
							CoinsManagerScript.GetInstance().Pay(priceSkillBtn);
							GetComponent<AudioSource>().PlayOneShot(BonusStatSound);
						}
						else
						{
							GetComponent<AudioSource>().PlayOneShot(TocSound);
							GotoMoneyRoom("");
							DisablePlayers();
						}
				}
				
				GUI.color = new Color(1,1,1,1);
				// The TURNING SPEED row reads and raises the normal-speed skill level.
				for(nbSkill = 0; nbSkill < SkillsManagerScript.GetInstance().GetNormalSpeedSkillLevel(CurrentSelectedPlayer); ++nbSkill)
					GUI.DrawTexture (new Rect( 392+nbSkill*67, 300, 73, 25), SkillGreenBrickTexture);
				for(nbSkill = SkillsManagerScript.GetInstance().GetNormalSpeedSkillLevel(CurrentSelectedPlayer); nbSkill < 5; ++nbSkill)
					GUI.DrawTexture (new Rect( 392+nbSkill*67, 300, 73, 25), SkillBlueBrickTexture);
				GUI.DrawTexture (new Rect( 381, 268, 369, 66), SkillGaugeTexture);
	        	GUI.Label ( new Rect(475,273,200,30), "TURNING SPEED", SkillGaugeTitleGUIStyle ); 
				int normalSpeedBonus = SkillsManagerScript.GetInstance().GetNormalSpeedSkillLevel(CurrentSelectedPlayer)*5;
				GUI.color = new Color(250/256f, 217/256f, 80/256f, 1);
	        	GUI.Label ( new Rect(678,273,70,30), "+" + normalSpeedBonus.ToString() + "%", SkillGaugeTitleGUIStyle ); 
				GUI.color = new Color(1,1,1,1);

				if ( SkillsManagerScript.GetInstance().GetNormalSpeedSkillLevel(CurrentSelectedPlayer) < 5 )
				{
					priceSkillBtn = SkillsManagerScript.GetInstance().GetNextStepPrice(SkillsManagerScript.GetInstance().GetNormalSpeedSkillLevel(CurrentSelectedPlayer));
						if ( GUI.Button (new Rect(753,277,165,54), priceSkillBtn.ToString(), SkillBuyBtnGUIStyle) )
							if ( CoinsManagerScript.GetInstance().GetNbCoins() >= priceSkillBtn )
						{
							SkillsManagerScript.GetInstance().IncreaseNormalSpeedSkillLevel(CurrentSelectedPlayer);
							CoinsManagerScript.GetInstance().Pay(priceSkillBtn);
							GetComponent<AudioSource>().PlayOneShot(BonusStatSound);
						}
						else
						{
							GetComponent<AudioSource>().PlayOneShot(TocSound);
							GotoMoneyRoom("");
							DisablePlayers();
						}
				}

				GUI.color = new Color(1,1,1,1);
				for(nbSkill = 0; nbSkill < SkillsManagerScript.GetInstance().GetShussSpeedSkillLevel(CurrentSelectedPlayer); ++nbSkill)
					GUI.DrawTexture (new Rect( 392+nbSkill*67, 395, 73, 25), SkillGreenBrickTexture);
				for(nbSkill = SkillsManagerScript.GetInstance().GetShussSpeedSkillLevel(CurrentSelectedPlayer); nbSkill < 5; ++nbSkill)
					GUI.DrawTexture (new Rect( 392+nbSkill*67, 395, 73, 25), SkillBlueBrickTexture);
				GUI.DrawTexture (new Rect( 381, 363, 369, 66), SkillGaugeTexture);
	        	GUI.Label ( new Rect(475,368,200,30), "SCHUSS SPEED", SkillGaugeTitleGUIStyle ); 
				int shussSpeedBonus = SkillsManagerScript.GetInstance().GetShussSpeedSkillLevel(CurrentSelectedPlayer)*5;
				GUI.color = new Color(250/256f, 217/256f, 80/256f, 1);
	        	GUI.Label ( new Rect(678,368,70,30), "+" + shussSpeedBonus.ToString() + "%", SkillGaugeTitleGUIStyle ); 
				GUI.color = new Color(1,1,1,1);

				if ( SkillsManagerScript.GetInstance().GetShussSpeedSkillLevel(CurrentSelectedPlayer) < 5 )
				{
					priceSkillBtn = SkillsManagerScript.GetInstance().GetNextStepPrice(SkillsManagerScript.GetInstance().GetShussSpeedSkillLevel(CurrentSelectedPlayer));
						if ( GUI.Button (new Rect(753,372,165,54), priceSkillBtn.ToString(), SkillBuyBtnGUIStyle) )
							if ( CoinsManagerScript.GetInstance().GetNbCoins() >= priceSkillBtn )
						{
							SkillsManagerScript.GetInstance().IncreaseShussSpeedSkillLevel(CurrentSelectedPlayer);
							CoinsManagerScript.GetInstance().Pay(priceSkillBtn);
							GetComponent<AudioSource>().PlayOneShot(BonusStatSound);
						}
						else
						{
							GetComponent<AudioSource>().PlayOneShot(TocSound);
							GotoMoneyRoom("");
							DisablePlayers();
						}
				}
				
				// ********* RIDER PART ********* //
				GUI.color = new Color(1,1,1,1);


				// Skins wrap around: stepping left from 0 goes to the last skin, and stepping
				// right past the last goes to 0. With 3 skins, left from 0 gives 2.
				if (GUI.Button (new Rect(415,455,82,85*CoordRatio), "", SkinLeftBtnGUIStyle))
				{
					CurrentSelectedSkin--;
					if (CurrentSelectedSkin < 0)
						CurrentSelectedSkin = PlayerManagerScript.GetInstance().GetNbSkins(CurrentSelectedPlayer) - 1;
					GetComponent<AudioSource>().PlayOneShot(TocSound);
				}
				GUI.color = new Color(1,1,1,1);

				if (GUI.Button (new Rect(631,455,82,85*CoordRatio), "", SkinRightBtnGUIStyle))
				{
					CurrentSelectedSkin++;
					if (CurrentSelectedSkin == PlayerManagerScript.GetInstance().GetNbSkins(CurrentSelectedPlayer))
						CurrentSelectedSkin = 0;
					GetComponent<AudioSource>().PlayOneShot(TocSound);
				}
				GUI.color = new Color(1,1,1,1);
				
				// The price depends on the skin index alone, not on the rider.
				priceSkillBtn = PlayerManagerScript.GetInstance().GetSkinPrice(CurrentSelectedSkin);
				if (!PlayerManagerScript.GetInstance().IsSkinPurchased(CurrentSelectedPlayer, CurrentSelectedSkin))
				{
					// Gift skins show their own icon and have no buy button.
					if (WorldTourManagerScript.GetInstance().IsGiftSkin(CurrentSelectedPlayer,CurrentSelectedSkin))
					{
						GUI.DrawTexture (new Rect(514, 434, 98, 127*CoordRatio), SkinIcons[2]);
						GUI.DrawTexture (new Rect(100, 200, 147, 190), SkinIcons[2]);
					}
					else
					{
						GUI.DrawTexture (new Rect(514, 434, 98, 127*CoordRatio), SkinIcons[1]);
	
						GUI.DrawTexture (new Rect(100, 200, 147, 190*CoordRatio), SkinIcons[1]);
	
						if ( GUI.Button (new Rect(753,467,165,54), priceSkillBtn.ToString(), SkillBuyBtnGUIStyle) )
							if ( CoinsManagerScript.GetInstance().GetNbCoins() >= priceSkillBtn )
							{
								// The skin is bought, equipped and then paid for.
								PlayerManagerScript.GetInstance().PurchasePlayerSkin(CurrentSelectedPlayer, CurrentSelectedSkin);
								PlayerManagerScript.GetInstance().SelectSkin(CurrentSelectedPlayer, CurrentSelectedSkin);
								CoinsManagerScript.GetInstance().Pay(priceSkillBtn);
								GetComponent<AudioSource>().PlayOneShot(BuyClotheSound);
							}
							else
							{
								GetComponent<AudioSource>().PlayOneShot(TocSound);
								GotoMoneyRoom("");
								DisablePlayers();
							}
					}
				}
				else
				{
					GUI.DrawTexture (new Rect(514, 434, 98, 127*CoordRatio), SkinIcons[0]);
					// An owned skin is equipped on every pass, so browsing onto it is enough to
					// select it.
					PlayerManagerScript.GetInstance().SelectSkin(CurrentSelectedPlayer, CurrentSelectedSkin);
				}
				// The rider on screen becomes the current rider on every pass, but only once it is
				// owned.
				PlayerManagerScript.GetInstance().SetCurrentPlayer(CurrentSelectedPlayer);
			}
			else
			{
				GUI.color = new Color(1,1,1,1);
				// The poster narrows to 444 / CoordRatio and shifts by half the lost width to stay
				// centred. At CoordRatio 1.2 it is 370 wide and moves 37 right.
				float addX = (444 - 444/CoordRatio)*0.5f;
				// Posters start at rider 1, so rider 0 must always count as owned, or this index
				// would be −1.
				GUI.DrawTexture (new Rect(452 + addX, 68, 444/CoordRatio, 436), PlayerPosters[CurrentSelectedPlayer-1]);

				priceSkillBtn = PlayerManagerScript.GetInstance().GetPlayerPrice(CurrentSelectedPlayer);
				if ( GUI.Button (new Rect(576,506,165,54), priceSkillBtn.ToString(), SkillBuyBtnGUIStyle) )
				{
					if ( CoinsManagerScript.GetInstance().GetNbCoins() >= priceSkillBtn )
					{
						PlayerManagerScript.GetInstance().PurchasePlayer(CurrentSelectedPlayer);
						CurrentSelectedSkin = PlayerManagerScript.GetInstance().GetCurrentSkin(CurrentSelectedPlayer);
						CoinsManagerScript.GetInstance().Pay(priceSkillBtn);
						// Riders 1 and 2 each play their own purchase sound; other riders play
						// none.
						if (CurrentSelectedPlayer == 1)
							GetComponent<AudioSource>().PlayOneShot(BuySurferSound);
						else if (CurrentSelectedPlayer == 2)
							GetComponent<AudioSource>().PlayOneShot(BuySleigherSound);
					}
					else
					{
						GetComponent<AudioSource>().PlayOneShot(TocSound);
						GotoMoneyRoom("");
						DisablePlayers();
					}
				}
			}
			
			
			GUI.color = new Color(1,1,1,1);
			// Switching riders hides the old model, shows and selects the new one, and loads the
			// new rider's current skin.
			if (GUI.Button (new Rect(20,520,100,102*CoordRatio), "", PlayerLeftBtnGUIStyle))
			{
				Players[CurrentSelectedPlayer].SetActiveRecursively(false);
				CurrentSelectedPlayer = PlayerManagerScript.GetInstance().PreviousPlayer(CurrentSelectedPlayer);
				Players[CurrentSelectedPlayer].SetActiveRecursively(true);
				Players[CurrentSelectedPlayer].SendMessage("Select",SendMessageOptions.DontRequireReceiver);
				CurrentSelectedSkin = PlayerManagerScript.GetInstance().GetCurrentSkin(CurrentSelectedPlayer);
				GetComponent<AudioSource>().PlayOneShot(TocSound);
			}

			if (GUI.Button (new Rect(220,520,100,102*CoordRatio), "", PlayerRightBtnGUIStyle))
			{
				Players[CurrentSelectedPlayer].SetActiveRecursively(false);
				CurrentSelectedPlayer = PlayerManagerScript.GetInstance().NextPlayer(CurrentSelectedPlayer);
				Players[CurrentSelectedPlayer].SetActiveRecursively(true);
				Players[CurrentSelectedPlayer].SendMessage("Select",SendMessageOptions.DontRequireReceiver);
				CurrentSelectedSkin = PlayerManagerScript.GetInstance().GetCurrentSkin(CurrentSelectedPlayer);
				GetComponent<AudioSource>().PlayOneShot(TocSound);
			}
			
			break;
		}
		// Shop: store products by index with their prices from StoreManager, free-coin offers that
		// each pay once, and a rewarded video with a countdown to the next one.
		case eGUIRoom.eMoney:
		{
			GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity, new Vector3 (CoordRatioX, CoordRatioY, 1)); 
			GUI.color = new Color(1,1,1,1);
			GUI.color = new Color(1,1,1,1);
			GUI.DrawTexture (new Rect(880, 310, 70, 204*CoordRatio), FlagAnimTexture[FlagAnimFrameIndex]);
	
			GUI.color = new Color(1,1,1,1);
			GUI.DrawTexture(new Rect(0, 15, 77, 49*CoordRatio), CoinsIconTexture);
			GUI.color = new Color(250/256f, 217/256f, 80/256f, 1);
			GUI.Label(new Rect(74, 28, 150, 60), CoinsManagerScript.GetInstance().GetNbCoins().ToString(), ShoppingInfosGUIStyle);
			GUI.color = new Color(1,1,1,1);
	
			// Closing goes where GUIReturnRoom points. It returns to the skills screen with the
			// rider shown again, to a slope that is then loaded, or to the hub; in the first two
			// cases GUIReturnRoom is reset to the hub.
			if (GUI.Button (new Rect(890,8,59,60*CoordRatio),"", CloseButtonGUIStyle))
			{
					GetComponent<AudioSource>().PlayOneShot(TocSound);
					if (GUIReturnRoom == eGUIRoom.eSkills)
					{
						CurrentSelectedPlayer = PlayerManagerScript.GetInstance().GetCurrentPlayer();
						CurrentSelectedSkin = PlayerManagerScript.GetInstance().GetCurrentSkin(CurrentSelectedPlayer);
						Players[PlayerManagerScript.GetInstance().GetCurrentPlayer()].SetActiveRecursively(true);
						Players[PlayerManagerScript.GetInstance().GetCurrentPlayer()].SendMessage("Select",SendMessageOptions.DontRequireReceiver);
						GUIRoom = GUIReturnRoom;
						GUIReturnRoom = GUIMainRoom;
					}
					else if (GUIReturnRoom == eGUIRoom.eSlope)
					{
						// GUIRoom is set to the hub below, so the hub room draws the loading
						// screen while the level loads.
						m_bLoading = true;
						m_nLoadingCurrentFrame = 1;
						m_fTimeElapsedSinceLastLoadingFrame = 0;
						m_fLoadTotalTime = 0;
						Application.LoadLevelAsync(CurrentSlopeName);
						GUIRoom = GUIMainRoom;
						GUIReturnRoom = GUIMainRoom;
					}
					else
						GUIRoom = GUIMainRoom;			
			}
			
			// no ads
			if ( PlayerPrefs.HasKey("NoAds") )
				GUI.enabled = false;
			// The no-ads button is disabled once the NoAds key exists; GUI.enabled is restored
			// after its price label.
			GUI.color = new Color(1,1,1,1);
			if (GUI.Button( new Rect(90,354,376,96), "", NoAdButtonGUIStyle))
        	{
			GetComponent<AudioSource>().PlayOneShot(TocSound);
			// Buttons and price labels share a product index, so button n buys what label n
			// prices.
			StoreManager.GetInstance().Purchase(6);
					
		        	}
		                GUI.Label (new Rect(300, 375, 140, 72), StoreManager.GetInstance().GetPrice(6), CoinsPriceGUIStyle);
					GUI.color = new Color(233/256f, 185/256f, 105/256f, 1);

			if ( PlayerPrefs.HasKey("NoAds") )
				GUI.enabled = true;
			GUI.color = new Color(1,1,1,1);
			if (GUI.Button( new Rect(90,444,376,96), "", CoinsButtonGUIStyle))
		       {
	                        GetComponent<AudioSource>().PlayOneShot(TocSound);
					StoreManager.GetInstance().Purchase(1);
			}
			GUI.Label (new Rect(300, 465, 140, 72), StoreManager.GetInstance().GetPrice(1), CoinsPriceGUIStyle);
			GUI.color = new Color(233/256f, 185/256f, 105/256f, 1);
			// The coin amounts on the pack labels are fixed text, not read from the store.
			GUI.Label (new Rect(90,465,140,72), "3000", CoinsNumberGUIStyle);
	
			GUI.color = new Color(1,1,1,1);
			if (GUI.Button( new Rect(90,534,376,96), "", CoinsButtonGUIStyle))
		        {
	                        GetComponent<AudioSource>().PlayOneShot(TocSound);
					StoreManager.GetInstance().Purchase(2);
			}
			GUI.Label (new Rect(300, 555, 140, 72), StoreManager.GetInstance().GetPrice(2), CoinsPriceGUIStyle);
			GUI.color = new Color(233/256f, 185/256f, 105/256f, 1);
			GUI.Label (new Rect(90,555,140,72), "7000", CoinsNumberGUIStyle);

			GUI.color = new Color(1,1,1,1);
				
			// During a promotion the 20000-coin pack moves up under a sponsor banner, with a
			// crossed-out price. Its button calls PurchasedProduct(3) directly instead of
			// StoreManager.Purchase, then sets PromoConsumed.
			if (PromoManagerScript.GetInstance().IsPromoOn())
			{
				GUI.enabled = true;
				
				GUI.DrawTexture (new Rect(550, 260, 300, 75), SponsorTexture);
			    if (GUI.Button( new Rect(510,314,376,96), "", Coins1000ButtonGUIStyle))
			    {
						GetComponent<AudioSource>().PlayOneShot(TocSound);
						PurchasedProduct(3);
						PlayerPrefs.SetInt("PromoConsumed", 1);
						PlayerPrefs.Save();
						
			    	}
			    GUI.DrawTexture (new Rect(790, 335, 100, 60), CrossedTexture);
			    GUI.Label (new Rect(720, 335, 140, 72), StoreManager.GetInstance().GetPrice(3), CoinsPriceGUIStyle);
				GUI.color = new Color(233/256f, 185/256f, 105/256f, 1);
				GUI.Label (new Rect(510,335,140,72), "20000", CoinsNumberGUIStyle);
				// With payments unavailable, the GUI stays disabled through the next two packs
				// until GUI.enabled is reset before the free offers.
				if (!StoreManager.GetInstance().CanMakePayments())
					GUI.enabled = false;
					
			}
			else
			{
			    if (GUI.Button( new Rect(510,354,376,96), "", Coins1000ButtonGUIStyle))
			    {
						GetComponent<AudioSource>().PlayOneShot(TocSound);
						StoreManager.GetInstance().Purchase(3);
						
			    	}
			    GUI.Label (new Rect(720, 375, 140, 72), StoreManager.GetInstance().GetPrice(3), CoinsPriceGUIStyle);
				GUI.color = new Color(233/256f, 185/256f, 105/256f, 1);
				GUI.Label (new Rect(510,375,140,72), "20000", CoinsNumberGUIStyle);
			}
				

			GUI.color = new Color(1,1,1,1);
			if (GUI.Button( new Rect(510,444,376,96), "", Coins1000ButtonGUIStyle))
		        {
	                        GetComponent<AudioSource>().PlayOneShot(TocSound);
				StoreManager.GetInstance().Purchase(4);
			}
		        GUI.Label (new Rect(720, 465, 140, 72), StoreManager.GetInstance().GetPrice(4), CoinsPriceGUIStyle);
			GUI.color = new Color(233/256f, 185/256f, 105/256f, 1);
			GUI.Label (new Rect(510,465,140,72), "45000", CoinsNumberGUIStyle);
			GUI.color = new Color(1,1,1,1);
			if (GUI.Button( new Rect(510,534,376,96), "", Coins1000ButtonGUIStyle))
		        {
	                        GetComponent<AudioSource>().PlayOneShot(TocSound);
				StoreManager.GetInstance().Purchase(5);
			}
		        GUI.Label (new Rect(720, 555, 140, 72), StoreManager.GetInstance().GetPrice(5), CoinsPriceGUIStyle);
			GUI.color = new Color(250/256f, 217/256f, 80/256f, 1);
			GUI.Label (new Rect(510,555,140,72), "100000", CoinsNumberGUIStyle);

			// free coins
			
			GUI.enabled = true;
			// Everything below starts enabled again, whatever the store buttons left set.
			GUI.color = new Color(1,1,1,1);	
			
			// Each free-coin offer pays 200 coins once. Its key is set to 1 and saved on the
			// click, and the offer disappears on the next pass.
			if (PlayerPrefs.GetInt("GotMLFreeCoins") == 0)
			{
				if (GUI.Button( new Rect(90,50,376,96), "", FreeCoinsButtonGUIStyle))
				{
					GetComponent<AudioSource>().PlayOneShot(TocSound);
					
					// The coins are added as the mail composer opens, without waiting for the mail
					// to be sent.
					EtceteraAndroid.showEmailComposer("subscribe@studio.example", "Subscribe to newsletter", "Hi Caltarix! Please add my email address to your list and send me news about your games. Thanks!", true);
					CoinsManagerScript.GetInstance().AddCoins(200);
					PlayerPrefs.SetInt("GotMLFreeCoins", 1);
					
					PlayerPrefs.Save();
				}
					
					GUI.color = new Color(250/256f, 217/256f, 80/256f, 1);
					GUI.Label (new Rect(90,70,100,72), "200", CoinsNumberGUIStyle);
					GUI.color = new Color(1,1,1,1);
					GUI.DrawTexture(new Rect(340, 65, 92, 70), NewsLetterTexture);
			}
			
			GUI.color = new Color(1,1,1,1);	
					
			// Taking this reward also stops the like prompt in the career, tour and replay rooms,
			// which require GotLikeOnFBFreeCoins to be 0.
			if (PlayerPrefs.GetInt("GotLikeOnFBFreeCoins") == 0)
			{
		    	if (GUI.Button( new Rect(510,50,376,96), "", FreeCoinsButtonGUIStyle))
				{
					GetComponent<AudioSource>().PlayOneShot(TocSound);
					CoinsManagerScript.GetInstance().AddCoins(200);
					OpenFacebookPage();
					PlayerPrefs.SetInt("GotLikeOnFBFreeCoins", 1);
					PlayerPrefs.Save();
				}
					GUI.color = new Color(250/256f, 217/256f, 80/256f, 1);
					GUI.Label (new Rect(510,70,100,72), "200", CoinsNumberGUIStyle);
					GUI.color = new Color(1,1,1,1);
					GUI.DrawTexture(new Rect(778, 60, 64, 64*CoordRatio), FaceBookTexture);
			}
			
			GUI.color = new Color(1,1,1,1);
			
			// Opens a store page and pays at once, like the offers above.
			if (PlayerPrefs.GetInt("GotJTFreeCoins") == 0)
			{
				if (GUI.Button( new Rect(90,140,376,96), "", FreeCoinsButtonGUIStyle))
				{
					GetComponent<AudioSource>().PlayOneShot(TocSound);
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.jumptrail");
					CoinsManagerScript.GetInstance().AddCoins(200);
					PlayerPrefs.SetInt("GotJTFreeCoins", 1);
					
					PlayerPrefs.Save();
				}
				
				GUI.color = new Color(250/256f, 217/256f, 80/256f, 1);
				GUI.Label (new Rect(90,160,100,72), "200", CoinsNumberGUIStyle);
				GUI.color = new Color(1,1,1,1);
				GUI.DrawTexture(new Rect(360, 150, 64, 64*CoordRatio), JumpTrailTexture);
			}
			
			GUI.color = new Color(1,1,1,1);
			
			if (PlayerPrefs.GetInt("GotSPFreeCoins") == 0)
			{
				if (GUI.Button( new Rect(510,140,376,96), "", FreeCoinsButtonGUIStyle))
				{
					GetComponent<AudioSource>().PlayOneShot(TocSound);
					Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.squareplanet");
					CoinsManagerScript.GetInstance().AddCoins(200);
					PlayerPrefs.SetInt("GotSPFreeCoins", 1);
					
					PlayerPrefs.Save();
				}
				
				GUI.color = new Color(250/256f, 217/256f, 80/256f, 1);
				GUI.Label (new Rect(510,160,100,72), "200", CoinsNumberGUIStyle);
				GUI.color = new Color(1,1,1,1);
				GUI.DrawTexture(new Rect(780, 150, 64, 64), SquarePlanetTexture);
			}
			
			GUI.color = new Color(1,1,1,1);
			
			// While no rewarded video is available, the button is disabled, its icon dimmed to 35
			// percent and a countdown shown.
			if (!AdsManager.GetInstance().CanShowRewardedVideo(false))
				GUI.enabled = false;

			if (GUI.Button( new Rect(510,230,376,96), "", FreeCoinsButtonGUIStyle))
			{
				GetComponent<AudioSource>().PlayOneShot(TocSound);
				
				AdsManager.GetInstance().ShowRewardedVideo(true);
			}
			
			if (!AdsManager.GetInstance().CanShowRewardedVideo(false))
				GUI.color = new Color(1,1,1,0.35f);
			else
				GUI.color = new Color(1,1,1,1);
			GUI.DrawTexture(new Rect(760, 238, 84, 70), WatchVideoTexture);

			GUI.color = new Color(1,1,1,1);
			GUI.color = new Color(250/256f, 217/256f, 80/256f, 1);
			GUI.Label (new Rect(510,250,100,72), "200", CoinsNumberGUIStyle);
				
			GUI.enabled = true;
			if (!AdsManager.GetInstance().CanShowRewardedVideo(false))
			{
				// The remaining seconds become mm:ss, so 125 shows as 02:05.
				int minutes = AdsManager.GetInstance().GetNextRewardedVideoTimeRemaining() / 60;
				int seconds = AdsManager.GetInstance().GetNextRewardedVideoTimeRemaining() % 60;
				
				// Drawn in black and then in white 2 units up and left, as a shadow.
				GUI.color = new Color(0, 0, 0, 1);
				GUI.Label (new Rect(752, 262, 100, 72), "Next in " + minutes.ToString("00") + ":" + seconds.ToString("00"), NextVideoTimeGUIStyle);
				GUI.color = new Color(1, 1, 1, 1);
				GUI.Label (new Rect(750, 260, 100, 72), "Next in " + minutes.ToString("00") + ":" + seconds.ToString("00"), NextVideoTimeGUIStyle);
			}
				
			break;
		}
			
		// Friends: SMS and mail invites that carry GoogleplayLinkWeb, the leaderboards list, and a
		// close button back to the hub.
		case eGUIRoom.eFriends:
		{
			GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity, new Vector3 (CoordRatioX, CoordRatioY, 1)); 
			GUI.color = new Color(1,1,1,1);
			GUI.color = new Color(1,1,1,1);
			GUI.DrawTexture (new Rect(880, 310, 70, 204*CoordRatio), FlagAnimTexture[FlagAnimFrameIndex]);
	
			GUI.color = new Color(1,1,1,1);
			GUI.DrawTexture (new Rect(200, 355, 545, 117*CoordRatio), BulleTexture);
			
			// The SMS button is disabled where no SMS composer exists.
			if (!EtceteraAndroid.isSMSComposerAvailable())
				GUI.enabled = false;
			if (GUI.Button (new Rect(230,367,94,94*CoordRatio),"", SMSButtonGUIStyle))
						{
							GetComponent<AudioSource>().PlayOneShot(TocSound);
							EtceteraAndroid.showSMSComposer("I've Invited you to play Ski Champion for free! " + GoogleplayLinkWeb);
						}
			GUI.enabled = true;
			if (GUI.Button (new Rect(435,367,94,94*CoordRatio),"", MailButtonGUIStyle))
			{
				GetComponent<AudioSource>().PlayOneShot(TocSound);
				EtceteraAndroid.showEmailComposer("", "Ski Champion - Let's play!", "I've Invited you to play Ski Champion for free! " + GoogleplayLinkWeb, true);
			}
			
			GUI.enabled = true;
			if (GUI.Button (new Rect(630,359,110,110*CoordRatio),"",GameCenterButtonGUIStyle))
			{
				GetComponent<AudioSource>().PlayOneShot(TocSound);
				PlayGameServices.showLeaderboards();
			}

			GUI.color = new Color(1,1,1,2);
			// Drawn disabled, so it shows the invite icon without acting as a button.
			GUI.enabled = false;
			GUI.Button (new Rect(70,430,114*CoordRatio,113*CoordRatio),"", InviteFriendButtonGUIStyle);
			
			GUI.enabled = true;
			GUI.color = new Color(1,1,1,1);

		{
			if (GUI.Button (new Rect(890,8,59,60*CoordRatio),"", CloseButtonGUIStyle))
			{
				GetComponent<AudioSource>().PlayOneShot(TocSound);
				GUIRoom = GUIMainRoom;
			}
		}

			break;
		}
		// Options: the dialog box fades in over 0.5 s, then shows the sound switch, the contact
		// buttons, the credits button and a close box back to the main menu.
		case eGUIRoom.eOptions:
		{
			GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity, new Vector3 (CoordRatioX, CoordRatioY, 1)); 
			GUI.color = new Color(1,1,1,1);
			GUI.color = new Color(1,1,1,1);
			GUI.DrawTexture (new Rect(880, 310, 70, 204*CoordRatio), FlagAnimTexture[FlagAnimFrameIndex]);

			// While the box fades in, only the box is drawn. The elapsed time is clamped at 0.5 s,
			// where the fade ends and the buttons appear.
			if (OptionsDialogPopping)
			{
				OptionsDialogPopElapsedTime += Time.deltaTime;
				if (OptionsDialogPopElapsedTime > 0.5f)
				{
					OptionsDialogPopElapsedTime = 0.5f; 
					OptionsDialogPopping = false;
				}
				GUI.color = new Color(1,1,1,OptionsDialogPopElapsedTime/0.5f);
				GUI.DrawTexture (new Rect(0, 30, 960, 552), DialogBoxTexture);
			}
			else
			{
				GUI.color = new Color(1,1,1,1);
				GUI.DrawTexture (new Rect(0, 30, 960, 552), DialogBoxTexture);
				GUI.DrawTexture (new Rect(158, 230, 644, 58), TextBackgroundTexture);
				
				// The small font's alignment is shared by every label that uses it, so each change
				// is set back to MiddleRight afterwards.
				CreditSmallFontGUIStyle.alignment = TextAnchor.MiddleCenter;
				GUI.Label (new Rect(400, 235, 200, 60), "CONTACT :", CreditBigFontGUIStyle);
				CreditSmallFontGUIStyle.alignment = TextAnchor.MiddleRight;
				
				// "Sound On" at 1 shows the on icon, and a click sets the listener volume to 0 and
				// saves; the other branch does the reverse. A missing key reads 0 and shows the
				// off icon.
				if (PlayerPrefs.GetInt("Sound On") == 1)
				{
					if (GUI.Button (new Rect(422,90,116,114*CoordRatio),"", SoundGUIStyle))
					{
						GetComponent<AudioSource>().PlayOneShot(TocSound);
						PlayerPrefs.SetInt("Sound On",0);
						AudioListener.volume = 0;
						PlayerPrefs.Save();
					}
				}
				else
				{
					if (GUI.Button (new Rect(422,90,116,114*CoordRatio),"", NoSoundGUIStyle))
					{
						GetComponent<AudioSource>().PlayOneShot(TocSound);
						PlayerPrefs.SetInt("Sound On",1);
						AudioListener.volume = 1;
						PlayerPrefs.Save();
					}
				}

				if (GUI.Button (new Rect(880,55,64,64*CoordRatio),"", CloseBoxGUIStyle))
				{
					GetComponent<AudioSource>().PlayOneShot(TocSound);
					GUIRoom = eGUIRoom.eMain;
				}
			
				// These buttons open external pages or the mail composer and leave the room
				// unchanged.
				if (GUI.Button (new Rect(270,300,94,96*CoordRatio),"", OptionsFaceBookBtnGUIStyle))
				{
					GetComponent<AudioSource>().PlayOneShot(TocSound);
					OpenFacebookPage();
				}
				
				if (GUI.Button (new Rect(380,300,94,96*CoordRatio),"", OptionsTwitterBtnGUIStyle))
				{
					GetComponent<AudioSource>().PlayOneShot(TocSound);
					Application.OpenURL("http://twitter.com//ExampleStudio");
				}
	
				if (GUI.Button (new Rect(490,300,94,96*CoordRatio),"", OptionsMailBtnGUIStyle))
				{
					GetComponent<AudioSource>().PlayOneShot(TocSound);
					EtceteraAndroid.showEmailComposer("hello@studio.example", "", "", true);
				}
	
				if (GUI.Button (new Rect(600,300,94,96*CoordRatio),"", OptionsWWWBtnGUIStyle))
				{
					GetComponent<AudioSource>().PlayOneShot(TocSound);
					Application.OpenURL("http://www.studio.example");	
				}
		
				// credits
				if ( GUI.Button (new Rect(329,440,302,88),"CREDITS", ButtonGUIStyle ))
				{
					GetComponent<AudioSource>().PlayOneShot(TocSound);
					GUIRoom = eGUIRoom.eCredits;
				}
			}
			break;
		}
		// Credits: a static page where the arrow goes back to options and the close box to the
		// main menu.
		case eGUIRoom.eCredits:
		{
			GUI.matrix = Matrix4x4.TRS (new Vector3(0, 0, 0), Quaternion.identity, new Vector3 (CoordRatioX, CoordRatioY, 1)); 
			GUI.color = new Color(1,1,1,1);
			GUI.color = new Color(1,1,1,1);
			GUI.DrawTexture (new Rect(880, 310, 70, 204*CoordRatio), FlagAnimTexture[FlagAnimFrameIndex]);

			GUI.color = new Color(1,1,1,1);
			GUI.DrawTexture (new Rect(0, 30, 960, 552), DialogBoxTexture);
			
			if (GUI.Button (new Rect(880,55,64,64*CoordRatio),"", CloseBoxGUIStyle))
			{
					GetComponent<AudioSource>().PlayOneShot(TocSound);
					GUIRoom = eGUIRoom.eMain;
			}
			
			if (GUI.Button (new Rect(130,95,64,46*CoordRatio),"", BackToOptionBtnGUIStyle))
			{
					GetComponent<AudioSource>().PlayOneShot(TocSound);
					GUIRoom = eGUIRoom.eOptions;
			}

			GUI.color = new Color(1,1,1,1);
			GUI.DrawTexture (new Rect(333, 100, 293, 99*CoordRatio), CaltarixCreditLogoTexture);
			
			GUI.DrawTexture (new Rect(90, 215, 644, 58), TextBackgroundTexture);
			GUI.DrawTexture (new Rect(110, 265, 644, 58), TextBackgroundTexture);
			GUI.DrawTexture (new Rect(160, 315, 644, 58), TextBackgroundTexture);
			GUI.DrawTexture (new Rect(70, 365, 644, 58), TextBackgroundTexture);
			GUI.DrawTexture (new Rect(140, 442, 644, 110), TextBackgroundTexture);
			
			// Alignment is switched between the role labels and set back to MiddleRight at the
			// end.
			CreditSmallFontGUIStyle.alignment = TextAnchor.MiddleCenter;
			GUI.color = new Color(185/256f, 202/256f, 228/256f, 1);
			GUI.Label (new Rect(390, 95, 130, 60), "A GAME BY", CreditSmallFontGUIStyle);
			CreditSmallFontGUIStyle.alignment = TextAnchor.MiddleRight;
			
			GUI.Label (new Rect(80, 220, 250, 60), "GAME DESIGN", CreditSmallFontGUIStyle);
			GUI.Label (new Rect(80, 270, 250, 60), "PRODUCING", CreditSmallFontGUIStyle);
			GUI.Label (new Rect(80, 320, 250, 60), "ART", CreditSmallFontGUIStyle);
			GUI.Label (new Rect(80, 370, 250, 60), "PROGRAMMING", CreditSmallFontGUIStyle);

			CreditSmallFontGUIStyle.alignment = TextAnchor.MiddleCenter;
			GUI.Label (new Rect(280, 450, 370, 60), "ADDITIONAL ART", CreditSmallFontGUIStyle);
				
			CreditSmallFontGUIStyle.alignment = TextAnchor.MiddleRight;
			GUI.color = new Color(1,1,1,1);

			GUI.Label (new Rect(350, 220, 400, 60), "Alex Martin", CreditBigFontGUIStyle);
			GUI.Label (new Rect(350, 270, 400, 60), "Sam Bernard", CreditBigFontGUIStyle);
			GUI.Label (new Rect(350, 320, 400, 60), "Chris Durand", CreditBigFontGUIStyle);
			GUI.Label (new Rect(350, 370, 500, 60), "Dana Moreau", CreditBigFontGUIStyle);
			GUI.Label (new Rect(220, 490, 500, 60), "Jordan Petit & Robin Lefevre", CreditBigFontGUIStyle);
			break;
		}
		}
	}
}
