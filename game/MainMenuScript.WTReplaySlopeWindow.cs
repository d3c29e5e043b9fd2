/*
 * Draws one card of the reverse world-tour slope carousel with Unity's immediate-mode GUI, once
 * per GUI pass, and handles the buy and launch actions on that card. DrawWTReplaySlopeWindow wraps
 * the index into the slope array and scales and fades the card through GUI.matrix. It then shows
 * either a lock with an unlock button or the medals, times and scores. Clicking the centred
 * unlocked card starts a short press animation and saves play counters; when that animation ends
 * on a later call, the current slope's level starts loading asynchronously. Static helpers switch
 * between GUI rooms, and GotoMoneyRoom records which room to return to.
 */
using UnityEngine;

public partial class MainMenuScript : MonoBehaviour {
	/// <summary>
	/// _ratio drives both the card's scale and its alpha, and _slopeIndex may lie one array length
	/// outside the slope array so neighbouring cards can wrap around.
	/// </summary>
	public virtual void DrawWTReplaySlopeWindow(Vector2 _pos, float _ratio, int _slopeIndex) {
		int slopeIdx = _slopeIndex;
		// Wraps only once: with 10 slopes, -1 becomes 9 and 10 becomes 0, but -11 or 20 would
		// still be out of range.
		if (slopeIdx < 0) slopeIdx = WTReverseSlopesPropArray.Length + slopeIdx; else if (slopeIdx >= WTReverseSlopesPropArray.Length) slopeIdx -= WTReverseSlopesPropArray.Length;
		if (m_bSlopeSelectionBtnAnim && _slopeIndex == m_nCurrentSlope) {
			m_fSlopeSelectionBtnAnimTimeElapsed += Time.deltaTime;
			// The press dips _ratio by up to 0.2 over 0.25 s and restores it over the next 0.25 s.
			// At 0.125 s or 0.375 s it is lowered by 0.1. From 0.5 s on, the animation stops and
			// async loading begins.
			if (!(m_fSlopeSelectionBtnAnimTimeElapsed >= 0.25f)) _ratio -= m_fSlopeSelectionBtnAnimTimeElapsed / 0.25f * 0.2f; else if (!(m_fSlopeSelectionBtnAnimTimeElapsed >= 0.5f)) _ratio -= (1f - (m_fSlopeSelectionBtnAnimTimeElapsed - 0.25f) / 0.25f) * 0.2f; else {
				m_bSlopeSelectionBtnAnim = false;
				m_bLoading = true;
				m_nLoadingCurrentFrame = 1;
				m_fTimeElapsedSinceLastLoadingFrame = 0;
				m_fLoadTotalTime = 0;
				Application.LoadLevelAsync(WTReverseSlopesPropArray[m_nCurrentSlope].m_LevelName);
			}
		}
		// Maps a point p to pos*coord*(1-ratio) + coord*ratio*p, so the card's top-left corner
		// stays at pos*coord while the card shrinks toward it. The 0.01 floor keeps the scale from
		// reaching zero.
		GUI.matrix = Matrix4x4.TRS(new Vector3(_pos.x * CoordRatioX * (1f - _ratio), _pos.y * CoordRatioY * (1f - _ratio), 0), Quaternion.identity, new Vector3(Mathf.Max(0.01f, CoordRatioX * _ratio), Mathf.Max(0.01f, CoordRatioY * _ratio), 1f));
		// Alpha follows _ratio, so smaller side cards also look fainter.
		if (_slopeIndex == m_nCurrentSlope) GUI.color = new Color(1f, 1f, 1f, _ratio); else GUI.color = new Color(1f, 1f, 1f, _ratio);
		GUI.DrawTexture(new Rect(_pos.x, _pos.y, 470, 295), SlopeWindowTexture);
		GUI.Label(new Rect(_pos.x + 70, _pos.y + 30, 300, 60), WTReverseSlopesPropArray[slopeIdx].m_Name, TitleGUIStyle);
		// A missing "<level> Locked" key reads as 0, so a slope counts as unlocked unless a
		// nonzero value was stored.
		if (PlayerPrefs.GetInt(WTReverseSlopesPropArray[slopeIdx].m_LevelName + " Locked") != 0) {
			GUI.DrawTexture(new Rect(_pos.x + 60, _pos.y + 76, 148, 203), BigLockTexture);
			int unlockPrice = 1000;
			// With enough coins the lock key is cleared and saved before paying. Otherwise the
			// money room opens with an empty name, which makes it return to the current room.
			if (GUI.Button(new Rect(_pos.x + 229, _pos.y + 225, 165, 54), unlockPrice.ToString(), SkillBuyBtnGUIStyle)) if (CoinsManagerScript.GetInstance().GetNbCoins() >= unlockPrice) {
				PlayerPrefs.SetInt(WTReverseSlopesPropArray[slopeIdx].m_LevelName + " Locked", 0);
				PlayerPrefs.Save();
				CoinsManagerScript.GetInstance().Pay(unlockPrice);
				GetComponent<AudioSource>().PlayOneShot(BonusStatSound);
			} else {
				GetComponent<AudioSource>().PlayOneShot(TocSound);
				GotoMoneyRoom(string.Empty);
			}
		} else {
			GUI.DrawTexture(new Rect(_pos.x + 98, _pos.y + 142, 69, 47), LocalTimeIcon);
			GUI.DrawTexture(new Rect(_pos.x + 90, _pos.y + 189, 46, 47), EventPointsIcon);
			GUI.DrawTexture(new Rect(_pos.x + 72, _pos.y + 236, 69, 47), WorldTourPointsIcon);
			// The stored "Medal" value counts medals earned, and nextMedal is that count plus one.
			// A stored value of 2 shows bronze and silver and targets gold (3).
			int nextMedal = 1;
			if (PlayerPrefs.GetInt(WTReverseSlopesPropArray[slopeIdx].m_LevelName + " Medal") > 0) {
				GUI.DrawTexture(new Rect(_pos.x + 64, _pos.y + 77, 66, 63), BronzeMedalTexture);
				nextMedal = 2;
			} else GUI.DrawTexture(new Rect(_pos.x + 64, _pos.y + 77, 66, 63), MedalSlotTexture);
			if (PlayerPrefs.GetInt(WTReverseSlopesPropArray[slopeIdx].m_LevelName + " Medal") > 1) {
				GUI.DrawTexture(new Rect(_pos.x + 118, _pos.y + 77, 66, 63), SilverMedalTexture);
				nextMedal = 3;
			} else GUI.DrawTexture(new Rect(_pos.x + 118, _pos.y + 77, 66, 63), MedalSlotTexture);
			if (PlayerPrefs.GetInt(WTReverseSlopesPropArray[slopeIdx].m_LevelName + " Medal") > 2) {
				GUI.DrawTexture(new Rect(_pos.x + 172, _pos.y + 77, 66, 63), GoldMedalTexture);
				nextMedal = 4;
			} else GUI.DrawTexture(new Rect(_pos.x + 172, _pos.y + 77, 66, 63), MedalSlotTexture);
			if (PlayerPrefs.GetInt(WTReverseSlopesPropArray[slopeIdx].m_LevelName + " Medal") > 3) {
				GUI.DrawTexture(new Rect(_pos.x + 226, _pos.y + 77, 66, 63), SuperMedalTexture);
				nextMedal = 5;
			} else GUI.DrawTexture(new Rect(_pos.x + 226, _pos.y + 77, 66, 63), MedalSlotTexture);
			// When all four medals are held (nextMedal 5), the time stays 0 and no target time is
			// drawn.
			float medalTime = 0;
			if (nextMedal == 1) {
				GUI.DrawTexture(new Rect(_pos.x + 300, _pos.y + 92, 43, 42), BronzeMedalTexture);
				medalTime = GetMedalTime(nextMedal, WTReverseSlopesPropArray[slopeIdx].m_LevelName);
			} else if (nextMedal == 2) {
				GUI.DrawTexture(new Rect(_pos.x + 300, _pos.y + 92, 43, 42), SilverMedalTexture);
				medalTime = GetMedalTime(nextMedal, WTReverseSlopesPropArray[slopeIdx].m_LevelName);
			} else if (nextMedal == 3) {
				GUI.DrawTexture(new Rect(_pos.x + 300, _pos.y + 92, 43, 42), GoldMedalTexture);
				medalTime = GetMedalTime(nextMedal, WTReverseSlopesPropArray[slopeIdx].m_LevelName);
			} else if (nextMedal == 4) {
				GUI.DrawTexture(new Rect(_pos.x + 300, _pos.y + 92, 43, 42), SuperMedalTexture);
				medalTime = GetMedalTime(nextMedal, WTReverseSlopesPropArray[slopeIdx].m_LevelName);
			} else if (nextMedal == 5) medalTime = 0;
			GUI.DrawTexture(new Rect(_pos.x + 208, _pos.y + 144, 205, 39), LocalTimeSlotTexture);
			GUI.DrawTexture(new Rect(_pos.x + 185, _pos.y + 191, 217, 87), WorldRankingSlotsTexture);
			// 83.456 gives 83 s, minutes 1, seconds 23, and Round(8345.6)=8346 minus 8300 gives
			// 46, shown as 1'23''46.
			int totalSeconds = (int)medalTime;
			int minutes = Mathf.FloorToInt(totalSeconds / 60);
			int seconds = totalSeconds % 60;
			int hundredths = (int)(Mathf.Round(medalTime * 100) - totalSeconds * 100);
			// 83.997 rounds to 8400, which would give 100 hundredths; clamping to 99 keeps the
			// field at two digits.
			if (hundredths == 100) hundredths = 99;
			if (!(medalTime <= 0)) {
				GUI.color = new Color(1f, 1f, 1f, 1f);
				GUI.Label(new Rect(_pos.x + 340, _pos.y + 103, 120f, 30f), minutes.ToString("D1") + "'" + seconds.ToString("D2") + "''" + hundredths.ToString("D2"), SlopeTimesGUIStyle);
			}
			float eventTime = WorldTourManagerScript.GetInstance().WTR_GetEventTime(WTReverseSlopesPropArray[slopeIdx].m_LevelName);
			totalSeconds = (int)eventTime;
			minutes = Mathf.FloorToInt(totalSeconds / 60);
			seconds = totalSeconds % 60;
			hundredths = (int)(Mathf.Round(eventTime * 100) - totalSeconds * 100);
			if (hundredths == 100) hundredths = 99;
			GUI.color = new Color(1f, 1f, 1f, 1f);
			// A stored event time of zero or below shows "-" instead of a time.
			if (!(eventTime <= 0)) GUI.Label(new Rect(_pos.x + 275, _pos.y + 153, 120f, 30f), minutes.ToString("D1") + "'" + seconds.ToString("D2") + "''" + hundredths.ToString("D2"), SlopeTimesGUIStyle); else GUI.Label(new Rect(_pos.x + 275, _pos.y + 153, 120f, 30f), "-", SlopeTimesGUIStyle);
			int eventScore = WorldTourManagerScript.GetInstance().WTR_GetEventScore(WTReverseSlopesPropArray[slopeIdx].m_LevelName);
			// Points are drawn in dark grey, unlike the white times.
			GUI.color = new Color(0.25f, 0.25f, 0.25f, 1f);
			if (eventScore > 0) GUI.Label(new Rect(_pos.x + 225, _pos.y + 200, 150f, 30f), eventScore.ToString() + " PTS", EventPointsGUIStyle); else GUI.Label(new Rect(_pos.x + 260, _pos.y + 200, 120f, 30f), "-", SlopeTimesGUIStyle);
			int worldTourScore = WorldTourManagerScript.GetInstance().GetWorldTourScore();
			GUI.color = new Color(0.25f, 0.25f, 0.25f, 1f);
			if (worldTourScore > 0) GUI.Label(new Rect(_pos.x + 215, _pos.y + 248, 150f, 30f), worldTourScore.ToString() + " PTS", EventPointsGUIStyle); else GUI.Label(new Rect(_pos.x + 250, _pos.y + 248, 100f, 30f), "-", SlopeTimesGUIStyle);
			// An invisible button covering the whole card reacts only on the centred card and only
			// while the carousel scroll offset is under 4.
			if (!(Mathf.Abs(m_fScrollShift) >= 4) && _slopeIndex == m_nCurrentSlope && GUI.Button(new Rect(_pos.x, _pos.y, 470, 295), string.Empty, TitleGUIStyle)) {
				GetComponent<AudioSource>().PlayOneShot(TocSound);
				m_fSlopeSelectionBtnAnimTimeElapsed = 0;
				m_bSlopeSelectionBtnAnim = true;
				// Total plays and the counters used for the rate and like popups are incremented
				// and saved together.
				int playedSlopes = PlayerPrefs.GetInt("PlayedSlopes") + 1;
				PlayerPrefs.SetInt("PlayedSlopes", playedSlopes);
				NbSlopesSinceLastRatePopup++;
				PlayerPrefs.SetInt("RateSlopeCount", NbSlopesSinceLastRatePopup);
				NbSlopesSinceLastLikePopup++;
				PlayerPrefs.SetInt("LikeSlopeCount", NbSlopesSinceLastLikePopup);
				PlayerPrefs.Save();
				// Hands this slope's scoring limits to the world-tour manager before the level
				// load starts.
				WorldTourManagerScript.GetInstance().WTR_SetEventParams(WTReverseSlopesPropArray[slopeIdx].MaxPoints, (float)WTReverseSlopesPropArray[slopeIdx].TimeMin, (float)WTReverseSlopesPropArray[slopeIdx].TimeMax, WTReverseSlopesPropArray[slopeIdx].PointsMultiplier);
			}
		}
	}
	/// <summary>
	/// Returns to whichever room GUIMainRoom currently names, which IsWorldTour and
	/// IsWorldTourReplay test.
	/// </summary>
	static public void GotoMainRoom() => GUIRoom = GUIMainRoom;
	static public eGUIRoom GetMainRoom() => GUIMainRoom;
	static public bool IsWorldTour() => GUIMainRoom == eGUIRoom.eWorldTour;
	static public bool IsWorldTourReplay() => GUIMainRoom == eGUIRoom.eWorldTourReplay;
	/// <summary>
	/// An empty name means "come back to the current room"; a slope name makes the money room
	/// return to the slope room with that slope selected.
	/// </summary>
	static public void GotoMoneyRoom(string _slopeName) {
		if (_slopeName == string.Empty) GUIReturnRoom = GUIRoom; else {
			GUIReturnRoom = eGUIRoom.eSlope;
			CurrentSlopeName = _slopeName;
		}
		GUIRoom = eGUIRoom.eMoney;
	}
	/// <summary>
	/// Deactivates every object in Players along with all its children.
	/// </summary>
	public virtual void DisablePlayers() {
		for (int i = 0; i < Players.Length; i++) Players[i].SetActiveRecursively(false);
	}
}
