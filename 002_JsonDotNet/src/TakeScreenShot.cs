/*
 * Captures the screen into a texture, stores it as PNG bytes on the shared scene descriptor, and
 * shows saved images on a chosen object. TakeScreenshot starts UploadPNG, which waits for the
 * frame to finish, reads the screen into tex, sets both flags, clears
 * DescriptorSaveLoad.description and requests the descriptor named by
 * controller.sceneStates.descriptorName. Update polls every frame; once a description is present
 * it either writes tex as PNG and calls UpdateDescriptor, or decodes the stored bytes and applies
 * them. ShowScreenshot decodes a Descriptor passed in directly.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;


public class TakeScreenShot : MonoBehaviour {

	private void Start() {
	}


	public Texture2D tex;
	public Material mat;

	public GameObject testObject;

	//for loading from a file
	private bool loadingDescriptorFile;
	public bool UI_Image;

	/// <summary>
	/// Chooses Update's branch: true right after a capture means save the bytes, false means load
	/// and show them.
	/// </summary>
	private bool settingImageData;
	public ScriptorSceneControl controller;

	// Update is called once per frame
	void Update () {

		//when we have a descriptor file that is loaded
		if (loadingDescriptorFile && DescriptorSaveLoad.description != null) {
			//if we were trying to save
			if (settingImageData) {
				DescriptorSaveLoad.description.screenshot = tex.EncodeToPNG ();
				DescriptorSaveLoad.instance.UpdateDescriptor ();
				settingImageData = false;

				Debug.Log ("went3");
			}

			//if we were trying to load
			else {
				int width = Screen.width;
				int height = Screen.height;
				// The width and height are only a starting size, because LoadImage resizes the
				// texture to the decoded PNG.
				tex = new Texture2D (width, height, TextureFormat.RGB24, false);

				tex.LoadImage (DescriptorSaveLoad.description.screenshot);

				ApplyScreenshot ();
				loadingDescriptorFile = false;
			}
		}
	}


	//start running the Upload coroutine.
	public void TakeScreenshot () {
		StartCoroutine("UploadPNG");
	}

	//show the screenshot on the material
	void ApplyScreenshot () {
		mat.mainTexture = tex;

		Debug.Log (testObject);

		if (testObject != null) {
			if (!UI_Image) {
				testObject.GetComponent<Renderer> ().material = mat;
			} else {
				testObject.GetComponent<Image> ().material = mat;
			}
		}
	}

	//load the screenshot from the saved descriptor.
	public void ApplyScreenshotFromFile () {
		// Cleared first so Update's non-null check cannot act on an earlier descriptor.
		DescriptorSaveLoad.description = null;
		loadingDescriptorFile = true;
		DescriptorSaveLoad.instance.LoadDescriptor (controller.sceneStates.descriptorName);
		settingImageData = false;
	}


	//take the saved screenshot data and show it
	public void ShowScreenshot (Descriptor des) {
		int width = Screen.width;
		int height = Screen.height;
		tex = new Texture2D (width, height, TextureFormat.RGB24, false);

		tex.LoadImage (des.screenshot);

		ApplyScreenshot ();
	}


	/*a coroutine is a special form of a Unity function.
	Returning `IEnumerator` is what makes this a coroutine,
		and `yield` statements let you put pauses in the middle of a function.
	The way it works is that Unity will run the script as normal until it hits a yield,
		at which point it will stop and go off to do other things.
	Then when it's done with whatever you told it to wait for, it will come back and finish the function.*/
	IEnumerator UploadPNG() {
		// "wait until the end of the current frame of rendering" -- a very small wait.
		yield return new WaitForEndOfFrame();

		//these are the dimensions of the screen the user is using.
		int width = Screen.width;
		int height = Screen.height;

		//make a texture with that size that we can store image data in.
		tex = new Texture2D(width, height, TextureFormat.RGB24, false);

		/*
		Reads the pixels from the current render target (screen, or RenderTexture) into the texture. Starting at pixel position (source.x, source.y), a region of (source.width, source.height) size is read, writing it into the texture starting at pixel position (destX, destY).

		Reading starts from the lower left corner of Screen or RenderTexture, also called lower-left convention.
		 */
		tex.ReadPixels (new Rect (0, 0, width, height), 0, 0);
		// Apply pushes the pixels read above to the GPU copy, which is what the material displays.
		tex.Apply();

		// Set before the load is requested, so the first frame that sees the descriptor saves
		// rather than loads.
		settingImageData = true;
		DescriptorSaveLoad.description = null;
		loadingDescriptorFile = true;
		DescriptorSaveLoad.instance.LoadDescriptor (controller.sceneStates.descriptorName);
	}
}
