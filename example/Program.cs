using System;
using UnityEngine;

/// <summary>Reads commands from standard input until it ends, then saves the preferences, as the engine does on quit.</summary>
public static class Program
{
	public static void Main()
	{
		Host.Start();
		string line;
		while ((line = Console.ReadLine()) != null) {
			if (line.Trim() == "")
				continue;
			string answer = Host.Run(line);
			if (answer != "")
				Console.WriteLine(answer);
		}
		PlayerPrefs.Save();
	}
}
