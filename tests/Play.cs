// Test helper: starts the game through the host's own Start and commands, and keeps what it printed.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	/// <summary>From the top menu into a normal game, the power-up selector open and the first ball ready.</summary>
	public static readonly string[] IntoGame = { "wait 3", "tap Normal Mode", "wait 1", "tap Enter", "wait 1", "tap 5_Play", "wait 3" };

	public static readonly List<string> Lines = new List<string>();

	/// <summary>A fresh start (PlayerPrefs in pPrefsFile unless null, billing unpaid), then the commands.</summary>
	public static void Start(string pPrefsFile, params string[] pCommands)
	{
		Lines.Clear();
		EngineHost.Log = Lines.Add;
		PlatformPlugin.BillingAnswer = "false";
		Host.Start(pPrefsFile);
		Run(pCommands);
	}

	public static void Run(params string[] pCommands)
	{
		foreach (string lCommand in pCommands) { Host.Execute(lCommand); }
	}

	/// <summary>One ball thrown up the lane into pHole, then time for the next ball.</summary>
	public static void Throw(string pHole)
	{
		Run("swipe 300 0.3", "hit Breaker", "enter " + pHole, "wait 3");
	}

	/// <summary>The text of the active GUIText or TextMesh named pName, or null.</summary>
	public static string Text(string pName)
	{
		GameObject lObject = GameObject.Find(pName);
		if (lObject == null) { return null; }
		if (lObject.GetComponent<GUIText>() != null) { return lObject.GetComponent<GUIText>().text; }
		return lObject.GetComponent<TextMesh>() == null ? null : lObject.GetComponent<TextMesh>().text;
	}

	/// <summary>The name of pManager's open screen, or null.</summary>
	public static string Screen(ScreenManager pManager)
	{
		return pManager.mcurGUIItemsManager == null ? null : pManager.mcurGUIItemsManager.name;
	}

	public static bool Printed(string pLine) { return Lines.Contains(pLine); }

	public static bool Active(string pName) { return GameObject.Find(pName) != null; }
}
