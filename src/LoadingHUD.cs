/*
 * Loads the scene named in PlayerData additively behind a loading screen while a banner ad shows.
 * Activation is held back until loading nearly ends, plus a delay, and then the loading objects
 * are destroyed.
 */
using UnityEngine;
using System.Collections;

public class LoadingHUD : MonoBehaviour {
	
	public UIButton soundOn = null;
	public UIButton soundOff = null;

	public GameObject[] toRemove = new GameObject[0];

	private AsyncOperation async;

	// Use this for initialization
	IEnumerator Start () {
		if (soundOn == null || soundOff == null) {
			throw new System.Exception("LoadingHUD: not all initialize!");
		}

		GoogleAdMobController.Instance.BannerShow();
		yield return new WaitForSeconds(1.0F);

		string levelName = PlayerData.GetCurrentScene();
		async = Application.LoadLevelAdditiveAsync(levelName);
		async.allowSceneActivation = false;
		// With allowSceneActivation false, Unity holds progress at 0.9 and never sets isDone, so
		// the progress check ends this loop.
		while (!async.isDone && async.progress < 0.9f) { 
			yield return null;
		}

		yield return new WaitForSeconds(3.0F);

		GoogleAdMobController.Instance.BannerHide();

		async.allowSceneActivation = true;

		// The load is additive, so the loading scene's objects would otherwise stay alongside the
		// new scene.
		foreach (GameObject go in toRemove) {
			Destroy(go);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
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
}
