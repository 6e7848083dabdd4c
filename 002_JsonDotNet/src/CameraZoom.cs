/*
 * Drives an orthographic editor camera each LateUpdate. Scroll or shifted zoom input changes its
 * size within the zoom slider's range. The horizontal and vertical axes pan it unless an input
 * field under one of three holders has focus, and a left-button drag pans it by the pointer's
 * movement. StopDragging and StartDragging switch dragging and zooming off and on together,
 * SlideZoom applies the slider value, and MoveToObject glides the camera to an object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CameraZoom : MonoBehaviour
{
	public float moveRate;
	public float zoomInteval;
	private float doubleClickTime;
	public Transform stickerHolder;
	public Transform variableStickerHolder;
	public Transform panelsHolder;

	private Vector3 dragMousePos;
	private Vector3 dragCameraPos;
	public Slider zoomSlider;
	private bool isDragging;
	public bool canDrag = true;

	private bool canZoom = true;
	private float zoomRatio = 1f;
	private float originalSize = 5f;
	// Use this for initialization
	void Start ()
	{
	}
	
	void FixedUpdate ()
	{
	}

	public void StopDragging ()
	{
		canDrag = false;
		canZoom = false;
	}

	public void StartDragging ()
	{
		canDrag = true;
		dragMousePos = getMouseWorldPos ();
		canZoom = true;
	}

	void LateUpdate ()
	{
		if (canZoom)
		{
			// && binds tighter than ||, so the mouse wheel zooms on its own while the "zoom" axis
			// needs Left Shift held. Zooming out adds zoomInteval times the frame time to the
			// size, clamps it to the slider maximum and moves the slider to match.
			if (Input.GetAxis ("Mouse ScrollWheel") < 0f || Input.GetAxis ("zoom") < 0f && Input.GetKey (KeyCode.LeftShift))
			{
				GetComponent<Camera> ().orthographicSize += zoomInteval * Time.deltaTime;
				if (GetComponent<Camera> ().orthographicSize > zoomSlider.maxValue)
				{
					GetComponent<Camera> ().orthographicSize = zoomSlider.maxValue;
				}
				zoomSlider.value = GetComponent<Camera> ().orthographicSize;
			}
			if (Input.GetAxis ("Mouse ScrollWheel") > 0f || Input.GetAxis ("zoom") > 0f && Input.GetKey (KeyCode.LeftShift))
			{
				GetComponent<Camera> ().orthographicSize -= zoomInteval * Time.deltaTime;
				if (GetComponent<Camera> ().orthographicSize < zoomSlider.minValue)
				{
					GetComponent<Camera> ().orthographicSize = zoomSlider.minValue;
				}
				zoomSlider.value = GetComponent<Camera> ().orthographicSize;
			}

		}

		//Move camera with keyboard arrows or AWSD unless the player pressed the move key while typing


		bool isTyping = Typing ();

		//Normal moving
		if (Mathf.Abs (Input.GetAxis ("Horizontal")) > 0.3f && !isTyping)
		{
			// Each frame the camera moves by moveRate times the axis value, and only when the axis
			// magnitude exceeds 0.3.
			transform.position += new Vector3 (moveRate * Input.GetAxis ("Horizontal"), 0f, 0f);
		}
		if (Mathf.Abs (Input.GetAxis ("Vertical")) > 0.3f && !isTyping)
		{
			transform.position += new Vector3 (0f, moveRate * Input.GetAxis ("Vertical"), 0f);
		}

		// A drag can start only when no sticker is focused or selected and canDrag is set.
		if (Input.GetMouseButtonDown (0) && GameControl.instance.stickerManager.onFocusStickers.Count == 0 && !GameControl.instance.stickerManager.selectedSomething && canDrag)
		{
			// A click starts a drag only once the timer has run below zero, and then arms it for
			// 0.2 seconds. A second click inside that window resets the timer to 0 and starts
			// nothing; the decrement below then makes it negative again.
			if (doubleClickTime < 0f)
			{
				doubleClickTime = 0.2f;
				if (!isDragging)
				{
					dragMousePos = getMouseWorldPos ();
					dragCameraPos = transform.position;
					isDragging = true;
				}    
			}
			else
				doubleClickTime = 0f;
		}
		if (doubleClickTime >= 0f)
			doubleClickTime -= Time.deltaTime;
		if (isDragging && canDrag)
		{
			// Both points are in mirrored screen coordinates, so moving the pointer right shifts
			// the camera left and the scene appears to follow the pointer.
			Vector3 pos = Camera.main.ScreenToWorldPoint (getMouseWorldPos ()) - Camera.main.ScreenToWorldPoint (dragMousePos);
			transform.position = dragCameraPos + pos;
		}
		if (Input.GetMouseButtonUp (0))
		{
			isDragging = false;
		}
	}

	/// <summary>
	/// Returns screen coordinates, not world coordinates, mirrored on both axes: at 1920 by 1080, a
	/// pointer at (100, 50) gives (1820, 1030).
	/// </summary>
	public Vector3 getMouseWorldPos()
	{
		Vector3 mousePos = new Vector3 (Screen.width - Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0);
		return(mousePos);
	}

	public void SlideZoom(Slider zoomSlider)
	{
		GetComponent<Camera> ().orthographicSize = zoomSlider.value;
	}

	public void MoveToObject(GameObject go)
	{
		StartCoroutine ("MoveCam", go);
	}

	IEnumerator MoveCam(GameObject go)
	{
		Vector3 startPosn = this.gameObject.transform.position;
		Vector3 endPosn = new Vector3 (go.transform.position.x, go.transform.position.y, -10);

		// The glide lasts about 0.7 seconds. Vector3.Lerp clamps i at 1, so the last step lands
		// exactly on the target at z -10.
		float time = 0.7f;
		float i = 0.0f;
		float rate = 1.0f / time;
		while (i < 1)
		{
			i += Time.deltaTime * rate;
			this.gameObject.transform.position = Vector3.Lerp (startPosn, endPosn, i);
			yield return true;
		}
	}


	/// <summary>
	/// Checks the three holders in turn and returns true at the first focused input field.
	/// </summary>
	public bool Typing()
	{
		InputField[] iFields = stickerHolder.GetComponentsInChildren<InputField> ();
		foreach (InputField i in iFields)
		{
			if (i.isFocused)
			{
				return true;
			}
		}

		iFields = variableStickerHolder.GetComponentsInChildren<InputField> ();
		foreach (InputField i in iFields)
		{
			if (i.isFocused)
			{
				return true;
			}
		}

		iFields = panelsHolder.GetComponentsInChildren<InputField> ();
		foreach (InputField i in iFields)
		{
			if (i.isFocused)
			{
				return true;
			}
		}

		return false;
	}
}
