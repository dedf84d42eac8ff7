/*
 * Static access to player settings kept in PlayerPrefs; each setter saves at once. The two counter
 * fields live only in memory and restart at 0 each launch.
 */
using UnityEngine;

using System;

public class PlayerData {

	public static int runGameCount = 0;
	public static int showResultCount = 0;

	public static string GetCurrentScene() {
		return PlayerPrefs.GetString("CurrentScene", "Main");
	}
	
	public static void SetCurrentScene(string scene) {
		PlayerPrefs.SetString("CurrentScene", scene);
		PlayerPrefs.Save();
	}

	public static int GetBestResult() {
		return PlayerPrefs.GetInt("BestResult", 0);
	}
	
	public static void SetBestResult(int val) {
		PlayerPrefs.SetInt("BestResult", val);
		PlayerPrefs.Save();
	}

	public static string GetLastRunGameTime() {
		// Defaults to the current time, so with no stored value the time since the last run is
		// zero or less.
		return PlayerPrefs.GetString("LastRunGameTime", System.DateTime.Now.ToString());
	}
	
	public static void SetLastRunGameTime(string val) {
		PlayerPrefs.SetString("LastRunGameTime", val);
		PlayerPrefs.Save();
	}

	public static int GetDaysInARow() {
		return PlayerPrefs.GetInt("DaysInARow", 0);
	}
	
	public static void SetDaysInARow(int val) {
		PlayerPrefs.SetInt("DaysInARow", val);
		PlayerPrefs.Save();
	}
}
