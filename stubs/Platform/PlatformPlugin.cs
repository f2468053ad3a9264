// A plain stand-in for the device's platform plugin (ads, billing, sign-in, analytics, leaderboard, quit), which is not rebuilt.

/// <summary>
/// Prints every request it gets and answers those that carry a callback: billing with BillingAnswer, the rest with "true".
/// </summary>
public static class PlatformPlugin
{
	/// <summary>The answer to billing requests (InAppConsumable, InAppNonConsumable): unpaid unless a test sets "true".</summary>
	public static string BillingAnswer = "false";
	/// <summary>The last background-ads setting: whether full-screen ads may show when the app comes back.</summary>
	public static bool BackGroundAds;

	/// <summary>Prints "[platform] TYPE ID" and, when pAnswer is set, answers at once.</summary>
	public static void Request(string pType, string pId, System.Action<string> pAnswer)
	{
		Print(string.IsNullOrEmpty(pId) ? pType : pType + " " + pId);
		if (pAnswer == null)
			return;
		bool lBilling = pType == "InAppConsumable" || pType == "InAppNonConsumable";
		pAnswer(lBilling ? BillingAnswer : "true");
	}

	/// <summary>Keeps and prints the background-ads setting.</summary>
	public static void SetBackGroundAds(bool pActive)
	{
		BackGroundAds = pActive;
		Print("BackGroundAds " + (pActive ? "true" : "false"));
	}

	private static void Print(string pText)
	{
		if (UnityEngine.EngineHost.Log != null)
			UnityEngine.EngineHost.Log("[platform] " + pText);
	}
}
