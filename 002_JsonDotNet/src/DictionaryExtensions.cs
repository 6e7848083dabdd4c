/*
 * Flattens typed variable maps into plain string maps by dropping each value's type, and numbers
 * lists of transforms for display.
 */
using System.Collections.Generic;

public static class DictionaryExtensions {
	public static Dictionary<string, string> IgnoreTypes(this Dictionary<string, ValueAndType> dict) {
		Dictionary<string, string> ret = new Dictionary<string, string>();
		foreach(string key in dict.Keys) {
			ret.Add(key, dict[key].value);
		}
		return ret;
	} 
	public static List<MyKeyValue> ToDisplayable(this List<List<UnityEngine.Transform>> lists) {
		List<MyKeyValue> ret = new List<MyKeyValue>();
		// Indexes start at 0, so the first list is paired with 0.
		int index = 0;
		foreach(List<UnityEngine.Transform> val in lists) {
			ret.Add(new MyKeyValue(index,val));
			index++;
		}
		return ret;
	} 

	/// <summary>
	/// Joins group and variable names with a colon, so group "hero" holding "hp" gives the key
	/// "hero:hp", the same form EndContentInput lists.
	/// </summary>
	public static Dictionary<string, string> Condense(this Dictionary<string,Dictionary<string, ValueAndType>> dict) {
		Dictionary<string, string> ret = new Dictionary<string, string>();
		foreach(string key in dict.Keys) {
			string key1 = key+":";
			foreach(string key2 in dict[key].Keys) {
				string combinedKey = key1+key2;
				ValueAndType valueAndType = dict[key][key2];
				ret.Add(combinedKey, valueAndType.value);
			}
		}
		return ret;
	}
}
