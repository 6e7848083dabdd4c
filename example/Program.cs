using System;
using System.IO;
using UnityEngine;

// Starts the game as the Unity player would (on the asset server of the second argument, if any), prints the screen as text after each input line and reads the next.
public static class Program
{
	public static int Main(string[] args)
	{
		Host.Start(args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "StreamingAssets"));
		if (args.Length > 1) Host.AssetServer(args[1]);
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
