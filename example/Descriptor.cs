using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void Descriptor()
	{
		MainCamera();
		Ui.EventSystem();
	}

	static void CharCreator()
	{
		MainCamera();
		Ui.EventSystem();
	}
}
