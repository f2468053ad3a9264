// The host's part (what Unity's player would do): the console program that starts the game and feeds it typed commands.
using System;

public static class Program
{
	/// <summary>dotnet run --project example [-- PREFS_FILE]: one command a line on standard input until it ends.</summary>
	public static void Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : null);
		string lLine;
		while ((lLine = Console.ReadLine()) != null) { Host.Execute(lLine); }
	}
}
