using UnityEngine;

public class MainHUD : MonoBehaviour {

	public UIButton soundOn;
	public UIButton soundOff;

	// Use this for initialization
	void Start () {
		if (soundOn == null || soundOff == null) {
			throw new System.Exception("MainHUD: not all initialize!");
		}

		// The string is written with DateTime.Now.ToString and parsed in the same culture. On
		// first run the default is now, so the span is negative and the count stays 0.
		System.DateTime lastRunGameTime = System.DateTime.Parse(PlayerData.GetLastRunGameTime());
		System.TimeSpan timeSpan = System.DateTime.Today - lastRunGameTime;
		// Counts only if the last run was yesterday; a run on an earlier day breaks the streak. A
		// last run yesterday at 23:00 gives 1 hour, so it counts. Same-day runs give a negative span.
		if (timeSpan.Ticks > 0 && timeSpan.Ticks <= System.TimeSpan.TicksPerDay) {
			PlayerData.SetDaysInARow(PlayerData.GetDaysInARow() + 1);
		}
		else if (timeSpan.Ticks > System.TimeSpan.TicksPerDay) {
			PlayerData.SetDaysInARow(0);
		}

		PlayerData.SetLastRunGameTime(System.DateTime.Now.ToString());

		// Achievements unlock only on the exact counts 1, 4 and 9.
		switch (PlayerData.GetDaysInARow()) {
		case 1:
			SocialController.Instance.UnlockEveryDaysPlayerAchivement();
			break;
		case 4:
			SocialController.Instance.UnlockEveryDaysPlayer2Achivement();
			break;
		case 9:
			SocialController.Instance.UnlockEveryDaysPlayer3Achivement();
			break;
		}

		if (AudioListener.volume > 0.0F) {
			NGUI_SoundOn();
		}
		else {
			NGUI_SoundOff();
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void NGUI_StartGame()
	{
		PlayerData.SetCurrentScene("Game");
		Application.LoadLevel("Loading");
	}

	public void NGUI_ShowAchivement()
	{
		SocialController.Instance.ShowAchivement();
	}

	public void NGUI_ShowLeaderboard()
	{
		SocialController.Instance.ShowLeaderboard();
	}

	public void NGUI_ShowScoresLeaderboard()
	{
		SocialController.Instance.ShowScoresLeaderboard();
	}

	public void NGUI_SoundOn() {
		soundOn.gameObject.SetActive(false);
		soundOff.gameObject.SetActive(true);
		AudioListener.volume = 1;
	}

	public void NGUI_SoundOff() {
		soundOn.gameObject.SetActive(true);
		soundOff.gameObject.SetActive(false);
		AudioListener.volume = 0;
	}

	public void NGUI_Quit()
	{
		Application.Quit();
	}
}
