/*
 * Helpers the test classes share to open scenes, find objects, capture printed output and sign in
 * to the Play Games platform.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>Starts each test from a fresh engine, cleared PlayerPrefs and new plug-in controllers.</summary>
public static class Play
{
	public static void Open(string scene)
	{
		PlayerPrefs.DeleteAll();
		foreach (Type type in new[] { typeof(GoogleAdMobController), typeof(GoogleAnalyticsController), typeof(SocialController) })
			type.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		// The run and result counters are static fields, set back by hand.
		PlayerData.runGameCount = 0;
		PlayerData.showResultCount = 0;
		Program.Open(scene);
	}

	public static T Find<T>() where T : Component
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	/// <summary>What the action prints.</summary>
	public static string Output(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	public static GooglePlayGames.PlayGamesPlatform SignIn()
	{
		SocialController.Instance.Initialize(false);
		// The cast holds only if Initialize has made PlayGamesPlatform the active platform.
		return (GooglePlayGames.PlayGamesPlatform)Social.Active;
	}

	public static bool Shown(string button)
	{
		return Array.Exists(UnityEngine.Object.FindObjectsOfType<UIButton>(), b => b.gameObject.name == button);
	}
}
