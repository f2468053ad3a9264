// The host's part (what Unity's player would do): starts the game, runs the frames and carries out typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starts the game on the engine stand-in and runs one command line at a time (see Usage). Every line it prints
/// goes through EngineHost.Log.
/// </summary>
public static class Host
{
	public const string Usage = "commands: wait S | tap NAME | key escape | swipe PIXELS SECONDS | hit NAME | enter NAME [BALL] | sdk MESSAGE [ARG] | show";

	/// <summary>A fresh engine with the four scenes, PlayerPrefs in pPrefsFile (unless null), scene 0 loaded by one frame.</summary>
	public static void Start(string pPrefsFile)
	{
		EngineHost.Reset();
		Rig.ResetGameStatics();
		Scenes.Register();
		if (pPrefsFile != null) { PlayerPrefs.UseFile(pPrefsFile); }
		Application.LoadLevel(0);
		Frame();
	}

	/// <summary>Prints "> LINE" and runs it; a script's exception is printed and the host goes on.</summary>
	public static void Execute(string pLine)
	{
		string lLine = pLine == null ? string.Empty : pLine.Trim();
		if (lLine.Length == 0) { return; }
		Log("> " + lLine);
		int liSpace = lLine.IndexOf(' ');
		string lCommand = liSpace < 0 ? lLine : lLine.Substring(0, liSpace);
		string lArgs = liSpace < 0 ? string.Empty : lLine.Substring(liSpace + 1).Trim();
		string[] lParts = lArgs.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		float lfA, lfB;
		try
		{
			switch (lCommand)
			{
				case "wait": if (lParts.Length == 1 && Number(lParts[0], out lfA)) { Frames(Seconds(lfA)); return; } break;
				case "tap": if (lArgs.Length > 0) { Tap(lArgs); return; } break;
				case "key": if (lArgs == "escape") { Input.PressKey(KeyCode.Escape); Frame(); return; } break;
				case "swipe": if (lParts.Length == 2 && Number(lParts[0], out lfA) && Number(lParts[1], out lfB)) { Swipe(lfA, Seconds(lfB)); return; } break;
				case "hit": if (lArgs.Length > 0) { Hit(lArgs); return; } break;
				case "enter": if (lParts.Length == 1 || lParts.Length == 2) { Enter(lParts[0], lParts.Length == 2 ? lParts[1] : null); return; } break;
				case "sdk": if (lParts.Length >= 1) { Sdk(lParts[0], lParts.Length > 1 ? lArgs.Substring(lParts[0].Length).Trim() : string.Empty); return; } break;
				case "show": Show(); return;
			}
			Log(Usage);
		}
		catch (Exception lException) { Error(lException); }
	}

	/// <summary>Prints a script's exception: "[error] TYPE: MESSAGE at PLACE".</summary>
	private static void Error(Exception pException)
	{
		while (pException is TargetInvocationException && pException.InnerException != null) { pException = pException.InnerException; }
		string lTrace = pException.StackTrace == null ? string.Empty : pException.StackTrace.Split('\n')[0].Trim();
		Log("[error] " + pException.GetType().Name + ": " + pException.Message + " " + lTrace);
	}

	/// <summary>One frame; a script's exception is printed and the next frame goes on, as Unity's player does.</summary>
	private static void Frame()
	{
		try { EngineHost.Frame(); }
		catch (Exception lException) { Error(lException); }
	}

	private static void Log(string pText) { if (EngineHost.Log != null) { EngineHost.Log(pText); } }

	private static bool Number(string pText, out float pValue)
	{
		return float.TryParse(pText, NumberStyles.Float, CultureInfo.InvariantCulture, out pValue) && pValue >= 0f;
	}

	/// <summary>Seconds as frames at 60 a second (at least one).</summary>
	private static int Seconds(float pSeconds)
	{
		return Math.Max(1, (int)Math.Round(pSeconds * 60f));
	}

	private static void Frames(int pCount)
	{
		for (int i = 0; i < pCount; i++) { Frame(); }
	}

	/// <summary>The active scene objects named pName, latest last.</summary>
	private static List<GameObject> Active(string pName)
	{
		List<GameObject> lFound = new List<GameObject>();
		foreach (GameObject lObject in EngineHost.SceneObjects)
		{
			if (lObject != null && lObject.activeInHierarchy && (pName == null || lObject.name == pName)) { lFound.Add(lObject); }
		}
		return lFound;
	}

	private static GameObject Ball()
	{
		return InputManager.instance != null ? InputManager.instance.GetBall() : null;
	}

	/// <summary>Presses one frame and releases one frame at pPoint.</summary>
	private static void Press(Vector3 pPoint)
	{
		Input.mousePosition = pPoint;
		Input.SetMouseButton(true);
		Frame();
		Input.SetMouseButton(false);
		Frame();
	}

	/// <summary>Taps the latest active object pName: a GUITexture at its rectangle's center, else its collider where the main camera sees it.</summary>
	private static void Tap(string pName)
	{
		List<GameObject> lFound = Active(pName);
		for (int i = lFound.Count - 1; i >= 0; i--)
		{
			GUITexture lTexture = lFound[i].GetComponent<GUITexture>();
			if (lTexture == null || !lTexture.enabled) { continue; }
			Vector3 lPosition = lTexture.transform.position;
			Rect lInset = lTexture.pixelInset;
			Press(new Vector3(lPosition.x * Screen.width + lInset.x + lInset.width / 2f, lPosition.y * Screen.height + lInset.y + lInset.height / 2f, 0f));
			return;
		}
		for (int i = lFound.Count - 1; i >= 0; i--)
		{
			if (lFound[i].GetComponent<Collider>() == null || Camera.main == null) { continue; }
			Vector3 lPoint = Camera.main.WorldToScreenPoint(lFound[i].transform.position);
			Press(new Vector3(lPoint.x, lPoint.y, 0f));
			return;
		}
		Log("[host] nothing to tap named " + pName);
	}

	/// <summary>A throw: press on the ball, move the pointer up pPixels over pFrames frames, release.</summary>
	private static void Swipe(float pPixels, int pFrames)
	{
		GameObject lBall = Ball();
		if (lBall == null || Camera.main == null) { Log("[host] no ball to swipe"); return; }
		Vector3 lPoint = Camera.main.WorldToScreenPoint(lBall.transform.position);
		lPoint.z = 0f;
		Input.mousePosition = lPoint;
		Input.SetMouseButton(true);
		Frame();
		for (int i = 0; i < pFrames; i++)
		{
			lPoint.y += pPixels / pFrames;
			Input.mousePosition = lPoint;
			Frame();
		}
		Input.SetMouseButton(false);
		Frame();
	}

	/// <summary>The ball touches the active collider pName (OnCollisionEnter, a physics step), then a frame.</summary>
	private static void Hit(string pName)
	{
		GameObject lBall = Ball();
		Collider lCollider = null;
		foreach (GameObject lObject in Active(pName))
		{
			if (lObject.GetComponent<Collider>() != null) { lCollider = lObject.GetComponent<Collider>(); }
		}
		if (lBall == null || lCollider == null) { Log("[host] " + (lBall == null ? "no ball" : "no collider named " + pName)); return; }
		lBall.SendMessage("OnCollisionEnter", new Collision(lCollider));
		EngineHost.EndPhysicsStep();
		Frame();
	}

	/// <summary>The ball (or the object pBall) enters every active trigger named pName, combo triggers first (a physics
	/// step); then a frame.</summary>
	private static void Enter(string pName, string pBall)
	{
		GameObject lBall = Ball();
		if (pBall != null)
		{
			List<GameObject> lBalls = Active(pBall);
			lBall = lBalls.Count > 0 ? lBalls[lBalls.Count - 1] : null;
		}
		List<Collider> lTriggers = new List<Collider>();
		foreach (GameObject lObject in Active(pName))
		{
			Collider lCollider = lObject.GetComponent<Collider>();
			if (lCollider == null || !lCollider.enabled || !lCollider.isTrigger) { continue; }
			if (lObject.tag == "comboObj") { lTriggers.Insert(0, lCollider); } else { lTriggers.Add(lCollider); }
		}
		if (lBall == null || lTriggers.Count == 0) { Log("[host] " + (lBall == null ? "no ball" : "no trigger named " + pName)); return; }
		foreach (Collider lTrigger in lTriggers) { lBall.SendMessage("OnTriggerEnter", lTrigger); }
		EngineHost.EndPhysicsStep();
		Frame();
	}

	/// <summary>The overlay SDK calls FentaNorHandler: pMessage by SendMessage, FentaNorError with pArg.</summary>
	private static void Sdk(string pMessage, string pArg)
	{
		if (FentaNorHandler.Instance == null) { Log("[host] no FentaNorHandler"); return; }
		if (pMessage == "FentaNorError") { FentaNorHandler.Instance.SendMessage(pMessage, pArg); }
		else { FentaNorHandler.Instance.SendMessage(pMessage); }
	}

	/// <summary>Prints the screens open, the input state, every active text, every active button and any combo.</summary>
	private static void Show()
	{
		List<GameObject> lObjects = Active(null);
		List<string> lScreens = new List<string>(), lTexts = new List<string>(), lButtons = new List<string>(), lCombos = new List<string>();
		foreach (GameObject lObject in lObjects)
		{
			ScreenManager lManager = lObject.GetComponent<ScreenManager>();
			if (lManager != null) { lScreens.Add(lObject.name + ": " + (lManager.mcurGUIItemsManager != null ? lManager.mcurGUIItemsManager.name : "-")); }
			GUIText lText = lObject.GetComponent<GUIText>();
			if (lText != null && lText.enabled) { lTexts.Add(lObject.name + ": " + lText.text); }
			TextMesh lMesh = lObject.GetComponent<TextMesh>();
			if (lMesh != null) { lTexts.Add(lObject.name + ": " + lMesh.text); }
			GUIItemButton lButton = lObject.GetComponent<GUIItemButton>();
			if (lButton != null) { lButtons.Add(lObject.name + (Disabled(lButton) ? " (disabled)" : string.Empty)); }
			ComboObject lCombo = lObject.GetComponent<ComboObject>();
			if (lCombo != null) { lCombos.Add(lObject.name + ": " + lCombo._ecomboType + " " + lCombo._ivalueToIncrease); }
		}
		Log("[screens] " + (lScreens.Count > 0 ? string.Join(", ", lScreens) : "-"));
		if (InputManager.instance != null && InputManager.instance.enabled)
		{
			GameObject lBall = Ball();
			Log("[input] " + InputManager.instance.GetInputStatus() + (lBall == null ? ", no ball"
				: ", ball at " + lBall.transform.position + ", velocity " + lBall.GetComponent<Rigidbody>().velocity));
		}
		foreach (string lText in lTexts) { Log("[text] " + lText); }
		Log("[buttons] " + string.Join(", ", lButtons));
		foreach (string lCombo in lCombos) { Log("[combo] " + lCombo); }
	}

	/// <summary>Off for taps: setDisabled(true), the button or its GUITexture disabled, or its screen's input off.</summary>
	private static bool Disabled(GUIItemButton pButton)
	{
		FieldInfo lFlag = typeof(GUIItemButton).GetField("mbDisabled", BindingFlags.NonPublic | BindingFlags.Instance);
		GUITexture lTexture = pButton.GetComponent<GUITexture>();
		return !pButton.enabled || lTexture == null || !lTexture.enabled || (lFlag != null && (bool)lFlag.GetValue(pButton))
			|| (pButton.ItemsManager != null && !pButton.ItemsManager.IsInputEnabled);
	}
}
