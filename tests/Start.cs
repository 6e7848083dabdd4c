using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	// Each test starts the game from the host with an empty streaming-assets folder of its own.
	public abstract class GameTest
	{
		protected readonly string assets = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

		protected GameTest()
		{
			Host.Start(assets);
		}

		protected string Projects { get { return Path.Combine(assets, "NewProjectSystem"); } }

		// The project files under NewProjectSystem, as folder/file, in name order.
		protected string[] Disk()
		{
			return Directory.GetFiles(Projects, "*.json", SearchOption.AllDirectories).Select(f => f.Substring(Projects.Length + 1)).OrderBy(f => f).ToArray();
		}

		// Input lines of the start, each of which must find what it names.
		protected static void Do(params string[] lines)
		{
			foreach (string line in lines) Assert.Null(Host.Do(line));
		}
	}
}
