/*
 * Keeps an in-memory list of projects, each holding an ordered list of scenes, and mirrors it to
 * folders under the streaming assets path. setIt runs once: it creates the list, calls
 * loadAllFromDisk and picks the first project and scene as current. Each project is a folder named
 * with a two-digit index prefix, holding a 00_ project JSON file and numbered scene JSON files;
 * loading strips the prefixes back off to get titles. The edit methods change only the list,
 * except changeSceneJSON, which writes that scene's file at once; saveAllToDisk rewrites every
 * folder from the list, and it and saveSceneToDisk need mainDirectory, which loadAllFromDisk sets.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SaveToPrefs : ScriptableObject
{
    /// <summary>
    /// Shared by every static method and null until setIt runs, so lookups and edits require setIt
    /// first.
    /// </summary>
    public static List<ProjectInfo> projectList;
    /// <summary>
    /// Set by setIt so that the load and the scene-flag reset happen only once per run; nothing
    /// here clears it.
    /// </summary>
    public static bool wasSet = false;

    /// <summary>
    /// Word placed between a base name and its number in duplicate names, as in 'Forest copy 2';
    /// getBaseName looks for it to strip an earlier copy suffix.
    /// </summary>
    public static string copyBase = "copy";


    /// <summary>
    /// Rebuilds projectList from disk: each subfolder becomes a project titled with the folder name
    /// minus its prefix. The first JSON file in sorted order fills the project and the rest become
    /// scenes. Index i addresses both subDirs and projectList, so the list must be empty on entry,
    /// as setIt makes it.
    /// </summary>
    public static void loadAllFromDisk()
    {
        // Sets the shared root used by all later save calls; it ends with a separator so subfolder
        // names can be appended directly.
        mainDirectory = Application.streamingAssetsPath + Path.DirectorySeparatorChar + "NewProjectSystem" + Path.DirectorySeparatorChar;
        if (!Directory.Exists(mainDirectory))
        {
            Directory.CreateDirectory(mainDirectory);
        }

        // iterate over each one of these directories,
        // for each one, grab the json. determine the name. determine the path
        // create the project.  add to the list
        List<string> subDirs = findListOfSubDirectories(mainDirectory);
        for (int i = 0; i < subDirs.Count; i++)
        {
            // Appends a default project, e.g. titled 'Forest' for folder '02_Forest'; pathName
            // keeps the prefixed folder name for saving.
            createProject(removePrefix(subDirs[i]));
            ProjectInfo thePI = projectList[i];
            thePI.pathName = subDirs[i];

            List<string> subFiles = findListOfSubFiles(mainDirectory + subDirs[i] + Path.DirectorySeparatorChar);
            for (int ii = 0; ii < subFiles.Count; ii++)
            {
                string fileName = mainDirectory + Path.DirectorySeparatorChar + subDirs[i] + Path.DirectorySeparatorChar + subFiles[ii] + ".json";
                string fileContents = readFromFile(fileName);

                // Files are sorted ordinally, so the 00_ file written by saveAllToDisk comes first
                // and is read as the project data; every later file is a scene.
                if (ii == 0)
                {
                    thePI = putContentsIntoProject(fileContents, thePI);
                }
                else
                {
                    thePI.sceneList.Add(createScene(subFiles[ii], fileContents));
                }
            }
            // Stores the filled copy back at the same index so the changes made through thePI end
            // up in the list.
            projectList[i] = thePI;
        }
    }

    /// <summary>
    /// Drops everything up to and including the first underscore and keeps the rest intact:
    /// '03_My_Scene' gives 'My_Scene'. A name with no underscore is returned as is. The first
    /// segment is dropped whatever it contains, so 'My_Scene' gives 'Scene'.
    /// </summary>
    private static string removePrefix( string incoming)
    {
        string retv = string.Empty;
        string[] splits = incoming.Split( new char[] { '_' });
        if (splits.Length == 1)
        {
            retv = incoming;
            return retv;
        }

        for (int i = 1; i < splits.Length; i++)
        {
            if (i != 1)
            {
                retv += '_';
            }
            retv += splits[i];
        }

        return retv;
    }

    /// <summary>
    /// Rewrites the whole tree from projectList. It deletes every project folder except BigShots,
    /// which findListOfSubDirectories skips, then writes one folder per project in list order.
    /// Names are rebuilt from current indexes and titles, and the new pathName values are stored
    /// back so saveSceneToDisk later targets the same files.
    /// </summary>
    public static void saveAllToDisk()
    {
        Debug.Log("resaving all");
        // delete the existing folder.
        // then create folders and files!
        if (Directory.Exists(mainDirectory))
        {
            foreach (string dir in findListOfSubDirectories(mainDirectory))
            {
                Directory.Delete(mainDirectory + dir, true);
            }
        }

        Directory.CreateDirectory(mainDirectory);
        for ( int i =0; i < projectList.Count; i ++)
        {
            // Two-digit index so that ordinal sorting on load keeps list order: 3 becomes '03_',
            // while 12 stays '12_'.
            string prefix = i + "_";
            if (i < 10)
            {
                prefix = "0" + i + "_";
            }

            string path = mainDirectory + Path.DirectorySeparatorChar + prefix + projectList[i].title;
            Directory.CreateDirectory(path);
            ProjectInfo saved = projectList[i];
            saved.pathName = prefix + saved.title;
            projectList[i] = saved;

            // The project's own JSON gets the 00_ prefix so it sorts before the scene files, which
            // start at 01_.
            string fullPath = path + Path.DirectorySeparatorChar + "00_" + projectList[i].title + ".json";
            writeToFile(fullPath, projectList[i].recreateJSON());

            for (int ii = 0; ii < projectList[i].sceneList.Count; ii++)
            {
                // Scenes are numbered from 1, so scene 0 is saved as '01_Title.json'.
                int sceneIndex = ii + 1;
                string sceneIndexPrefix = sceneIndex + "_";
                if (sceneIndex < 10)
                {
                    sceneIndexPrefix = "0" + sceneIndex + "_";
                }

                string saveName = path + Path.DirectorySeparatorChar +
                        sceneIndexPrefix + projectList[i].sceneList[ii].title + ".json";
                SceneInfo savedScene = projectList[i].sceneList[ii];
                savedScene.pathName = sceneIndexPrefix + savedScene.title;
                projectList[i].sceneList[ii] = savedScene;

                writeToFile(saveName, projectList[i].sceneList[ii].jsonText);
            }
        }
    }

    /// <summary>
    /// Overwrites one scene file using the pathName values set when loading or saving, e.g.
    /// '02_Forest' then '01_Intro.json' under mainDirectory; the project folder must already exist.
    /// </summary>
    public static void saveSceneToDisk( ProjectInfo thePI, SceneInfo theSI)
    {
        string path = mainDirectory + Path.DirectorySeparatorChar + thePI.pathName;
        string fullPath =path + Path.DirectorySeparatorChar + theSI.pathName + ".json";

        writeToFile(fullPath, theSI.jsonText);
    }

    /// <summary>
    /// Root folder ending with a separator; null until loadAllFromDisk sets it.
    /// </summary>
    public static string mainDirectory;


    /// <summary>
    /// Returns the immediate subfolder names relative to fullPath, excluding 'BigShots'. They are
    /// sorted ordinally so numeric prefixes give list order. fullPath must end with a separator so
    /// the Substring leaves just the name.
    /// </summary>
    private static List<string> findListOfSubDirectories(string fullPath)
    {
        List<string> retv = new List<string>();
        string[] folders = Directory.GetDirectories(fullPath);
        Array.Sort(folders, StringComparer.Ordinal);
        foreach (string curFolder in folders)
        {
            string justDirectory = curFolder.Substring(fullPath.Length);
            if (justDirectory != "BigShots")
            {
                retv.Add(justDirectory);
            }
        }
        return retv;
    }

    /// <summary>
    /// Returns the names of .json files in fullPath without their extension, sorted ordinally:
    /// '01_Intro.json' becomes '01_Intro'. Other files and 'BigShots.json' are skipped.
    /// </summary>
    private static List<string> findListOfSubFiles(string fullPath)
    {
        List<string> retv = new List<string>();

        string[] files = Directory.GetFiles(fullPath);
        Array.Sort(files, StringComparer.Ordinal);
        foreach (string curFile in files)
        {
            string justFile = curFile.Substring(fullPath.Length);
            string[] fileNameSplits = justFile.Split(new char[] { '.' });

            if (fileNameSplits[fileNameSplits.Length - 1] == "json")
            {
                // Removes the five characters of '.json'.
                justFile = justFile.Substring(0, justFile.Length - 5);
                if (justFile != "BigShots")
                {
                    retv.Add(justFile);
                }
            }           
        }
        return retv;
    }



    /// <summary>
    /// File.CreateText creates the file or truncates an existing one, so the contents fully replace
    /// it.
    /// </summary>
    private static void writeToFile(string fileName, string theContents)
    {
        StreamWriter writer = File.CreateText(fileName);
        writer.Write(theContents);
        writer.Close();
    }

    private static string readFromFile( string whatPath)
    {
        // if the file exists, return the contents of it!
        // otherwise return empty
        if (!File.Exists(whatPath))
        {
            return string.Empty;
        }
        return File.ReadAllText(whatPath);
    }




    /// <summary>
    /// One-time entry point. It creates the list, loads from disk and makes the first project and
    /// its first scene current in GameControl and SceneSaveLoad. It then resets SceneSaveLoad and
    /// AllSceneProps flags according to the active Unity scene's name. Later calls return at once.
    /// </summary>
    public static void setIt()
    {
        if (wasSet)
        {
            return;
        }

        wasSet = true;
        projectList = new List<ProjectInfo>();
        loadAllFromDisk();


        // An empty folder tree leaves the current project and scene names untouched.
        if (projectList.Count > 0)
        {
            GameControl.instance.projectName = projectList[0].title;
            if (projectList[0].sceneList.Count > 0)
            {
                GameControl.instance.sceneName = projectList[0].sceneList[0].title;
                SceneSaveLoad.scriptorSaveName = projectList[0].sceneList[0].title;
            }
        }

        if (SceneManager.GetActiveScene().name == "sceneCreator")
        {
            SceneSaveLoad.loadScriptOnStart = true;
            SceneSaveLoad.isSceneLoaded = false;
            AllSceneProps.initialized = false;
        }
        if (SceneManager.GetActiveScene().name == "scriptor")
        {
            SceneSaveLoad.loadScriptOnStart = true;
            SceneSaveLoad.isSceneLoaded = false;
            SceneSaveLoad.dontLoadAssets = false;
            AllSceneProps.initialized = false;
        }
        if (SceneManager.GetActiveScene().name == "ScenarioRunner")
        {
            SceneSaveLoad.setScriptorName = true; //inner scene uses the var to determine which script to load
            SceneSaveLoad.loadSceneOnStart = true;
            SceneSaveLoad.isSceneLoaded = false;
            SceneSaveLoad.doneLoading = false;
            SceneSaveLoad.loadScriptOnStart = true;
            AllSceneProps.initialized = false;
        }

    }


    /// <summary>
    /// Appends a project with an empty scene list and placeholder fields; nothing is written to
    /// disk until saveAllToDisk.
    /// </summary>
    public static void createProject(string title)
    {
        ProjectInfo newPJ = new ProjectInfo();
        newPJ.sceneList = new List<SceneInfo>();

        newPJ.title = title;
        newPJ.description = string.Empty;
        newPJ.lastEdit = "Never";
        newPJ.initialSceneName = string.Empty;
        projectList.Add(newPJ);
    }

    /// <summary>
    /// Resets description, initial scene and edit time to defaults, then parses contents with
    /// SimpleJSON and lets setFromJSON fill the project. The updated copy is returned for the
    /// caller to store.
    /// </summary>
    public static ProjectInfo putContentsIntoProject(string contents, ProjectInfo thePI)
    {
        thePI.jsonText = contents;
        thePI.initialSceneName = string.Empty;
        thePI.lastEdit = "Never";
        thePI.description = string.Empty;

        thePI.myJSON = JSON.Parse(contents);
        thePI.setFromJSON();

        return thePI;
    }


    /// <summary>
    /// Builds a scene from a prefixed file name: '02_Intro' gives title 'Intro' and pathName
    /// '02_Intro', so saveSceneToDisk writes back to the same file.
    /// </summary>
    public static SceneInfo createScene ( string title, string contents)
    {
        SceneInfo newSI = new SceneInfo();
        newSI.title = removePrefix( title);
        newSI.pathName = title;
        newSI.description = string.Empty;
        newSI.lastEdit = "Never";

        newSI.jsonText = contents;
        newSI.myJSON = JSON.Parse(contents);
        newSI.setFromJSON();

        return newSI;
    }

    /// <summary>
    /// Returns the shared list itself, so the caller's changes to it change projectList.
    /// </summary>
    public static List<ProjectInfo> grabProjectInfoList()
    {
        return projectList;
    }


    public static void addProject(ProjectInfo newPI)
    {
        projectList.Add(newPI);
    }

    /// <summary>
    /// Inserts at atI and shifts later projects; their folder prefixes change on the next
    /// saveAllToDisk.
    /// </summary>
    public static void addProject(ProjectInfo newPI, int atI)
    {
        projectList.Insert(atI, newPI);
    }


    /// <summary>
    /// Removes the first entry equal to thePI; its folder stays on disk until saveAllToDisk deletes
    /// and rewrites all folders.
    /// </summary>
    public static void deleteProject(ProjectInfo thePI)
    {
        projectList.Remove(thePI);
    }

    /// <summary>
    /// Returns the first project with exactly this title, or a new default ProjectInfo when none
    /// matches; grabProjectIntByName reports no match as -1 instead.
    /// </summary>
    public static ProjectInfo grabProjectByName(string titleIs)
    {
        for (int i = 0; i < projectList.Count; i++)
        {
            if (projectList[i].title == titleIs)
            {
                return projectList[i];
            }
        }
        return new ProjectInfo();
    }

    public static int grabProjectIntByName(string titleIs)
    {
        for (int i = 0; i < projectList.Count; i++)
        {
            if (projectList[i].title == titleIs)
            {
                return i;
            }
        }
        return -1;
    }


    /// <summary>
    /// Returns false if any project already has newTitle, including when newTitle equals origTitle.
    /// Otherwise it renames every project titled origTitle and returns true even if none matched.
    /// pathName and the folder keep the old name until saveAllToDisk.
    /// </summary>
    public static bool changeProjectTitle(string origTitle, string newTitle)
    {
        for (int i = 0; i < projectList.Count; i++)
        {
            if (projectList[i].title == newTitle)
            {
                return false;
            }
        }

        for (int i = 0; i < projectList.Count; i++)
        {
            if (projectList[i].title == origTitle)
            {
                ProjectInfo newPJ = projectList[i];
                newPJ.title = newTitle;
                projectList[i] = newPJ;
            }
        }
        return true;
    }

    /// <summary>
    /// Sets the initial scene on every project titled projName; an unknown name changes nothing.
    /// </summary>
    public static void changeProjectInitialScene(string projName, string initialScene)
    {
        for (int i = 0; i < projectList.Count; i++)
        {
            if (projectList[i].title == projName)
            {
                ProjectInfo newPJ = projectList[i];
                newPJ.initialSceneName = initialScene;
                projectList[i] = newPJ;
            }
        }
    }

    /// <summary>
    /// Same lookup pattern as changeProjectInitialScene, applied to the description.
    /// </summary>
    public static void changeProjectDescription(string projName, string description)
    {
        for (int i = 0; i < projectList.Count; i++)
        {
            if (projectList[i].title == projName)
            {
                ProjectInfo newPJ = projectList[i];
                newPJ.description = description;
                projectList[i] = newPJ;
            }
        }
    }

    /// <summary>
    /// Stamps lastEdit with local time as 'yyyy-MM-dd HH:mm:ss' on each project titled projName.
    /// </summary>
    public static void editedProjectNow( string projName)
    {
        // the date time now
        DateTime currentTime = DateTime.Now;
        string date = currentTime.ToString("yyyy-MM-dd");  // or whatever format you like
        string time = currentTime.ToString("HH:mm:ss");
        string timeToUse = currentTime.ToString("yyyy-MM-dd\\THH:mm:ss\\Z");







        for (int i = 0; i < projectList.Count; i++)
        {
            if (projectList[i].title == projName)
            {
                ProjectInfo newPJ = projectList[i];
                newPJ.lastEdit = date + " " + time;
                projectList[i] = newPJ;
            }
        }
    }




    /// <summary>
    /// For an unknown name this is the sceneList of a fresh ProjectInfo.
    /// </summary>
    public static List<SceneInfo> grabSceneInfoList(string projName)
    {
        return grabProjectByName(projName).sceneList;
    }

    /// <summary>
    /// projName must name an existing project, because its index from grabProjectIntByName is used
    /// to store the project back, and -1 is out of range.
    /// </summary>
    public static void addScene(string projName, SceneInfo newSI)
    {
        ProjectInfo thePJ = grabProjectByName(projName);
        thePJ.sceneList.Add(newSI);
        projectList[grabProjectIntByName(projName)] = thePJ;
    }

    /// <summary>
    /// Inserts at atI; the prefixes of later scenes shift on the next saveAllToDisk.
    /// </summary>
    public static void addScene(string projName, SceneInfo newSI, int atI)
    {
        ProjectInfo thePJ = grabProjectByName(projName);
        thePJ.sceneList.Insert(atI, newSI);
        projectList[grabProjectIntByName(projName)] = thePJ;
    }


    /// <summary>
    /// Also clears initialSceneName when the removed scene was the initial one, so the project no
    /// longer names a scene that is gone. projName must exist, as for addScene.
    /// </summary>
    public static void deleteScene(string projName, SceneInfo theSI)
    {
        ProjectInfo thePJ = grabProjectByName(projName);
        thePJ.sceneList.Remove(theSI);
        if (thePJ.initialSceneName == theSI.title) thePJ.initialSceneName = string.Empty;
        projectList[grabProjectIntByName(projName)] = thePJ;
    }

    /// <summary>
    /// Returns the first scene with this title, or a new SceneInfo. The null check lets an unknown
    /// project, whose default sceneList may be null, fall through to that default.
    /// </summary>
    public static SceneInfo grabSceneByName(string projName, string sceneName)
    {
        ProjectInfo thePJ = grabProjectByName(projName);

        for (int i = 0; thePJ.sceneList != null && i < thePJ.sceneList.Count; i++)
        {
            if (thePJ.sceneList[i].title == sceneName)
            {
                return thePJ.sceneList[i];
            }
        }
        return new SceneInfo();
    }

    /// <summary>
    /// Returns -1 when no scene matches.
    /// </summary>
    public static int grabSceneIntByName(string projName, string sceneName)
    {
        ProjectInfo thePJ = grabProjectByName(projName);

        for (int i = 0; i < thePJ.sceneList.Count; i++)
        {
            if (thePJ.sceneList[i].title == sceneName)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Rejects an empty new title, one equal to the project name, or one already used by a scene in
    /// the project. Otherwise it renames each match and rebuilds its pathName from its position:
    /// index 2 gives '03_NewTitle'. If the renamed scene was the initial scene, the project's
    /// reference is updated too.
    /// </summary>
    public static bool changeSceneTitle(string projName, string origTitle, string newTitle)
    {
        ProjectInfo thePJ = grabProjectByName(projName);


        // check to see if can't be done. 
        if (newTitle == string.Empty)
        {
            return false;
        }

        if (newTitle == projName)
        {
            return false;
        }

        for (int i = 0; i < thePJ.sceneList.Count; i++)
        {
            if (thePJ.sceneList[i].title == newTitle)
            {
                return false;
            }
        }

        for (int i = 0; i < thePJ.sceneList.Count; i++)
        {
            if (thePJ.sceneList[i].title == origTitle)
            {
                SceneInfo newSI = thePJ.sceneList[i];
                newSI.title = newTitle;

                int sceneIndex = i + 1;
                string sceneIndexPrefix = sceneIndex + "_";
                if (sceneIndex < 10)
                {
                    sceneIndexPrefix = "0" + sceneIndex + "_";
                }
                newSI.pathName = sceneIndexPrefix + newTitle;
                thePJ.sceneList[i] = newSI;
            }
        }
        if (thePJ.initialSceneName == origTitle) changeProjectInitialScene(projName, newTitle);
        return true;
    }




    /// <summary>
    /// Replaces the scene's JSON text, reparses it and writes the scene file at once. It uses the
    /// current pathName values of the project and scene, so both must match existing names on disk.
    /// </summary>
    public static void changeSceneJSON(string projName, string origTitle, string newJSON)
    {
        ProjectInfo thePJ = grabProjectByName(projName);
        for (int i = 0; i < thePJ.sceneList.Count; i++)
        {
            if (thePJ.sceneList[i].title == origTitle)
            {
                SceneInfo newSI = thePJ.sceneList[i];
                newSI.jsonText = newJSON;
                newSI.myJSON = JSON.Parse(newJSON);
                newSI.setFromJSON();


                saveSceneToDisk(thePJ, newSI);

                thePJ.sceneList[i] = newSI;
            }
        }
    }

    /// <summary>
    /// Stamps lastEdit with local time in the form 'yyyy-MM-ddTHH:mm:ssZ', with literal T and Z, a
    /// different form from the project stamp.
    /// </summary>
    public static void editedSceneNow(string projName, string sceneName)
    {
        // the date time now
        DateTime currentTime = DateTime.Now;
        string date = currentTime.ToString("yyyy-MM-dd\\Z");
        string time = currentTime.ToString("HH:mm:ss\\Z");
        string timeToUse = currentTime.ToString("yyyy-MM-dd\\THH:mm:ss\\Z");

        ProjectInfo thePJ = grabProjectByName(projName);

        for (int i = 0; i < thePJ.sceneList.Count; i++)
        {
            if (thePJ.sceneList[i].title == sceneName)
            {
                SceneInfo newSI = thePJ.sceneList[i];

                newSI.lastEdit = timeToUse;
                thePJ.sceneList[i] = newSI;
            }
        }
    }


    /// <summary>
    /// Returns 'New Project' if it is free, else the first free 'New Project N' counting from 1.
    /// With 'New Project' and 'New Project 1' taken, it returns 'New Project 2'. The loop ends only
    /// through the return.
    /// </summary>
    public static string getDefaultProjectName()
    {
        bool doneCreating = false;
        string baseName = "New Project";
        int suffix = 0;
        string retv = baseName;

        while (!doneCreating)
        {
            bool hasMatching = false;
            for (int i = 0; i < projectList.Count; i++)
            {
                if (projectList[i].title == retv)
                {
                    hasMatching = true;
                    break;
                }
            }

            if (!hasMatching)
            {
                // we can use this baseName
                return retv;
            }
            else
            {
                suffix++;
                retv = baseName + " " + suffix;
            }

        }
        return string.Empty;
    }


    /// <summary>
    /// Starts from the scene count plus one. With three scenes it tries 'Scene 4', then 'Scene 5'
    /// and so on, until no scene in the project uses the name.
    /// </summary>
    public static string getDefaultSceneName(string projName)
    {
        List<SceneInfo> sceneInfoList = grabProjectByName(projName).sceneList;
        bool doneCreating = false;
        string baseName = "Scene";
        int suffix = sceneInfoList.Count + 1;
        string retv = baseName + " " + suffix;

        while (!doneCreating)
        {
            bool hasMatching = false;
            for (int i = 0; i < sceneInfoList.Count; i++)
            {
                if (sceneInfoList[i].title == retv)
                {
                    hasMatching = true;
                    break;
                }
            }

            if (!hasMatching)
            {
                // we can use this baseName
                return retv;
            }
            else
            {
                suffix++;
                retv = baseName + " " + suffix;
            }

        }
        return string.Empty;
    }

    /// <summary>
    /// Strips a trailing ' copy N' when N parses as an int: 'Forest copy 2' gives 'Forest', while
    /// 'Forest copy' or 'Forest copy x' come back unchanged. The value -1 also marks a failed
    /// parse, so 'Forest copy -1' is returned unchanged. 'copy 3' alone gives an empty string.
    /// </summary>
    public static string getBaseName(string incomingName)
    {
        string[] splits = incomingName.Split(new char[] { ' ' });
        if (splits.Length < 2)
        {
            return incomingName;
        }

        if (splits[splits.Length-2] != copyBase)
        {
            return incomingName;
        }

        int retv = -1;
        if (!int.TryParse(splits[splits.Length - 1], out retv))
        {
            retv = -1;
        }
        if (retv == -1)
        {
            return incomingName;
        }

        string retvName = string.Empty;
        for (int i = 0; i < splits.Length - 2; i++)
        {
            if (i != 0)
            {
                retvName += ' ';
            }
            retvName += splits[i];
        }
        return retvName;
    }

    /// <summary>
    /// Builds a unique duplicate title from the base name. Copying 'Forest copy 2' tries 'Forest
    /// copy 1', then 'Forest copy 2' and so on, never 'Forest copy 2 copy 1'.
    /// </summary>
    public static string getDuplicateProjectName( string projName)
    {
        bool doneCreating = false;
        string baseName = getBaseName(projName);
        int suffix = 1;
        string retv = baseName + " " + copyBase + " " + suffix;

        while (!doneCreating)
        {
            bool hasMatching = false;
            for (int i = 0; i < projectList.Count; i++)
            {
                if (projectList[i].title == retv)
                {
                    hasMatching = true;
                    break;
                }
            }

            if (!hasMatching)
            {
                // we can use this baseName
                return retv;
            }
            else
            {
                suffix++;
                retv = baseName + " " + copyBase + " " + suffix;
            }

        }
        return string.Empty;
    }

    /// <summary>
    /// Same numbering as getDuplicateProjectName, checked only against the scenes of projName.
    /// </summary>
    public static string getDuplicateSceneName(string projName, string sceneName)
    {
        List<SceneInfo> sceneInfoList = grabProjectByName(projName).sceneList;
        bool doneCreating = false;
        string baseName = getBaseName(sceneName);
        int suffix = 1;
        string retv = baseName + " " + copyBase + " " + suffix;

        while (!doneCreating)
        {
            bool hasMatching = false;
            for (int i = 0; i < sceneInfoList.Count; i++)
            {
                if (sceneInfoList[i].title == retv)
                {
                    hasMatching = true;
                    break;
                }
            }

            if (!hasMatching)
            {
                // we can use this baseName
                return retv;
            }
            else
            {
                suffix++;
                retv = baseName + " " + copyBase + " " + suffix;
            }

        }
        return string.Empty;
    }


}
