// A plain stand-in for the FentaNor overlay SDK, which is not rebuilt.

/// <summary>
/// Prints each call it gets and keeps the last score posted. The overlay's calls back into the game come from the host.
/// </summary>
public static class FentaNorUnity
{
	/// <summary>The last score posted.</summary>
	public static double LastScore;

	public static void Init(string pGameId, string pGameSecret)
	{
		Print("Init " + pGameId + " " + pGameSecret);
	}

	public static void Show()
	{
		Print("Show");
	}

	public static void GameStarted()
	{
		Print("GameStarted");
	}

	public static void PostScore(double pScore)
	{
		LastScore = pScore;
		Print("PostScore " + pScore.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}

	public static void DeInit()
	{
		Print("DeInit");
	}

	private static void Print(string pText)
	{
		if (UnityEngine.EngineHost.Log != null)
			UnityEngine.EngineHost.Log("[overlay] " + pText);
	}
}
