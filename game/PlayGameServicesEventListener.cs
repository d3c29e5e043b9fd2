using System.Collections.Generic;
using UnityEngine;
using Prime31;

// Passes Play Games' sign-in and leaderboard answers to LeaderBoardManagerScript; started with the program, it lives across scenes.
public class PlayGameServicesEventListener
{
	private static PlayGameServicesEventListener Instance;

	// Seconds given to a board where the player has no score yet: slower than any saved time, so SetTime submits it.
	private const float NO_SCORE_TIME = 2000000f;

	private PlayGameServicesEventListener()
	{
		PlayGameServicesManager.signedInEvent += SignedIn;
		PlayGameServicesManager.playerScoreLoadedEvent += PlayerScoreLoaded;
		PlayGameServicesManager.scoresLoadedEvent += ScoresLoaded;
	}

	public static PlayGameServicesEventListener GetInstance()
	{
		if(Instance == null)
		{
			Instance = new PlayGameServicesEventListener();
		}
		return Instance;
	}

	public virtual void SignedIn()
	{
		LeaderBoardManagerScript.GetInstance().SetAuthenticated(true);
	}

	// Scores are milliseconds; rank 0: the player has no score on that board.
	public virtual void PlayerScoreLoaded(string _board, int _rank, int _score)
	{
		LeaderBoardManagerScript.GetInstance().SetRank(_board, _rank);
		LeaderBoardManagerScript.GetInstance().SetTime(_board, _rank > 0 ? _score / 1000f : NO_SCORE_TIME);
		if(_rank > 0 && _board == LeaderBoardManagerScript.GetInstance().GetLeaderboardDataFromLevelName("WorldTourEvent").sLeaderboardName)
			WorldTourManagerScript.GetInstance().SetWorldTourRanking(_rank);
	}

	public virtual void ScoresLoaded(string _board, List<int> _scores)
	{
		if(_scores.Count > 0)
			LeaderBoardManagerScript.GetInstance().SetBestTime(_board, _scores[0] / 1000f);
	}
}
