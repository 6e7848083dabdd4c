/*
 * Declares an iterator's fields: advance and detection flags, a pending choice, node and choice
 * maps, the current node, an end flag and a player. The constructor sets nothing, so switchToNext
 * starts true.
 */
using UnityEngine;
using System.Collections.Generic;

public class StateIterator {

    public bool switchToNext = true;
    public bool onDetection;

    public int nextChoice;

	List<StateNode> nodeList;

    Dictionary<int, StateNode> choiceMap;
	StateNode currState;

	public bool isIterEnd;

	List<string> choiceStrs;
    List<int> detectionList;

    GameObject player;

    public StateIterator ()
    {
        
    }
		
}
