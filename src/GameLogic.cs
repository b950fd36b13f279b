using System;
using UnityEngine;

/// <summary>
/// The level being played: moves left, score and how it ends. The component of the game scene
/// registers itself as The.gameLogic.
/// </summary>
public class GameLogic : MonoBehaviour
{
	public int LeftMoves;

	public bool gameFinished;

	public Score score = new Score();

	/// <summary>
	/// The level a developer game replays; null outside GameKind.Dev.
	/// </summary>
	public LevelConfig DevLevel;

	private void Awake()
	{
		The.gameLogic = this;
		// The scene plays the level that ScenesLogic loaded it for, whatever the kind of game.
		The.level = The.nextLevel;
	}

	private void OnDestroy()
	{
		if (The.gameLogic == this)
		{
			The.gameLogic = null;
		}
	}

	/// <summary>
	/// The better of this game's score and the level's saved best score.
	/// </summary>
	public long GetLeaderboardScores()
	{
		long best = (The.level != null) ? ProgressLogic.GetLevelScores(The.level.Campaign, The.level.Index) : 0;
		return Math.Max(this.score.GetValue(), best);
	}

	/// <summary>
	/// Ends the level as lost: counts the failure, takes a life unless the account is premium and
	/// shows the lost-life popup, whose close leads on to onClose. A finished game only runs onClose.
	/// </summary>
	public void Lose(LostCondition lostCondition, Action onClose)
	{
		if (this.gameFinished)
		{
			if (onClose != null)
			{
				onClose();
			}
			return;
		}
		this.gameFinished = true;
		Debug.Log("Level lost: " + lostCondition);
		if (The.level != null)
		{
			ProgressLogic.GetLevelProgress(The.level.Campaign, The.level.Index).TimesFailed++;
		}
		if (!Wealth.IsPremiumAccount())
		{
			Wealth.TakeLife();
		}
		Saves.SaveProgress();
		LiveLostPopup.ShowPopup(lostCondition, onClose);
	}
}
