/*
 * Lists the kinds a variable holds: number, string, boolean, or none.
 */
using UnityEngine;

public enum VariableType {
	Number,String,Boolean,None
}
