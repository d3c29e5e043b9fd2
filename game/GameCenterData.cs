/*
 * Serializable leaderboard records: a rank and best time for one board, plus an untyped
 * UnityScript array that holds friend entries.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class GameCenterFriendData
{
	public string m_sAlias;

	public string m_sPlayerID;

	public int m_nRanking;

	public float m_fBestTime;
}

[Serializable]
public class GameCenterLeaderboardData
{
	public int m_nRanking;

	public float m_fBestTime;

	public UnityScript.Lang.Array m_aFriends;

	public GameCenterLeaderboardData()
	{
		m_aFriends = new UnityScript.Lang.Array();
	}
}
