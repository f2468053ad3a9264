// Stand-in for the Unity engine (UnityEngine): Input (set by the host) and PlayerPrefs (in memory, optionally in a file).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Escape = 27 }

	/// <summary>Pointer and keys. The host sets mousePosition, SetMouseButton and PressKey between frames.</summary>
	public static class Input
	{
		/// <summary>The pointer in screen pixels.</summary>
		public static Vector3 mousePosition;
		public static bool multiTouchEnabled = true;

		private static bool sPendingButton, sButton, sLastButton;
		private static Vector3 sLastMouse;
		private static Vector2 sAxis;
		private static readonly HashSet<KeyCode> sPendingKeys = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> sKeysDown = new HashSet<KeyCode>();

		/// <summary>Host: holds the (left) button state from the next frame on.</summary>
		public static void SetMouseButton(bool pPressed) { sPendingButton = pPressed; }
		/// <summary>Host: GetKeyDown(pKey) is true during the next frame only.</summary>
		public static void PressKey(KeyCode pKey) { sPendingKeys.Add(pKey); }

		public static bool GetMouseButton(int pButton) { return pButton == 0 && sButton; }
		public static bool GetMouseButtonDown(int pButton) { return pButton == 0 && sButton && !sLastButton; }
		public static bool GetMouseButtonUp(int pButton) { return pButton == 0 && !sButton && sLastButton; }
		public static bool GetKeyDown(KeyCode pKey) { return sKeysDown.Contains(pKey); }

		/// <summary>"Mouse X" / "Mouse Y": the pointer's motion since the previous frame, in pixels * 0.1.</summary>
		public static float GetAxis(string pName)
		{
			return pName == "Mouse X" ? sAxis.x : (pName == "Mouse Y" ? sAxis.y : 0f);
		}

		internal static void BeginFrame()
		{
			sLastButton = sButton;
			sButton = sPendingButton;
			sAxis = new Vector2((mousePosition.x - sLastMouse.x) * 0.1f, (mousePosition.y - sLastMouse.y) * 0.1f);
			sLastMouse = mousePosition;
			sKeysDown.Clear();
			sKeysDown.UnionWith(sPendingKeys);
			sPendingKeys.Clear();
		}

		internal static void Reset()
		{
			mousePosition = Vector3.zero; multiTouchEnabled = true;
			sPendingButton = sButton = sLastButton = false;
			sLastMouse = Vector3.zero; sAxis = Vector2.zero;
			sPendingKeys.Clear(); sKeysDown.Clear();
		}
	}

	/// <summary>Saved settings: in memory; with UseFile, loaded from that file and written on every change.</summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> sValues = new Dictionary<string, object>();
		private static string sFile;

		/// <summary>Host: keeps the prefs in pPath (loaded now if it exists, written on every change).</summary>
		public static void UseFile(string pPath)
		{
			sFile = pPath;
			sValues.Clear();
			if (!File.Exists(pPath)) { return; }
			foreach (string lLine in File.ReadAllLines(pPath))
			{
				string[] p = lLine.Split('\t');
				if (p.Length != 3) { continue; }
				string lKey = Unescape(p[1]);
				if (p[0] == "i") { sValues[lKey] = int.Parse(p[2], CultureInfo.InvariantCulture); }
				else if (p[0] == "f") { sValues[lKey] = float.Parse(p[2], CultureInfo.InvariantCulture); }
				else { sValues[lKey] = Unescape(p[2]); }
			}
		}

		public static int GetInt(string pKey, int pDefault = 0) { object v; return sValues.TryGetValue(pKey, out v) && v is int ? (int)v : pDefault; }
		public static float GetFloat(string pKey, float pDefault = 0f) { object v; return sValues.TryGetValue(pKey, out v) && v is float ? (float)v : pDefault; }
		public static string GetString(string pKey, string pDefault = "") { object v; return sValues.TryGetValue(pKey, out v) && v is string ? (string)v : pDefault; }
		public static void SetInt(string pKey, int pValue) { sValues[pKey] = pValue; Save(); }
		public static void SetFloat(string pKey, float pValue) { sValues[pKey] = pValue; Save(); }
		public static void SetString(string pKey, string pValue) { sValues[pKey] = pValue ?? ""; Save(); }

		/// <summary>Writes the file, if one is in use.</summary>
		private static void Save()
		{
			if (sFile == null) { return; }
			var lLines = new List<string>();
			foreach (KeyValuePair<string, object> p in sValues)
			{
				string lType = p.Value is int ? "i" : (p.Value is float ? "f" : "s");
				string lValue = p.Value is float ? ((float)p.Value).ToString("R", CultureInfo.InvariantCulture) : Escape(Convert.ToString(p.Value, CultureInfo.InvariantCulture));
				lLines.Add(lType + "\t" + Escape(p.Key) + "\t" + lValue);
			}
			File.WriteAllLines(sFile, lLines);
		}

		/// <summary>Forgets the values and the file (the file itself is left as it is).</summary>
		internal static void Reset() { sValues.Clear(); sFile = null; }

		private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }

		private static string Unescape(string s)
		{
			var b = new System.Text.StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length) { i++; b.Append(s[i] == 't' ? '\t' : (s[i] == 'n' ? '\n' : s[i])); }
				else { b.Append(s[i]); }
			}
			return b.ToString();
		}
	}
}
