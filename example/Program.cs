using System;
using System.IO;
using UnityEngine;

// Starts the game as the Unity player would (the second argument names the runner's own script, the third the asset server), prints the screen as text after each input line and reads the next.
public static class Program
{
	public static int Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "StreamingAssets"), args.Length > 1 ? args[1] : "");
		if (args.Length > 2) Host.AssetServer(args[2]);
		Print();
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			string problem = Host.Do(line);
			if (problem != null) Console.WriteLine(problem);
			Print();
		}
		return 0;
	}

	static void Print()
	{
		Console.WriteLine("== " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + " ==");
		foreach (string s in Host.Screen()) Console.WriteLine("  " + s);
	}
}
