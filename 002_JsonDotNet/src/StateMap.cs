/*
 * Holds one shared static map from int keys to StateNode; null until assigned.
 */
using System.Collections.Generic;

public static class StateMap {
	public static  Dictionary<int, StateNode> states;
}
