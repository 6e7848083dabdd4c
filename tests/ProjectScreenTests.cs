/*
 * Drives the project screen through scripted clicks, typing and dropdown picks, then checks the
 * active Unity scene, the screen text and the project files on disk. Each test starts from the
 * state the constructor builds. Expected files are relative paths: the project folder and its JSON
 * share the project's number prefix, and each scene file carries its position in the project.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class ProjectScreenTests : GameTest
	{
		// A project "New Project" with two scenes, open on the project screen.
		public ProjectScreenTests()
		{
			Do("click Create Project", "click New Project/Edit", "click Create Scene", "click Create Scene");
		}

		[Fact]
		public void ListsScenesAndFillsTheInitialSceneList()
		{
			Assert.Equal("projectScreen", SceneManager.GetActiveScene().name);
			Assert.Contains("[Scene 1]", Host.Screen());
			// Create Scene stays the last entry, after every listed scene.
			Assert.Equal("[Create Scene]", Host.Screen().Last());
			Dropdown initial = Object.FindObjectOfType<ProjectScreenControl>().initialSceneDropdown;
			// The initial-scene dropdown lists the scene titles in project order, and its option
			// index is what "pick InitialScene 1" selects in later tests.
			Assert.Equal(new[] { "Scene 1", "Scene 2" }, initial.options.Select(o => o.text).ToArray());
		}

		[Fact]
		public void NewSceneStartsFromTheDefaultScene()
		{
			// Scene files take the next number in the project, so the second scene is saved as 02.
			Assert.Equal(new[] { "00_New Project/00_New Project.json", "00_New Project/01_Scene 1.json", "00_New Project/02_Scene 2.json" }, Disk());
			string expected = File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "DefaultScene.json"));
			// A new scene's file is an exact copy of the bundled default scene.
			Assert.Equal(expected, File.ReadAllText(Path.Combine(Projects, "00_New Project/02_Scene 2.json")));
		}

		[Fact]
		public void RenameRefusesEmptyProjectAndDuplicateNames()
		{
			// The refused titles are empty, the project's own name and another scene's name, and
			// each leaves Scene 1 unchanged.
			foreach (string refused in new[] { "", "New Project", "Scene 2" })
			{
				Do("click Scene 1", "type SceneTitleInput " + refused);
				Assert.Contains("[Scene 1]", Host.Screen());
			}
			Do("click Scene 1", "type SceneTitleInput Intro");
			Assert.Contains("[Intro]", Host.Screen());
			// The rename also renames the file and keeps its 01 position prefix.
			Assert.Contains("00_New Project/01_Intro.json", Disk());
			// the initial scene keeps its place under its new name
			Do("pick InitialScene 1", "click Scene 2", "type SceneTitleInput Kitchen", "click Back", "click New Project/Play");
			Assert.Contains("New Project > Kitchen", Host.Screen());
		}

		[Fact]
		public void DuplicateAndDeleteScenes()
		{
			Do("pick InitialScene 1", "click Scene 1/Duplicate");
			// The copy is expected right after its source as 02, and the project then holds four
			// files.
			Assert.Equal("00_New Project/02_Scene 1 copy 1.json", Disk()[2]);
			// Answering No leaves the file count at four, while Yes removes the scene's file,
			// bringing it down to three.
			Do("click Scene 2/Delete", "click No");
			Assert.Equal(4, Disk().Length);
			Do("click Scene 2/Delete", "click Yes");
			Assert.DoesNotContain("[Scene 2]", Host.Screen());
			Assert.Equal(3, Disk().Length);
			// without its initial scene the project plays as a new one: on the project screen
			Do("click Back", "click New Project/Play");
			Assert.Equal("projectScreen", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void OpensASceneInEachEditor()
		{
			Do("click Scene 2/Layout");
			Assert.Equal("sceneCreator", SceneManager.GetActiveScene().name);
			Assert.Equal("Scene 2", GameControl.instance.sceneName);
			// LoadScene takes effect on the next frame, so each return to the project screen waits
			// two frames before clicking.
			SceneManager.LoadScene("projectScreen");
			Do("frames 2", "click Scene 1/Script");
			Assert.Equal("scriptor", SceneManager.GetActiveScene().name);
			// The scriptor and the runner are both checked through SceneSaveLoad.scriptorSaveName,
			// and the layout editor through GameControl.instance.sceneName.
			Assert.Equal("Scene 1", SceneSaveLoad.scriptorSaveName);
			SceneManager.LoadScene("projectScreen");
			Do("frames 2", "click Scene 2/Play");
			Assert.Equal("ScenarioRunner", SceneManager.GetActiveScene().name);
			Assert.Equal("Scene 2", SceneSaveLoad.scriptorSaveName);
		}

		[Fact]
		public void EditsTitleDescriptionAndInitialScene()
		{
			// Renaming the project to Park moves its folder and project file to 00_Park, and Back
			// saves the title, description and initial scene.
			Do("type TitleInput Park", "type DescriptionInput A day out", "pick InitialScene 1", "click Back");
			string saved = File.ReadAllText(Path.Combine(Projects, "00_Park/00_Park.json"));
			Assert.Contains("\"description\":\"A day out\"", saved);
			// The initial scene is saved by name, not by dropdown index: index 1 is Scene 2.
			Assert.Contains("\"initial_scene\":\"Scene 2\"", saved);
			Assert.Equal("Park", GameControl.instance.projectName);
		}

		[Fact]
		public void DeleteProjectAndLeaveWithEscape()
		{
			Do("click Delete Project", "click No");
			Assert.Equal("projectScreen", SceneManager.GetActiveScene().name);
			// Escape leaves for the title screen, which is checked after the scene load has had
			// two frames.
			Host.Key(KeyCode.Escape);
			Do("frames 2");
			Assert.Equal("titleScreen", SceneManager.GetActiveScene().name);
			Do("click New Project/Edit", "click Delete Project", "click Yes");
			Assert.Equal("titleScreen", SceneManager.GetActiveScene().name);
			// Deleting the only project removes every file, so Disk() is empty.
			Assert.Empty(Disk());
		}

		[Fact]
		public void SavingASceneAfterRenameOrDuplicateWritesItsCurrentFile()
		{
			Do("click Scene 1", "type SceneTitleInput Intro", "click Back", "click New Project/Duplicate");
			// changeSceneJSON finds a scene by project and scene name, so it must write to the
			// renamed file in the copied project and not to the original project's files.
			SaveToPrefs.changeSceneJSON("New Project copy 1", "Intro", "{}");
			SaveToPrefs.changeSceneJSON("New Project", "Scene 2", "{\"x\":1}");
			Assert.Equal("{}", File.ReadAllText(Path.Combine(Projects, "01_New Project copy 1/01_Intro.json")));
			Assert.Equal("{\"x\":1}", File.ReadAllText(Path.Combine(Projects, "00_New Project/02_Scene 2.json")));
			// Six files: each of the two projects holds a project file and two scene files.
			Assert.Equal(6, Disk().Length);
		}
	}
}
