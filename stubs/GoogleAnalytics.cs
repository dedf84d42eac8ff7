// Stand-in for the Google Analytics plug-in's tracker: prints each screen hit instead of sending it.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public string androidTrackingCode;
	public string productName;
	public string bundleIdentifier;
	public string bundleVersion;

	public void LogScreen(string title)
	{
		Console.WriteLine("[analytics] " + androidTrackingCode + " screen: " + title);
	}
}
