/*
 * Shows one value from an options array in a Text and lets the user change it by dragging
 * vertically; the change is committed on release. selectedIndex -1 with an empty value means
 * nothing is chosen. The pressed flag pairs each pointer down with exactly one StickerManager
 * ListBoxClosed call. Only SetSelectedIndex and a completed drag raise valueChanged.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ListBox : MonoBehaviour
{
	public Text valueText;
	public float itemHeight = 30f;
	public ValueChangedMethod valueChanged;

	private string[] options = new string[0];
	private int selectedIndex = -1;
	private string selectedValue = string.Empty;
	private bool pressed;
	private bool dragging;
	private float dragOffset;
	private int dragIndex;

	public string valueString
	{
		get { return selectedValue; }
		set
		{
			selectedValue = value ?? string.Empty;
			// A value not found in options leaves the index at -1 but still shows the given text.
			selectedIndex = System.Array.IndexOf(options, selectedValue);
			Show(selectedValue);
		}
	}

	public void SetOptions(string[] newOptions)
	{
		options = newOptions ?? new string[0];
		int index = System.Array.IndexOf(options, selectedValue);
		// Keeps the current value if it is in the new list, otherwise falls back to the first
		// entry; an empty list gives -1.
		if (index < 0 && options.Length > 0)
			index = 0;
		Select(index, false);
	}

	public void Reset()
	{
		options = new string[0];
		dragging = false;
		Select(-1, false);
	}

	public int GetSelectedIndex()
	{
		return selectedIndex;
	}

	public void SetSelectedIndex(int index)
	{
		if (index >= 0 && index < options.Length)
			Select(index, true);
	}

	public void OnPointerDown(PointerEventData data)
	{
		pressed = true;
		if (StickerManager.instance != null)
			StickerManager.instance.ListBoxOpen();
	}

	public void OnPointerUp(PointerEventData data)
	{
		Release();
	}

	public void OnBeginDrag(PointerEventData data)
	{
		dragging = true;
		dragOffset = 0f;
		dragIndex = selectedIndex;
	}

	public void OnDrag(PointerEventData data)
	{
		if (!dragging || options.Length == 0)
			return;
		dragOffset += data.delta.y;
		// Each itemHeight of upward drag moves one entry later. For example, with entry 2
		// selected, a height of 30 and an offset of 65, the offset rounds to 2 steps, giving index
		// 4, which is clamped to 3 when there are four options.
		dragIndex = Mathf.Clamp(Mathf.Max(selectedIndex, 0) + Mathf.RoundToInt(dragOffset / itemHeight), 0, options.Length - 1);
		Show(options[dragIndex]);
	}

	public void OnEndDrag(PointerEventData data)
	{
		if (!dragging)
			return;
		dragging = false;
		if (dragIndex != selectedIndex && dragIndex >= 0 && dragIndex < options.Length)
			Select(dragIndex, true);
		else
			Show(selectedValue);
	}

	void OnDisable()
	{
		if (dragging)
		{
			dragging = false;
			Show(selectedValue);
		}
		Release();
	}

	private void Release()
	{
		if (!pressed)
			return;
		pressed = false;
		if (StickerManager.instance != null)
			StickerManager.instance.ListBoxClosed();
	}

	private void Select(int index, bool notify)
	{
		selectedIndex = index;
		selectedValue = index >= 0 ? options[index] : string.Empty;
		Show(selectedValue);
		if (notify && valueChanged != null)
			valueChanged(this);
	}

	private void Show(string text)
	{
		if (valueText != null)
			valueText.text = text;
	}
}
