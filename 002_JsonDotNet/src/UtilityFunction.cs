/*
 * Checks whether the player's x-range lies strictly inside an object's: 1..2 inside 0..3 passes,
 * but 0..2 fails. It also loads a scene by name.
 */
using UnityEngine;

public static class UtilityFunction {
	public static bool overlapPlayer(float playerMinX, float playerMaxX, float objMinX, float objMaxX)
	{
		if (playerMinX > objMinX && playerMaxX < objMaxX) {
			return true;
		} else {
			return false;
		}
	}

	public static void loadScene(string scenelevel)
	{
		Application.LoadLevel(scenelevel);
	}
}
