/*
 * Runs the rounds, score and misses. After StartGame, Update counts kickTime, rings and calls the
 * kicker. Gloves and Ball report Catch, Beat or Miss; each of these updates combo, score and the
 * HUD, then uses coroutines to schedule either the next round or the end of the game.
 * currentRound, which Ball reads to scale difficulty, rises on every Restart.
 */
using System;
using System.Collections;
using UnityEngine;

public class GameLogic : MonoBehaviour
{
	public Ball ball;
	public Kicker kicker;
	public Gloves gloves;
	public PauseController pauseController;
	public GameHUD gameHUD;

	public AudioSource ringSound;
	public AudioSource catchSound;
	public AudioSource beatSound;
	public AudioSource missSound;

	public int bountyCatch = 2;
	public int bountyBeat = 1;

	public int missCount = 5;
	public float kickTime = 2f;
	public int maxCombo = 50;
	public float restartTime = 3f;
	public float finishTime = 1.5f;

	private int _combo;

	private bool isStartNextRound;
	private float currentTime;

	public bool isGameStart { get; private set; }
	public int currentRound { get; private set; }
	public int currentMissCount { get; private set; }
	public int currentScore { get; private set; }
	public int bestScore { get; private set; }

	public int Combo
	{
		get { return _combo; }
		// Clamps to maxCombo. Achievements fire whenever the stored value equals 10, 20 or 50.
		private set
		{
			if (value > maxCombo)
				_combo = maxCombo;
			else
				_combo = value;

			switch (_combo)
			{
				case 10:
					SocialController.Instance.UnlockX10ComboAchivement();
					break;

				case 20:
					SocialController.Instance.UnlockX20ComboAchivement();
					break;

				case 50:
					SocialController.Instance.UnlockX50ComboAchivement();
					break;
			}
		}
	}

	void Start ()
	{
		if (ball == null || kicker == null || gloves == null || pauseController == null ||
		    gameHUD == null ||
		    ringSound == null || catchSound == null || beatSound == null || missSound == null)
			throw new Exception("GameLogic: not all initialize!");

		bestScore = PlayerData.GetBestResult();

		isGameStart = false;

		currentRound = 0;

		Combo = 0;

		currentScore = 0;
		currentMissCount = missCount;

		gameHUD.UpdateComboAndResult();
		gameHUD.UpdateMiss();

		// Counts scene starts through PlayerData; the 5th, 20th and 50th start each trigger an
		// achievement.
		PlayerData.runGameCount++;
		switch(PlayerData.runGameCount)
		{
			case 5:
				SocialController.Instance.UnlockNeverGiveUpAchivement();
				break;

			case 20:
				SocialController.Instance.UnlockNeverGiveUp2Achivement();
				break;

			case 50:
				SocialController.Instance.UnlockNeverGiveUp3Achivement();
				break;
		}
	}
	
	void Update ()
	{
		if (!isGameStart)
			return;
		
		if (isStartNextRound)
		{
			// The timer only runs between a round's reset and its kick; the kick clears the flag,
			// so there is one kick per round.
			currentTime += Time.deltaTime;

			if (currentTime > kickTime)
			{
				ringSound.Play();
				kicker.Kick();
				
				currentTime = 0f;
				isStartNextRound = false;
			}
		}
	}

	public void StartGame()
	{
		isGameStart = true;

		isStartNextRound = true;
	}

	public void Miss()
	{
		missSound.Play();

		Combo = 0;
		
		gameHUD.UpdateComboAndResult();

		currentMissCount--;
		gameHUD.UpdateMiss();

		if (currentMissCount <= 0)
			Finish();
		else
			Restart();
	}

	public void Catch()
	{
		catchSound.Play();

		Combo++;
		// Score scales with the combo after it is incremented: with bountyCatch 2, a catch that
		// lifts the combo from 2 to 3 adds 6.
		currentScore += bountyCatch * Combo;
		
		gameHUD.UpdateComboAndResult();
		
		Restart();
	}

	public void Beat()
	{
		beatSound.Play();
		
		Combo++;
		currentScore += bountyBeat * Combo;

		gameHUD.UpdateComboAndResult();
		
		Restart();
	}

	public void Restart( )
	{
		currentRound++;

		// Cancels any pending RestartRound or FinishGame so only one delayed transition runs.
		StopAllCoroutines();
		
		StartCoroutine(RestartRound());
	}

	public void Finish()
	{
		StopAllCoroutines();

		StartCoroutine(FinishGame());
	}

	/// <summary>
	/// Waits restartTime, resets the ball and gloves, then rearms the kick timer that Update
	/// counts.
	/// </summary>
	private IEnumerator RestartRound()
	{
		float time = 0f;

		while(time < restartTime)
		{
			time += Time.deltaTime;
			yield return null;
		}

		ball.Restart();
		gloves.Restart();

		currentTime = 0f;
		isStartNextRound = true;
	}

	private IEnumerator FinishGame()
	{
		float time = 0f;
		
		while(time < finishTime)
		{
			time += Time.deltaTime;
			yield return null;
		}

		FinishImmediately();
	}

	/// <summary>
	/// Stores a new best before posting; the leaderboard always receives bestScore, not
	/// currentScore.
	/// </summary>
	public void FinishImmediately()
	{
		if (currentScore > bestScore)
		{
			bestScore = currentScore;
			PlayerData.SetBestResult(bestScore);
		}

		SocialController.Instance.PostScoreToScoresLeaderbord(bestScore);
		
		gameHUD.ShowResult();
	}
}
