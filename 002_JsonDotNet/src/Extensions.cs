/*
 * Treats a null list and a list with no items alike as empty.
 */
using System.Collections.Generic;

public static class Extensions {

	public static bool IsNullOrEmpty<T>(this List<T> enumerable) {
		if (enumerable == null) {
			return true;
		}
		return enumerable.Count <= 0;
	}
}
