/*
 * Drives the title screen through the host's text commands and checks the active scene, the
 * `GameControl` singleton and the project files on disk. Each test starts from its own empty
 * assets folder. `Do` fails the test when a command can't find its target. Folder and file
 * prefixes such as `00_` and `01_` carry the project and scene order that the list and the
 * duplicate tests check.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
	public class TitleScreenTests : GameTest
	{
		[Fact]
		public void StartLoadsTitleScreenWithPersistentServices()
		{
			GameControl gc = GameControl.instance;
			Assert.Equal("titleScreen", SceneManager.GetActiveScene().name);
			Assert.NotNull(gc.resources);
			Assert.NotNull(gc.sound);
			Assert.NotNull(gc.transition);
			Assert.Contains("resaving all", Debug.log);
			Do("click Create Project", "click New Project/Edit");
			Assert.Equal("projectScreen", SceneManager.GetActiveScene().name);
			// After the scene load to the project screen, the same `GameControl` object must still
			// be the instance.
			Assert.Same(gc, GameControl.instance);
			Assert.Empty(Engine.exceptions);
		}

		[Fact]
		public void ListsSavedProjectsInOrderWithNewProjectButtonLast()
		{
			Do("click Create Project", "click Create Project");
			// Restarting on the same assets folder rebuilds the list from the files written by the
			// two creates.
			Host.Start(assets);
			System.Collections.Generic.List<string> screen = Host.Screen();
			// `InRange` with an upper bound one below the later button's index checks both
			// presence and order; if the later label were missing, `IndexOf` gives -1, the range
			// becomes 0..-2 and the assert fails.
			Assert.InRange(screen.IndexOf("[New Project]"), 0, screen.IndexOf("[New Project 1]") - 1);
			Assert.InRange(screen.IndexOf("[New Project 1]"), 0, screen.IndexOf("[Create Project]") - 1);
			Assert.Contains("Last Edited: Never", Host.Screen());
			ProjectButtonControl first = Object.FindObjectsOfType<ProjectButtonControl>().First();
			Assert.Equal("Background9", first.sceneImage.sprite.name);
		}

		[Fact]
		public void NewProjectIsCreatedAndWritten()
		{
			// A folder holding no `.json` must survive project creation; `Disk` lists only `.json`
			// files, so it does not appear there.
			Directory.CreateDirectory(Path.Combine(Projects, "BigShots"));
			File.WriteAllText(Path.Combine(Projects, "BigShots", "shot.png"), "x");
			Do("click Create Project", "click Create Project");
			Assert.True(File.Exists(Path.Combine(Projects, "BigShots", "shot.png")));
			Assert.Equal(new[] { "00_New Project/00_New Project.json", "01_New Project 1/00_New Project 1.json" }, Disk());
			Assert.Contains("\"title\":\"New Project 1\"", File.ReadAllText(Path.Combine(Projects, "01_New Project 1/00_New Project 1.json")));
		}

		[Fact]
		public void DuplicateIsInsertedAfterItsProjectWithItsScenes()
		{
			Do("click Create Project", "click Create Project", "click New Project/Edit", "click Create Scene", "click Back", "click New Project/Duplicate");
			// The copy takes slot `01_` right after its source with its scene file, and the later
			// project moves from `01_` to `02_`.
			Assert.Equal(new[] { "00_New Project/00_New Project.json", "00_New Project/01_Scene 1.json",
				"01_New Project copy 1/00_New Project copy 1.json", "01_New Project copy 1/01_Scene 1.json",
				"02_New Project 1/00_New Project 1.json" }, Disk());
			Assert.Contains("[New Project copy 1]", Host.Screen());
		}

		[Fact]
		public void DeleteAsksFirstAndNoKeepsTheProject()
		{
			Do("click Create Project", "click New Project/Delete");
			Assert.Contains("Are you sure you want to delete \"New Project\"?", Host.Screen());
			Do("click No");
			Assert.DoesNotContain(Host.Screen(), l => l.StartsWith("Are you sure"));
			Assert.Single(Disk());
			// Answering Yes removes the project's file and its button.
			Do("click New Project/Delete", "click Yes");
			Assert.Empty(Disk());
			Assert.DoesNotContain("[New Project]", Host.Screen());
		}

		[Fact]
		public void OpenSetsTheProjectAndShowsItsScreen()
		{
			Do("click Create Project", "click Create Project", "click New Project 1");
			Assert.Equal("projectScreen", SceneManager.GetActiveScene().name);
			Assert.Equal("New Project 1", GameControl.instance.projectName);
			Assert.Equal("New Project 1", Host.Screen()[1]);
		}

		[Fact]
		public void PlayRunsTheInitialSceneOrOpensTheProject()
		{
			// With no scenes, Play falls back to opening the project screen.
			Do("click Create Project", "click New Project/Play");
			Assert.Equal("projectScreen", SceneManager.GetActiveScene().name);
			// Once an initial scene is picked among two, Play runs `ScenarioRunner` with that
			// scene's save name.
			Do("click Create Scene", "click Create Scene", "pick InitialScene 1", "click Back", "click New Project/Play");
			Assert.Equal("ScenarioRunner", SceneManager.GetActiveScene().name);
			Assert.Equal("Scene 2", SceneSaveLoad.scriptorSaveName);
		}

		[Fact]
		public void QuitEndsThePlayer()
		{
			Do("click Quit");
			Assert.True(Application.quit);
		}
	}
}
