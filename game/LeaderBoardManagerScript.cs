/*
 * Singleton cache of the player's rank, time and best time for 22 fixed leaderboards, each paired
 * with a level name and fed through the Prime31 PlayGameServices plugin. Getters look entries up
 * by level name, while setters, which receive downloaded values, match by leaderboard ID; both
 * compare precomputed hash codes only. SetAuthenticated and Update call
 * RetrieveAllLeaderBoardData, which requests every board, then blocks new requests until the
 * ten-minute refresh passes or Authenticate on iPhone clears the flag.
 */
using System;
using UnityEngine;

[Serializable]
public class LeaderBoardManagerScript
{
	/// <summary>
	/// Created lazily by GetInstance; the private constructor keeps this the only instance.
	/// </summary>
	[NonSerialized]
	private static LeaderBoardManagerScript Instance;

	/// <summary>
	/// Bounds every loop; the constructor fills exactly this many entries by index, so changing it
	/// needs matching name assignments.
	/// </summary>
	[NonSerialized]
	private static int NB_LEADERBOARDS = 22;

	private bool Authenticated;

	private LeaderBoardData[] LeaderBoards;

	/// <summary>
	/// True after a full request batch; stops Update from requesting again until the timer or
	/// Authenticate clears it.
	/// </summary>
	private bool RequestedData;

	/// <summary>
	/// Seconds of accumulated frame time between automatic full refreshes, so ten minutes.
	/// </summary>
	[NonSerialized]
	private static float REFRESH_LEADERBOARD_TIME = 600f;

	private float fTimeElapsedSinceLastUpdate;

	private LeaderBoardManagerScript()
	{
		LeaderBoards = new LeaderBoardData[NB_LEADERBOARDS];
		int i = 0;
		while (i < NB_LEADERBOARDS)
		{
			LeaderBoards[i] = new LeaderBoardData();
			i++;
		}
		LeaderBoards[0].sLevelName = "DeadWood";
		LeaderBoards[0].sLeaderboardName = "YOUR_LEADERBOARD_ID_DEADWOOD";
		LeaderBoards[1].sLevelName = "DoubleGate";
		LeaderBoards[1].sLeaderboardName = "YOUR_LEADERBOARD_ID_DOUBLEGATE";
		LeaderBoards[2].sLevelName = "Holiday";
		LeaderBoards[2].sLeaderboardName = "YOUR_LEADERBOARD_ID_HOLIDAY";
		LeaderBoards[3].sLevelName = "Special";
		LeaderBoards[3].sLeaderboardName = "YOUR_LEADERBOARD_ID_SPECIAL";
		LeaderBoards[4].sLevelName = "Forest";
		LeaderBoards[4].sLeaderboardName = "YOUR_LEADERBOARD_ID_FOREST";
		LeaderBoards[5].sLevelName = "Station";
		LeaderBoards[5].sLeaderboardName = "YOUR_LEADERBOARD_ID_STATION";
		LeaderBoards[6].sLevelName = "RockyHill";
		LeaderBoards[6].sLeaderboardName = "YOUR_LEADERBOARD_ID_ROCKYHILL";
		LeaderBoards[7].sLevelName = "StopGo";
		LeaderBoards[7].sLeaderboardName = "YOUR_LEADERBOARD_ID_STOPGO";
		LeaderBoards[8].sLevelName = "Autumn";
		LeaderBoards[8].sLeaderboardName = "YOUR_LEADERBOARD_ID_AUTUMN";
		LeaderBoards[9].sLevelName = "FirstRun";
		LeaderBoards[9].sLeaderboardName = "YOUR_LEADERBOARD_ID_FIRSTRUN";
		LeaderBoards[10].sLevelName = "IceBite";
		LeaderBoards[10].sLeaderboardName = "YOUR_LEADERBOARD_ID_ICEBITE";
		LeaderBoards[11].sLevelName = "Canyon";
		LeaderBoards[11].sLeaderboardName = "YOUR_LEADERBOARD_ID_CANYON";
		LeaderBoards[12].sLevelName = "Ghost";
		LeaderBoards[12].sLeaderboardName = "YOUR_LEADERBOARD_ID_GHOST";
		LeaderBoards[13].sLevelName = "SnowPaddy";
		LeaderBoards[13].sLeaderboardName = "YOUR_LEADERBOARD_ID_SNOWPADDY";
		LeaderBoards[14].sLevelName = "WhiteFlake";
		LeaderBoards[14].sLeaderboardName = "YOUR_LEADERBOARD_ID_WHITEFLAKE";
		LeaderBoards[15].sLevelName = "HardCurve";
		LeaderBoards[15].sLeaderboardName = "YOUR_LEADERBOARD_ID_HARDCURVE";
		LeaderBoards[16].sLevelName = "SuperG";
		LeaderBoards[16].sLeaderboardName = "YOUR_LEADERBOARD_ID_SUPERG";
		LeaderBoards[17].sLevelName = "MouseHole";
		LeaderBoards[17].sLeaderboardName = "YOUR_LEADERBOARD_ID_MOUSEHOLE";
		LeaderBoards[18].sLevelName = "Corridor";
		LeaderBoards[18].sLeaderboardName = "YOUR_LEADERBOARD_ID_CORRIDOR";
		LeaderBoards[19].sLevelName = "DoubleLines";
		LeaderBoards[19].sLeaderboardName = "YOUR_LEADERBOARD_ID_DOUBLELINES";
		LeaderBoards[20].sLevelName = "DeadAhead";
		LeaderBoards[20].sLeaderboardName = "YOUR_LEADERBOARD_ID_DEADAHEAD";
		LeaderBoards[21].sLevelName = "WorldTourEvent";
		LeaderBoards[21].sLeaderboardName = "YOUR_LEADERBOARD_ID_WORLDTOUREVENT";
		i = 0;
		while (i < NB_LEADERBOARDS)
		{
			LeaderBoards[i].nRank = 0;
			LeaderBoards[i].fTime = 0f;
			LeaderBoards[i].fBestTime = 0f;
			// Dirty means no value has arrived yet; each setter clears only its own flag.
			LeaderBoards[i].bRankDirty = true;
			LeaderBoards[i].bTimeDirty = true;
			LeaderBoards[i].bBestTimeDirty = true;
			// Cached once so every lookup compares ints instead of strings.
			LeaderBoards[i].nLevelNameHashCode = LeaderBoards[i].sLevelName.GetHashCode();
			LeaderBoards[i].nLeaderboardNameHashCode = LeaderBoards[i].sLeaderboardName.GetHashCode();
			i++;
		}
		Prime31.PlayGameServices.enableDebugLog(true);
	}

	public static LeaderBoardManagerScript GetInstance()
	{
		if (Instance == null)
		{
			Instance = new LeaderBoardManagerScript();
		}
		return Instance;
	}

	public virtual LeaderBoardData GetLeaderboardDataFromLevelName(string _name)
	{
		// Matches the level-name hash only and returns the first hit, or null when no level has
		// that name.
		int hashCode = _name.GetHashCode();
		for (int i = 0; i < NB_LEADERBOARDS; i++)
		{
			if (LeaderBoards[i].nLevelNameHashCode == hashCode)
			{
				return LeaderBoards[i];
			}
		}
		return null;
	}

	public virtual LeaderBoardData GetLeaderboardDataFromLeaderBoardName(string _name)
	{
		int hashCode = _name.GetHashCode();
		for (int i = 0; i < NB_LEADERBOARDS; i++)
		{
			if (LeaderBoards[i].nLeaderboardNameHashCode == hashCode)
			{
				return LeaderBoards[i];
			}
		}
		return null;
	}

	public virtual int GetRank(string _name)
	{
		// An unknown level name yields 0, the same as an entry whose rank never arrived.
		int hashCode = _name.GetHashCode();
		for (int i = 0; i < NB_LEADERBOARDS; i++)
		{
			if (LeaderBoards[i].nLevelNameHashCode == hashCode)
			{
				return LeaderBoards[i].nRank;
			}
		}
		return 0;
	}

	public virtual float GetTime(string _name)
	{
		int hashCode = _name.GetHashCode();
		for (int i = 0; i < NB_LEADERBOARDS; i++)
		{
			if (LeaderBoards[i].nLevelNameHashCode == hashCode)
			{
				return LeaderBoards[i].fTime;
			}
		}
		return 0f;
	}

	public virtual float GetBestTime(string _name)
	{
		int hashCode = _name.GetHashCode();
		for (int i = 0; i < NB_LEADERBOARDS; i++)
		{
			if (LeaderBoards[i].nLevelNameHashCode == hashCode)
			{
				// Returns the smaller of best time and latest time: best 48.2 and time 51.0 give
				// 48.2, while an unset best of 0 gives 0.
				return (LeaderBoards[i].fBestTime < LeaderBoards[i].fTime) ? LeaderBoards[i].fBestTime : LeaderBoards[i].fTime;
			}
		}
		return 0f;
	}

	public virtual void SetRank(string _name, int _rank)
	{
		// Matches by leaderboard ID, not level name, and keeps looping, so every entry with that
		// hash is updated.
		int hashCode = _name.GetHashCode();
		for (int i = 0; i < NB_LEADERBOARDS; i++)
		{
			if (LeaderBoards[i].nLeaderboardNameHashCode == hashCode)
			{
				LeaderBoards[i].nRank = _rank;
				LeaderBoards[i].bRankDirty = false;
				Debug.Log("RANK SET --- " + LeaderBoards[i].sLevelName);
			}
		}
	}

	public virtual void SetTime(string _name, float _time)
	{
		int hashCode = _name.GetHashCode();
		for (int i = 0; i < NB_LEADERBOARDS; i++)
		{
			if (LeaderBoards[i].nLeaderboardNameHashCode == hashCode)
			{
				LeaderBoards[i].fTime = _time;
				LeaderBoards[i].bTimeDirty = false;
				Debug.Log("TIME SET --- " + LeaderBoards[i].sLevelName);
				// The local time is stored in seconds under "<level name> Time"; an absent key
				// reads as 0, making savedMillis 0 and skipping submission.
				int savedMillis = Mathf.RoundToInt(PlayerPrefs.GetFloat(LeaderBoards[i].sLevelName + " Time") * 1000f);
				int onlineMillis = Mathf.RoundToInt(LeaderBoards[i].fTime * 1000f);
				// Uploads the local time when it is faster: saved 45.123 s gives 45123 ms, online
				// 47.5 s gives 47500 ms, and 47500 > 45123 submits 45123.
				if (savedMillis > 0 && onlineMillis > savedMillis)
				{
					Prime31.PlayGameServices.submitScore(LeaderBoards[i].sLeaderboardName, savedMillis, string.Empty);
					Debug.Log("LEADERBOARD MGR: " + onlineMillis + "   SAVED TIME: " + savedMillis);
				}
			}
		}
	}

	public virtual void SetBestTime(string _name, float _time)
	{
		int hashCode = _name.GetHashCode();
		for (int i = 0; i < NB_LEADERBOARDS; i++)
		{
			if (LeaderBoards[i].nLeaderboardNameHashCode == hashCode)
			{
				LeaderBoards[i].fBestTime = _time;
				LeaderBoards[i].bBestTimeDirty = false;
				Debug.Log("BEST TIME SET --- " + LeaderBoards[i].sLevelName);
			}
		}
	}

	public virtual void Authenticate()
	{
		// Already authenticated: only logs and skips the sign-in attempt.
		if (Authenticated)
		{
			Debug.Log("GOOGLE PLAY SERVICES ------ AUTHENTICATED!!!");
			return;
		}
		Prime31.PlayGameServices.attemptSilentAuthentication();
		// On iPhone, clearing the flag lets the next Update request all boards again once signed
		// in.
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			RequestedData = false;
		}
	}

	public virtual void SetAuthenticated(bool _bAuthenticated)
	{
		Authenticated = _bAuthenticated;
		// Fetches at once on sign-in instead of waiting for Update; false only clears the flag.
		if (Authenticated)
		{
			RetrieveAllLeaderBoardData();
		}
	}

	public virtual bool IsSignedIn()
	{
		return Authenticated;
	}

	public virtual void Update()
	{
		// Past 600 s the flag is cleared, so the signed-in check below requests everything again.
		fTimeElapsedSinceLastUpdate += Time.deltaTime;
		if (fTimeElapsedSinceLastUpdate > REFRESH_LEADERBOARD_TIME)
		{
			RequestedData = false;
			fTimeElapsedSinceLastUpdate = 0f;
		}
		// Checks the plugin's own sign-in state, not Authenticated, so fetching happens even if
		// SetAuthenticated was never called.
		if (Prime31.PlayGameServices.isSignedIn() && !RequestedData)
		{
			RetrieveAllLeaderBoardData();
		}
	}

	public virtual void RetrieveAllLeaderBoardData()
	{
		Debug.Log("RETRIEVE ALL LIEDERBOARD DATA");
		for (int i = 0; i < NB_LEADERBOARDS; i++)
		{
			// Two all-time requests per board, 44 in all: the player's own score and the board's
			// scores.
			Prime31.PlayGameServices.loadCurrentPlayerLeaderboardScore(LeaderBoards[i].sLeaderboardName, Prime31.GPGLeaderboardTimeScope.AllTime, false);
			Prime31.PlayGameServices.loadScoresForLeaderboard(LeaderBoards[i].sLeaderboardName, Prime31.GPGLeaderboardTimeScope.AllTime, false, false);
		}
		// Marking the batch requested and zeroing the timer stops Update from repeating it every
		// frame.
		RequestedData = true;
		fTimeElapsedSinceLastUpdate = 0f;
	}

	/// <summary>
	/// Requests one board by leaderboard ID without touching RequestedData or the refresh timer.
	/// </summary>
	public virtual void RetrieveLeaderBoardData(string _leaderboardName)
	{
		Prime31.PlayGameServices.loadCurrentPlayerLeaderboardScore(_leaderboardName, Prime31.GPGLeaderboardTimeScope.AllTime, false);
		Prime31.PlayGameServices.loadScoresForLeaderboard(_leaderboardName, Prime31.GPGLeaderboardTimeScope.AllTime, false, false);
	}
}
