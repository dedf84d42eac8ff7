/*
 * Runs the in-game HUD. It updates the score, miss and combo widgets from GameLogic, switches
 * between the game, HUD, pause and result panels, and freezes time through PauseController.
 * Changing views also moves the game camera between a game pose and a tabloid pose, using named
 * iTweenEvent components on that camera. The iTween finish callbacks complete each switch.
 * Arriving at the tabloid pose hands rendering to the MenuGesture tabloid camera. Arriving at the
 * game pose unpauses the game, shows the HUD and starts the game if it has not started yet.
 */
using UnityEngine;

public class GameHUD : MonoBehaviour {

	public GameLogic gameLogic = null;
	public PauseController pauseController = null;

	public GameObject gamePanel = null;
	public GameObject pausePanel = null;
	public GameObject resultPanel = null;
	public GameObject hudPanel = null;

	public UILabel currentScore = null;
	/// <summary>
	/// Miss markers in display order; UpdateMiss shows the first currentMissCount of them.
	/// </summary>
	public GameObject[] missCount = new GameObject[0];
	public UILabel combo = null;
	public UILabel comboCount = null;
	public UITweener comboCountTween = null;
	public UITweener comboPadMove = null;
	/// <summary>
	/// Combo label colour at combo 0; comboMaxColor is reached at gameLogic.maxCombo.
	/// </summary>
	public Color comboMinColor;
	public Color comboMaxColor;

	public UIButton soundOn = null;
	public UIButton soundOff = null;

	public UILabel scoresPause = null;
	public UILabel missCountPause = null;

	public UILabel scoresResult = null;
	public UILabel bestScoresResult = null;

	public Camera gameCamera = null;
	public Camera userCamera = null;
	private MenuGesture menuGesture = null;

	/// <summary>
	/// These must match the event names of iTweenEvent components on gameCamera, since the camera
	/// moves look them up by name.
	/// </summary>
	public string moveToTabloidName = "CameraMoveToTabloid";
	public string rotateToTabloidName = "CameraRotateToTabloid";
	public string moveToGameName = "CameraMoveToGame";
	public string rotateToGameName = "CameraRotateToGame";

	/// <summary>
	/// Interstitial period: with 5, ads show on result screens 1, 5, 10, 15 and so on within one
	/// app session.
	/// </summary>
	public int looseCountBeforeInterstitial = 5;

	// Use this for initialization
	void Start () {
		// Throws at startup if a wired reference is missing, so an incomplete scene setup fails at
		// once instead of at first use.
		if (gameLogic == null || pauseController == null || pausePanel == null || resultPanel == null ||
			hudPanel == null || currentScore == null || combo == null || comboCount == null ||
			comboCountTween == null || comboPadMove == null || scoresResult == null || bestScoresResult == null || 
			soundOn == null || soundOff == null || scoresPause == null || missCountPause == null
			|| gameCamera == null || userCamera == null) {
			throw new System.Exception("GameHUD: not all initialize!");
		}

		// The scene's MenuGesture supplies tabloidCamera, which takes over rendering while the
		// camera sits at the tabloid pose.
		menuGesture = GameObject.FindObjectOfType<MenuGesture>();
		if (menuGesture == null) {
			throw new System.Exception("GameHUD: add MenuGesture!");
		}

		// Mirrors the global AudioListener volume onto the toggle buttons, because the volume
		// carries over from earlier scenes.
		if (AudioListener.volume > 0.0F) {
			NGUI_SoundOn();
		}
		else {
			NGUI_SoundOff();
		}

		// Starts the camera move only; the game itself starts when the tween calls
		// iTween_CameraMoveToGameFinish.
		CameraMoveToGame();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void UpdateMiss() {
		// Example: with 3 markers and currentMissCount 2, markers 0 and 1 are shown and marker 2
		// is hidden.
		for (int i = 0; i < missCount.Length; i++) {
			if (i < gameLogic.currentMissCount)
				missCount[i].SetActive(true);
			else
				missCount[i].SetActive(false);
		}
	}

	public void UpdateComboAndResult() {
		comboCount.text = gameLogic.Combo.ToString();

		// A combo of exactly 1 shows no combo widget and only refreshes the score label.
		if (gameLogic.Combo == 1F) {
			NGUI_ComboCountFinish();
		}
		else if (gameLogic.Combo > 1F) {
			comboPadMove.Play(true);
			comboCountTween.ResetToBeginning();
			comboCountTween.Play(true);
		}
		else {
			// A combo below 1 hides both labels, plays the pad tween backward and refreshes the
			// score.
			combo.gameObject.SetActive(false);
			comboCount.gameObject.SetActive(false);

			comboPadMove.Play(false);
			NGUI_ComboCountFinish();
		}
	}

	public void NGUI_ComboPadFinish() {
		// Matches the guard in UpdateComboAndResult, so the labels are only shown for combos above
		// 1.
		if (gameLogic.Combo <= 1) {
			return;
		}

		combo.gameObject.SetActive(true);
		comboCount.gameObject.SetActive(true);

		// t reduces to Combo / maxCombo; for example, maxCombo 50 and Combo 10 give 0.2.
		// Color.Lerp clamps t, so combos above maxCombo keep comboMaxColor.
		comboCount.color = Color.Lerp(comboMinColor, comboMaxColor, 100F / gameLogic.maxCombo * gameLogic.Combo / 100F); 
		comboCountTween.Play(true);
	}

	public void NGUI_ComboCountFinish() {
		currentScore.text = gameLogic.currentScore.ToString();
	}

	public void NGUI_SoundOn() {
		// The visible button always offers the opposite state: while sound is on, only the "off"
		// button shows.
		soundOn.gameObject.SetActive(false);
		soundOff.gameObject.SetActive(true);
		AudioListener.volume = 1;
	}

	public void NGUI_SoundOff() {
		soundOn.gameObject.SetActive(true);
		soundOff.gameObject.SetActive(false);
		AudioListener.volume = 0;
	}

	public void NGUI_Pause() {
		GoogleAdMobController.Instance.BannerShow();
		// Pause returns early if already paused, but the IsPause check below is true either way,
		// so the panels switch in both cases.
		pauseController.Pause();

		if (pauseController.IsPause()) {
			CameraMoveToTabloid();
			pausePanel.SetActive(true);
			gamePanel.SetActive(false);
			hudPanel.SetActive(false);
			resultPanel.SetActive(false);
			userCamera.enabled = false;
		}

		// The score and miss texts refresh even if the panel switch did not happen.
		scoresPause.text = gameLogic.currentScore.ToString();

		missCountPause.text = string.Empty;
		for (int i = 0; i < gameLogic.currentMissCount; i++) {
			// One marker per miss; for example, 2 misses give "@ @ ".
			missCountPause.text += "@ ";
		}
	}

	public void NGUI_UnPause() {
		// Time is not resumed here; iTween_CameraMoveToGameFinish unpauses once the camera reaches
		// the game pose.
		CameraMoveToGame();

		GoogleAdMobController.Instance.BannerHide();
	}

	public void NGUI_Leave() {
		gameLogic.FinishImmediately();
	}

	public void NGUI_ShowScoresLeaderboard() {
		SocialController.Instance.ShowScoresLeaderboard();
	}

	public void ShowResult() {
		GoogleAnalyticsController.Instance.LogResultScreen();

		// The counter is a static field, so it restarts at 0 with each launch.
		PlayerData.showResultCount++;

		// Example with period 5: results 1, 5 and 10 show an interstitial; results 2, 3, 4 and 6
		// do not.
		if (PlayerData.showResultCount == 1 || PlayerData.showResultCount % looseCountBeforeInterstitial == 0) {
			GoogleAnalyticsController.Instance.LogInterstitialScreen();
			GoogleAdMobController.Instance.InterstitialShow();
		}

		GoogleAdMobController.Instance.BannerShow();
		// Freezes gameplay behind the result screen; NGUI_Restart and NGUI_Exit undo this.
		pauseController.Pause();

		scoresResult.text = gameLogic.currentScore.ToString();
		bestScoresResult.text = gameLogic.bestScore.ToString();

		CameraMoveToTabloid();
		resultPanel.SetActive(true);
		gamePanel.SetActive(false);
		pausePanel.SetActive(false);
		hudPanel.SetActive(false);
		userCamera.enabled = false;
	}

	public void NGUI_Restart() {
		// Time.timeScale is global and outlives the scene, so it must be restored before the
		// reload or the new scene starts frozen.
		pauseController.UnPause();

		GoogleAdMobController.Instance.BannerHide();
		resultPanel.SetActive(false);
		Application.LoadLevel(Application.loadedLevel);
	}

	public void NGUI_Exit() {
		pauseController.UnPause();

		GoogleAdMobController.Instance.BannerHide();
		// The Loading scene reads this value from PlayerData to decide which scene to load.
		PlayerData.SetCurrentScene("Main");
		Application.LoadLevel("Loading");
	}

	private void CameraMoveToTabloid() {
		// Stop unneeded tweens
		iTweenEvent stopGameMove = iTweenEvent.GetEvent(gameCamera.gameObject, moveToGameName);
		// Stops the opposite tweens first so the two moves do not fight over the camera transform.
		stopGameMove.Stop();
		iTweenEvent stopGameRotate = iTweenEvent.GetEvent(gameCamera.gameObject, rotateToGameName);
		stopGameRotate.Stop();
		// Start moving
		iTweenEvent moveTo = iTweenEvent.GetEvent(gameCamera.gameObject, moveToTabloidName);
		moveTo.Play();
		iTweenEvent rotateTo = iTweenEvent.GetEvent(gameCamera.gameObject, rotateToTabloidName);
		rotateTo.Play();
	}

	public void iTween_CameraMoveToTabloidFinish() {
		// Runs when the tabloid tween finishes; until then the game camera keeps rendering the
		// move.
		gameCamera.enabled = false;
		menuGesture.tabloidCamera.enabled = true;
	}

	private void CameraMoveToGame() {
		// Stop unneeded tweens
		iTweenEvent stopGameMove = iTweenEvent.GetEvent(gameCamera.gameObject, moveToTabloidName);
		stopGameMove.Stop();
		iTweenEvent stopGameRotate = iTweenEvent.GetEvent(gameCamera.gameObject, rotateToTabloidName);
		stopGameRotate.Stop();
		// Start moving
		iTweenEvent moveTo = iTweenEvent.GetEvent(gameCamera.gameObject, moveToGameName);
		moveTo.Play();
		iTweenEvent rotateTo = iTweenEvent.GetEvent(gameCamera.gameObject, rotateToGameName);
		rotateTo.Play();

		// The camera handover happens at the start of the move, unlike the tabloid direction; the
		// HUD stays hidden until the move finishes.
		menuGesture.tabloidCamera.enabled = false;
		gameCamera.enabled = true;
		gamePanel.SetActive(true);
		pausePanel.SetActive(false);
		resultPanel.SetActive(false);
		hudPanel.SetActive(false);
		userCamera.enabled = false;
	}

	public void iTween_CameraMoveToGameFinish() {
		// End of the return to the game pose: resumes time, shows the HUD and enables user input.
		pauseController.UnPause();

		hudPanel.SetActive(true);
		userCamera.enabled = true;
		// isGameStart ensures the first arrival starts the game and later unpauses only resume it.
		if (!gameLogic.isGameStart) {
			gameLogic.StartGame();
		}
	}
}
