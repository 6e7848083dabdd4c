using System;
using System.IO;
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

		// Input lines of the start, each of which must find what it names.
		protected static void Do(params string[] lines)
		{
			foreach (string line in lines) Assert.Null(Host.Do(line));
		}
	}
}
