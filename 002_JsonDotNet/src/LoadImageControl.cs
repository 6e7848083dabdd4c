/*
 * Refreshes the online images in a ResourceLibrary. It first drops previously downloaded images,
 * then has LoadJSONControl fetch the current script and every script it links to and build the
 * list of sprite names those scripts use. Next it crawls the art server's HTML directory listings.
 * Each linked folder starts another crawl, and each PNG whose name is on that list is registered
 * and downloaded. Two counters, one for listing requests and one for texture downloads, tell the
 * main coroutine when everything has finished. Along the way, new images are placed into the book
 * as furniture or characters according to their folder names.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;
using UnityEngine.UI;

public class LoadImageControl : MonoBehaviour
{
    public ResourceLibrary rlib;

    /// <summary>
    /// Number of folder listings still being fetched; loadFolder raises it on entry and lowers it
    /// when done.
    /// </summary>
    private int outstandingStreams;
    public bool loadingIt;
    public bool setFromRequestParameters;
    
    /// <summary>
    /// Number of texture downloads still in flight; loadImageListIntoResourceLibrary waits until
    /// this and outstandingStreams are both zero.
    /// </summary>
    public int openDownloads;

    public static string server_URL = "https://assets.example/game-assets/art/";

    /// <summary>
    /// The order matters: the JSON must be preloaded and the preload list built before the crawl
    /// starts, because addImage filters every file against spritesToPreload.
    /// </summary>
    public IEnumerator loadImageListIntoResourceLibrary()
    {
        this.loadingIt = true;
        outstandingStreams = 0;

        //delete all previously loaded images from resource library
        
        for (int i = rlib.images.Count - 1; i >= 0; i--)
        {
            if (rlib.images[i].fromOnline)
            {
                Destroy(rlib.images[i].sprite);
                rlib.images.RemoveAt(i);
            }
        }
        
        Debug.Log("made it to 0");
        Debug.Log("made it to 1");

		
        
        yield return GameControl.instance.StartCoroutine(rlib.myLoadJSONControl.preloadAllJSON(GameControl.instance.scriptorSceneControl.JsonFileName));

        Debug.Log("made it to 2");

        yield return GameControl.instance.StartCoroutine(rlib.myLoadJSONControl.buildPreloadList());
        //after getting all JSON files we go preload all the JSON files and build a list of sprites we will want to preload.
        Debug.Log("made it to 3");

        
        
        this.openDownloads = 0;
        // Not yielded on. StartCoroutine runs loadFolder up to its first yield, so
        // outstandingStreams is already 1 when the wait loop below first checks it.
        GameControl.instance.StartCoroutine(loadFolder(string.Empty));

        Debug.Log("made it to 4");

        // Subfolder crawls are started before their parent decrements, so the listing count only
        // reaches zero once the whole tree has been read.
        while (outstandingStreams > 0 || openDownloads > 0)
        {
            yield return null;
        }

        Debug.Log("made it to 5");

        this.loadingIt = false;
        
    }

    /// <summary>
    /// myHierarchy is a path relative to server_URL that ends in '/', or is empty for the root.
    /// </summary>
    public IEnumerator loadFolder(string myHierarchy)
    {
        this.outstandingStreams++;
        
        string thisURL = server_URL + myHierarchy;
        WWW data = new WWW(thisURL);
        yield return data;
        if (data != null)
        {
            string htmlCode = data.text;
            // Each piece after the first begins with an href value, and the loop starts at 1,
            // which skips the text before the first link.
            string[] split1 = Regex.Split(htmlCode, "<a href=\"");
            for (int i = 1; i < split1.Length; i++)
            {
                string[] split2 = Regex.Split(split1[i], "\"");
                string thisFileName = split2[0];
                // Links that are empty or that start with '?' or '/' are ignored, leaving only
                // relative entries.
                if (thisFileName.Length == 0 || thisFileName[0] == '?' || thisFileName[0] == '/')
                    continue; //This file doesn't correspond to a new folder or png
                if (thisFileName[thisFileName.Length - 1] == '/')
                    GameControl.instance.StartCoroutine(loadFolder(myHierarchy + thisFileName));
                else
                {
                    // Only names ending in ".png", in any case, are registered.
                    if (thisFileName.ToLower().EndsWith(".png"))
                        this.addImage(myHierarchy, thisFileName);
                }
            }
        }

        this.outstandingStreams--;
    }

    public bool isDoneRunning()
    {
        return this.outstandingStreams == 0;
    }

    private void addImage(string myHierarchy, string thisFileName)
    {
        // Keeps the text before the first dot and turns "%20" into spaces; for example,
        // "Old%20Chair.png" becomes "Old Chair".
        string imageName = thisFileName.Split('.')[0];//remove .png from string
        imageName = Regex.Replace(imageName, "%20", " ");


        //do we want to load this image?
        if (!rlib.myLoadJSONControl.spritesToPreload.Contains(imageName))
            return;//no
        

        //if we've already loaded this image exactly, return
        if (rlib.Has(imageName))
            return;

        // Drops the trailing '/'. For example, "Embrace/Actors/" becomes "Embrace/Actors", which
        // splits into ["Embrace","Actors"] and gives the stored path
        // "Embrace/Actors/Old%20Chair.png".
        if (myHierarchy.Length >= 1)
            myHierarchy = myHierarchy.Remove(myHierarchy.Length - 1);

        this.rlib.Add(imageName, null, myHierarchy.Split('/'), string.Empty, myHierarchy + '/' + thisFileName);

        // The image is added first, so that GetImage can return the entry the download will fill
        // in.
        GameControl.instance.StartCoroutine(this.downloadTexture2(this.rlib.GetImage(imageName)));

        // Without a book or its pages, the image is still downloaded but is not placed into the
        // book.
        if (GameControl.instance.bookNavigation == null)
            return;
        if (GameControl.instance.bookNavigation.pages == null)
            return;


        string[] hierarchies = myHierarchy.Split('/');
        bool embrace = false;
        bool actors = false;
        bool prefabs = false;
        bool characters = false;

        for (int i = 0; i < hierarchies.Length; i++)
        {
            if (hierarchies[i] == "Embrace")
                embrace = true;
            else if (hierarchies[i] == "Actors")
                actors = true;
            else if (hierarchies[i] == "Prefabs")
                prefabs = true;
            else if (hierarchies[i] == "Characters")
                characters = true;
        }

        // Examples: "Embrace/Actors" and "Embrace/Prefabs/Tables" give furniture;
        // "Embrace/Prefabs/Characters" and "Characters/Kids" give characters; a folder with none
        // of these names is not added to the book.
        if ((embrace && actors) || (embrace && prefabs && !characters))
        {
            //This sprite should be added to our list of furniture, since it is in Embrace/Actors or is in Embrace/Prefabs but not otherwise characters
            GameControl.instance.bookNavigation.AddFurnitureToBook(this.rlib.CreateGameObject(imageName), false);
        }

        else if (characters)
        {
            //This sprite is part of our character list
            GameControl.instance.bookNavigation.AddFurnitureToBook(this.rlib.CreateGameObject(imageName), true);
        }
    }
    /// <summary>
    /// The 4x4 texture is only a starting size, because LoadImageIntoTexture resizes it to the
    /// downloaded image. The sprite covers the whole texture, has a centered pivot and marks the
    /// image as loaded.
    /// </summary>
    public IEnumerator downloadTexture2(ResourceLibrary.Image theImage)
    {
        this.openDownloads++;
        WWW www = new WWW(server_URL + theImage.path);
        yield return www;

        this.openDownloads--;
        if (www != null)
        {
            Texture2D texture = new Texture2D(4, 4, TextureFormat.ARGB32, false);
            www.LoadImageIntoTexture(texture);
            texture.filterMode = FilterMode.Bilinear;
            Sprite theSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            theImage.sprite = theSprite;
            theImage.imageLoaded = true;
        }
    }
    /// <summary>
    /// Starts the download on GameControl's instance, so it runs as a coroutine even though this
    /// call returns right away.
    /// </summary>
    public void downloadTexture(ResourceLibrary.Image theImage)
    {
        GameControl.instance.StartCoroutine(downloadTextureCoroutine(server_URL + theImage.path, theImage));
    }

    /// <summary>
    /// Works like downloadTexture2 and then also swaps the new sprite into every scene object that
    /// shows a sprite with this image's path as its name.
    /// </summary>
    private IEnumerator downloadTextureCoroutine(string pathName, ResourceLibrary.Image theImage)
    {
        this.openDownloads++;
        Debug.Log(openDownloads + ", " + pathName);
        WWW www = new WWW(pathName);
        yield return www;

        this.openDownloads--;
        Debug.Log(openDownloads + ", " + pathName);
        if (www != null)
        {
            Texture2D texture = new Texture2D(4, 4, TextureFormat.ARGB32, false);
            www.LoadImageIntoTexture(texture);
            texture.filterMode = FilterMode.Bilinear;
            Sprite theSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            theImage.sprite = theSprite;
            theImage.imageLoaded = true;
            this.replaceAllInstancesOfASprite(theImage.path, theSprite);
        }
    }

    private void replaceAllInstancesOfASprite(string whatName, Sprite toReplace)
    {
        // FindObjectsOfTypeAll also returns inactive UI Images, while the SpriteRenderer search
        // below finds only active ones.
        Image[] allOfThem = Resources.FindObjectsOfTypeAll<Image>();
        for (int i = 0; i < allOfThem.Length; i++)
        {
            if (allOfThem[i].sprite != null)
            {
                if (allOfThem[i].sprite.name == whatName)
                    allOfThem[i].sprite = toReplace;
            }
        }

        SpriteRenderer[] allOfThem2 = GameObject.FindObjectsOfType<SpriteRenderer>();
        for (int i = 0; i < allOfThem2.Length; i++)
        {
            if (allOfThem2[i].sprite != null)
            {
                if (allOfThem2[i].sprite.name == whatName)
                    allOfThem2[i].sprite = toReplace;
            }
        }
    }
}
