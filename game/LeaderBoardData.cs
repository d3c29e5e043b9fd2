/*
 * Cached state for one leaderboard: names, their hash codes, rank, times and per-value dirty
 * flags.
 */
using System;

[Serializable]
public class LeaderBoardData
{
	public string sLevelName;

	public string sLeaderboardName;

	public int nRank;

	public float fTime;

	public float fBestTime;

	public bool bRankDirty;

	public bool bTimeDirty;

	public bool bBestTimeDirty;

	public int nLevelNameHashCode;

	public int nLeaderboardNameHashCode;
}
