/*
 * Draws one slope card of the main menu's slope selector with IMGUI and turns a tap on the centred
 * card into an asynchronous level load. DrawSlopeWindow is called once per visible card in each
 * GUI pass. It reads the card's lock flag, "New" flag, medal count and local time from
 * PlayerPrefs, using keys built from the level name, and reads the world best time and rank from
 * the LeaderBoardManagerScript singleton. A tap sets m_bSlopeSelectionBtnAnim and resets its
 * timer; later draws of that card advance the timer, pulse the card, and after 0.5 s set the
 * loading fields and call Application.LoadLevelAsync. GUI.matrix and GUI.color are left as the
 * method last set them, so GUI code after it in the same pass inherits them.
 */
using UnityEngine;

public partial class MainMenuScript : MonoBehaviour
{
	/// <summary>
	/// _ratio sets both the card's scale and its alpha. Only one wrap is applied to _slopeIndex, so
	/// card data is read correctly only for indices from -Length up to 2*Length-1. The raw
	/// _slopeIndex, not the wrapped one, is compared with m_nCurrentSlope.
	/// </summary>
	public virtual void DrawSlopeWindow(Vector2 _pos, float _ratio, int _slopeIndex)
	{
		int slopeIdx = _slopeIndex;
		if (slopeIdx < 0)
		{
			// For example, with 5 slopes an index of -1 reads entry 4 and an index of 6 reads
			// entry 1.
			slopeIdx += SlopesPropArray.Length;
		}
		else if (slopeIdx >= SlopesPropArray.Length)
		{
			slopeIdx -= SlopesPropArray.Length;
		}
		// Only the centred card animates, and only after it was tapped (the button at the end of this
		// method); the timer advances once per draw of this card.
		if (m_bSlopeSelectionBtnAnim && _slopeIndex == m_nCurrentSlope)
		{
			// The button sets the flag later in this method, so the pulse begins on the next draw.
			m_fSlopeSelectionBtnAnimTimeElapsed += Time.deltaTime;
			// The ratio drops by up to 0.2 over the first 0.25 s and climbs back over the next
			// 0.25 s, shrinking and fading the card before the load.
			if (m_fSlopeSelectionBtnAnimTimeElapsed >= 0.25f)
			{
				// The card grows back until 0.5 s; loading starts on the first frame at or past it.
				if (m_fSlopeSelectionBtnAnimTimeElapsed >= 0.5f)
				{
					// Clearing the flag here means LoadLevelAsync runs only once per tap.
					m_bSlopeSelectionBtnAnim = false;
					m_bLoading = true;
					m_nLoadingCurrentFrame = 1;
					m_fTimeElapsedSinceLastLoadingFrame = 0f;
					m_fLoadTotalTime = 0f;
					Application.LoadLevelAsync(SlopesPropArray[m_nCurrentSlope].m_LevelName);
				}
				else
				{
					// At 0.375 s the ratio drops by (1 - 0.125 / 0.25) * 0.2 = 0.1, which is half
					// the full dip.
					_ratio -= (1f - (m_fSlopeSelectionBtnAnimTimeElapsed - 0.25f) / 0.25f) * 0.2f;
				}
			}
			else
			{
				// At 0.1 s the ratio drops by 0.1 / 0.25 * 0.2 = 0.08.
				_ratio -= m_fSlopeSelectionBtnAnimTimeElapsed / 0.25f * 0.2f;
			}
		}
		// A point at _pos lands at _pos * CoordRatio * (1 - r) + _pos * CoordRatio * r = _pos *
		// CoordRatio, so the card scales about its own top-left corner. The 0.01 floor keeps the
		// scale above zero when the ratio is 0 or less.
		GUI.matrix = Matrix4x4.TRS(new Vector3(_pos.x * CoordRatioX * (1f - _ratio), _pos.y * CoordRatioY * (1f - _ratio), 0f), Quaternion.identity, new Vector3(Mathf.Max(0.01f, CoordRatioX * _ratio), Mathf.Max(0.01f, CoordRatioY * _ratio), 1f));
		if (_slopeIndex == m_nCurrentSlope)
		{
			GUI.color = new Color(1f, 1f, 1f, _ratio);
		}
		else
		{
			GUI.color = new Color(1f, 1f, 1f, _ratio);
		}
		// Card rects use a 470 by 295 layout that the matrix scales to the screen.
		GUI.DrawTexture(new Rect(_pos.x, _pos.y, 470f, 295f), SlopeWindowTexture);
		GUI.Label(new Rect(_pos.x + 70f, _pos.y + 30f, 300f, 60f), SlopesPropArray[slopeIdx].m_Name, TitleGUIStyle);
		// A nonzero "<level> Locked" value draws the lock and the medal totals needed to unlock,
		// and gives no play button.
		if (PlayerPrefs.GetInt(SlopesPropArray[slopeIdx].m_LevelName + " Locked") != 0)
		{
			GUI.DrawTexture(new Rect(_pos.x + 60f, _pos.y + 76f, 148f, 203f*CoordRatio), BigLockTexture);
			// A requirement of 0 hides that medal row. When the requirement is met the row shows a
			// check; otherwise it shows a "have/needed" label.
			if (SlopesPropArray[slopeIdx].m_nBronze > 0)
			{
				GUI.color = new Color(1f, 1f, 1f, 1f);
				GUI.DrawTexture(new Rect(_pos.x + 285f, _pos.y + 92f, 46f, 47f*CoordRatio), BronzeMedalTexture);
				if (m_nBronzeMedals >= SlopesPropArray[slopeIdx].m_nBronze)
				{
					GUI.DrawTexture(new Rect(_pos.x + 337f, _pos.y + 89f, 58f, 50f), CheckRewardTexture);
				}
				else
				{
					GUI.color = new Color(1f, 1f, 1f, 1f);
					int medalCount = Mathf.Min(m_nBronzeMedals, SlopesPropArray[slopeIdx].m_nBronze);
					GUI.Label(new Rect(_pos.x + 337f, _pos.y + 89f, 100f, 60f), medalCount.ToString() + "/" + SlopesPropArray[slopeIdx].m_nBronze.ToString(), FriendsInfoGUIStyle);
				}
			}
			if (SlopesPropArray[slopeIdx].m_nSilver > 0)
			{
				GUI.color = new Color(1f, 1f, 1f, 1f);
				GUI.DrawTexture(new Rect(_pos.x + 270f, _pos.y + 140f, 46f, 47f*CoordRatio), SilverMedalTexture);
				if (m_nSilverMedals >= SlopesPropArray[slopeIdx].m_nSilver)
				{
					GUI.DrawTexture(new Rect(_pos.x + 322f, _pos.y + 137f, 58f, 50f), CheckRewardTexture);
				}
				else
				{
					GUI.color = new Color(1f, 1f, 1f, 1f);
					int medalCount = Mathf.Min(m_nSilverMedals, SlopesPropArray[slopeIdx].m_nSilver);
					GUI.Label(new Rect(_pos.x + 322f, _pos.y + 137f, 100f, 60f), medalCount.ToString() + "/" + SlopesPropArray[slopeIdx].m_nSilver.ToString(), FriendsInfoGUIStyle);
				}
			}
			if (SlopesPropArray[slopeIdx].m_nGold > 0)
			{
				GUI.color = new Color(1f, 1f, 1f, 1f);
				GUI.DrawTexture(new Rect(_pos.x + 255f, _pos.y + 188f, 46f, 47f*CoordRatio), GoldMedalTexture);
				if (m_nGoldMedals >= SlopesPropArray[slopeIdx].m_nGold)
				{
					GUI.DrawTexture(new Rect(_pos.x + 307f, _pos.y + 185f, 58f, 50f), CheckRewardTexture);
				}
				else
				{
					GUI.color = new Color(1f, 1f, 1f, 1f);
					int medalCount = Mathf.Min(m_nGoldMedals, SlopesPropArray[slopeIdx].m_nGold);
					GUI.Label(new Rect(_pos.x + 307f, _pos.y + 185f, 100f, 60f), medalCount.ToString() + "/" + SlopesPropArray[slopeIdx].m_nGold.ToString(), FriendsInfoGUIStyle);
				}
			}
			if (SlopesPropArray[slopeIdx].m_nSuper > 0)
			{
				GUI.color = new Color(1f, 1f, 1f, 1f);
				GUI.DrawTexture(new Rect(_pos.x + 240f, _pos.y + 236f, 46f, 47f), SuperMedalTexture);
				if (m_nSuperMedals >= SlopesPropArray[slopeIdx].m_nSuper)
				{
					GUI.DrawTexture(new Rect(_pos.x + 292f, _pos.y + 233f, 58f, 50f*CoordRatio), CheckRewardTexture);
				}
				else
				{
					GUI.color = new Color(1f, 1f, 1f, 1f);
					int medalCount = Mathf.Min(m_nSuperMedals, SlopesPropArray[slopeIdx].m_nSuper);
					GUI.Label(new Rect(_pos.x + 292f, _pos.y + 233f, 100f, 60f), medalCount.ToString() + "/" + SlopesPropArray[slopeIdx].m_nSuper.ToString(), FriendsInfoGUIStyle);
				}
			}
		}
		else
		{
			// A "New" value of 0 shows the stats panel; any other value shows only
			// NewTrackTexture.
			if (PlayerPrefs.GetInt(SlopesPropArray[slopeIdx].m_LevelName + " New") == 0)
			{
				GUI.DrawTexture(new Rect(_pos.x + 98f, _pos.y + 142f, 69f, 47f), LocalTimeIcon);
				GUI.DrawTexture(new Rect(_pos.x + 90f, _pos.y + 189f, 46f, 47f), WorldBestTimeIcon);
				GUI.DrawTexture(new Rect(_pos.x + 72f, _pos.y + 236f, 69f, 47f), WorldPositionIcon);
				// The stored medal count is from 0 to 4; nextMedal becomes one more than that,
				// selecting the next medal to aim for, and 5 means all medals are earned, so there
				// is no target.
				int nextMedal = 1;
				// The stored medal count fills the four slots from left to right. nextMedal ends
				// at the count plus one, so 5 means every medal is earned.
				if (PlayerPrefs.GetInt(SlopesPropArray[slopeIdx].m_LevelName + " Medal") > 0)
				{
					GUI.DrawTexture(new Rect(_pos.x + 64f, _pos.y + 77f, 66f, 63f), BronzeMedalTexture);
					nextMedal = 2;
				}
				else
				{
					GUI.DrawTexture(new Rect(_pos.x + 64f, _pos.y + 77f, 66f, 63f), MedalSlotTexture);
				}
				if (PlayerPrefs.GetInt(SlopesPropArray[slopeIdx].m_LevelName + " Medal") > 1)
				{
					GUI.DrawTexture(new Rect(_pos.x + 118f, _pos.y + 77f, 66f, 63f), SilverMedalTexture);
					nextMedal = 3;
				}
				else
				{
					GUI.DrawTexture(new Rect(_pos.x + 118f, _pos.y + 77f, 66f, 63f), MedalSlotTexture);
				}
				if (PlayerPrefs.GetInt(SlopesPropArray[slopeIdx].m_LevelName + " Medal") > 2)
				{
					GUI.DrawTexture(new Rect(_pos.x + 172f, _pos.y + 77f, 66f, 63f), GoldMedalTexture);
					nextMedal = 4;
				}
				else
				{
					GUI.DrawTexture(new Rect(_pos.x + 172f, _pos.y + 77f, 66f, 63f), MedalSlotTexture);
				}
				if (PlayerPrefs.GetInt(SlopesPropArray[slopeIdx].m_LevelName + " Medal") > 3)
				{
					GUI.DrawTexture(new Rect(_pos.x + 226f, _pos.y + 77f, 66f, 63f), SuperMedalTexture);
					nextMedal = 5;
				}
				else
				{
					GUI.DrawTexture(new Rect(_pos.x + 226f, _pos.y + 77f, 66f, 63f), MedalSlotTexture);
				}
				// The icon at x + 300 shows the next medal to aim for, and GetMedalTime supplies
				// its target. With no target left, no icon is drawn and medalTime stays 0.
				float medalTime = 0f;
				if (nextMedal != 1)
				{
					if (nextMedal != 2)
					{
						if (nextMedal != 3)
						{
							if (nextMedal != 4)
							{
								if (nextMedal == 5)
								{
									medalTime = 0f;
								}
							}
							else
							{
								GUI.DrawTexture(new Rect(_pos.x + 300f, _pos.y + 92f, 43f, 42f), SuperMedalTexture);
								medalTime = GetMedalTime(nextMedal, SlopesPropArray[slopeIdx].m_LevelName);
							}
						}
						else
						{
							GUI.DrawTexture(new Rect(_pos.x + 300f, _pos.y + 92f, 43f, 42f), GoldMedalTexture);
							medalTime = GetMedalTime(nextMedal, SlopesPropArray[slopeIdx].m_LevelName);
						}
					}
					else
					{
						GUI.DrawTexture(new Rect(_pos.x + 300f, _pos.y + 92f, 43f, 42f), SilverMedalTexture);
						medalTime = GetMedalTime(nextMedal, SlopesPropArray[slopeIdx].m_LevelName);
					}
				}
				else
				{
					GUI.DrawTexture(new Rect(_pos.x + 300f, _pos.y + 92f, 43f, 42f), BronzeMedalTexture);
					medalTime = GetMedalTime(nextMedal, SlopesPropArray[slopeIdx].m_LevelName);
				}
				GUI.DrawTexture(new Rect(_pos.x + 208f, _pos.y + 144f, 205f, 39f), LocalTimeSlotTexture);
				GUI.DrawTexture(new Rect(_pos.x + 185f, _pos.y + 191f, 217f, 87f), WorldRankingSlotsTexture);
				// For example, 83.456 gives 83 whole seconds: 1 minute, 23 seconds, and
				// round(8345.6) - 8300 = 46 hundredths, shown as 1'23''46.
				int totalSeconds = (int)medalTime;
				int minutes = Mathf.FloorToInt(totalSeconds / 60);
				int seconds = totalSeconds % 60;
				int hundredths = (int)(Mathf.Round(medalTime * 100f) - totalSeconds * 100);
				// For 83.997 the rounding gives 8400 - 8300 = 100, which is shown as 99 so the
				// field never reaches three digits or carries into the seconds.
				if (hundredths == 100)
				{
					hundredths = 99;
				}
				// A zero or negative target time hides the label, which covers nextMedal == 5.
				if (medalTime > 0f)
				{
					GUI.color = new Color(1f, 1f, 1f, 1f);
					GUI.Label(new Rect(_pos.x + 340f, _pos.y + 103f, 120f, 30f), minutes.ToString("D1") + "'" + seconds.ToString("D2") + "''" + hundredths.ToString("D2"), SlopeTimesGUIStyle);
				}
				// A missing key reads as 0, so a slope that has never been timed shows "-".
				float localTime = PlayerPrefs.GetFloat(SlopesPropArray[slopeIdx].m_LevelName + " Time");
				totalSeconds = (int)localTime;
				minutes = Mathf.FloorToInt(totalSeconds / 60);
				seconds = totalSeconds % 60;
				hundredths = (int)(Mathf.Round(localTime * 100f) - totalSeconds * 100);
				if (hundredths == 100)
				{
					hundredths = 99;
				}
				GUI.color = new Color(1f, 1f, 1f, 1f);
				if (localTime > 0f)
				{
					GUI.Label(new Rect(_pos.x + 275f, _pos.y + 153f, 120f, 30f), minutes.ToString("D1") + "'" + seconds.ToString("D2") + "''" + hundredths.ToString("D2"), SlopeTimesGUIStyle);
				}
				else
				{
					GUI.Label(new Rect(_pos.x + 275f, _pos.y + 153f, 120f, 30f), "-", SlopeTimesGUIStyle);
				}
				// The world best time and rank use the same format, drawn in dark grey; a value of
				// 0 or below shows "-".
				float bestTime = LeaderBoardManagerScript.GetInstance().GetBestTime(SlopesPropArray[slopeIdx].m_LevelName);
				totalSeconds = (int)bestTime;
				minutes = Mathf.FloorToInt(totalSeconds / 60);
				seconds = totalSeconds % 60;
				hundredths = (int)(Mathf.Round(bestTime * 100f) - totalSeconds * 100);
				if (hundredths == 100)
				{
					hundredths = 99;
				}
				GUI.color = new Color(0.25f, 0.25f, 0.25f, 1f);
				if (bestTime > 0f)
				{
					GUI.Label(new Rect(_pos.x + 260f, _pos.y + 200f, 120f, 30f), minutes.ToString("D1") + "'" + seconds.ToString("D2") + "''" + hundredths.ToString("D2"), SlopeTimesGUIStyle);
				}
				else
				{
					GUI.Label(new Rect(_pos.x + 260f, _pos.y + 200f, 120f, 30f), "-", SlopeTimesGUIStyle);
				}
				GUI.color = new Color(0.25f, 0.25f, 0.25f, 1f);
				int rank = LeaderBoardManagerScript.GetInstance().GetRank(SlopesPropArray[slopeIdx].m_LevelName);
				if (rank > 0)
				{
					GUI.Label(new Rect(_pos.x + 250f, _pos.y + 248f, 100f, 30f), rank.ToString(), SlopeTimesGUIStyle);
				}
				else
				{
					GUI.Label(new Rect(_pos.x + 250f, _pos.y + 248f, 100f, 30f), "-", SlopeTimesGUIStyle);
				}
			}
			else
			{
				GUI.DrawTexture(new Rect(_pos.x + 67f, _pos.y + 88f, 293f, 188f), NewTrackTexture);
			}
			// The full-card button exists only on the centred, unlocked card, and only while the
			// scroll offset is under 4 in magnitude. This keeps a drag from counting as a tap.
			if (!(Mathf.Abs(m_fScrollShift) >= 4f) && _slopeIndex == m_nCurrentSlope && GUI.Button(new Rect(_pos.x, _pos.y, 470f, 295f), string.Empty, TitleGUIStyle))
			{
				GetComponent<AudioSource>().PlayOneShot(TocSound);
				m_fSlopeSelectionBtnAnimTimeElapsed = 0f;
				m_bSlopeSelectionBtnAnim = true;
				// Each press adds one to the play total and to both popup counters, then writes
				// them to PlayerPrefs.
				int playedSlopes = PlayerPrefs.GetInt("PlayedSlopes") + 1;
				PlayerPrefs.SetInt("PlayedSlopes", playedSlopes);
				NbSlopesSinceLastRatePopup++;
				PlayerPrefs.SetInt("RateSlopeCount", NbSlopesSinceLastRatePopup);
				NbSlopesSinceLastLikePopup++;
				PlayerPrefs.SetInt("LikeSlopeCount", NbSlopesSinceLastLikePopup);
				PlayerPrefs.SetInt("UnlockedTrack", 0);
				// Save flushes these keys at once rather than waiting for the application to quit.
				PlayerPrefs.Save();
				bFinishedSlope = false;
			}
		}
	}
}
