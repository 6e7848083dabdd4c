/*
 * Keeps a list of ManipulationInput rows registered through AddManipulation and saves them as one
 * batch. SaveManipualtions clears the shared character map, asks every registered row to add its
 * pair, then writes IteratorUtilities.states to JSON under the name given to SetFileName. Start
 * publishes this component as the static instance and creates the list, so rows must register
 * after Start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ManipulatorManager : MonoBehaviour
{
    SceneStates state;
    bool loaded;
    string fileName;
    [HideInInspector]

    public static ManipulatorManager instance;
    List<ManipulationInput> manipulations;

    void Start()
    {
        instance = this;
        manipulations = new List<ManipulationInput>();
    }

    void Update()
    {
    }

    public void SetFileName(string nam)
    {
        fileName = nam;
    }

    /// <summary>
    /// Guarantees the stored state has a manipulator before any row writes into it.
    /// </summary>
    public void SetSceneState(SceneStates st)
    {
        state = st;
        loaded = true;
        if (state.manipulator == null)
        {
            state.manipulator = new Manipulation();
        }
    }

    public void AddManipulation(ManipulationInput input)
    {
        manipulations.Add(input);
    }


    public void SaveManipualtions()
    {
        // The map is rebuilt from scratch, so pairs from rows no longer shown or since changed do
        // not survive the save.
        SetSceneState(IteratorUtilities.states);
        IteratorUtilities.states.manipulator.characterManipulations = new Dictionary<string, List<string>>();

        foreach (var input in manipulations)
        {
            input.AddCharacterManipulation();
        }

        IteratorUtilities.states.makeJson(fileName);
    }
}
