using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void Scriptor()
	{
		MainCamera();
		Ui.EventSystem();
	}
}
