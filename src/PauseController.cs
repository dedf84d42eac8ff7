/*
 * Freezes the game by setting Time.timeScale to 0 and restores the saved scale on UnPause. The
 * flag guards keep a repeated Pause from saving 0 as the scale to restore.
 */
using UnityEngine;

public class PauseController : MonoBehaviour {

	private bool isPause = false;
	private float savedTimeScale = 0.0F;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Pause() {
		if (isPause) {
			return;
		}

		isPause = true;
		savedTimeScale = Time.timeScale;
		Time.timeScale = 0.0F;
	}

	public void UnPause() {
		if (!isPause) {
			return;
		}

		isPause = false;
		Time.timeScale = savedTimeScale;
	}

	public bool IsPause() {
		return isPause;
	}
}
