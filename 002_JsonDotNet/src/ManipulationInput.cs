/*
 * One UI row that pairs an original character with a replacement character, each picked from its
 * own dropdown. AddCharacterManipulation records the pair in the manipulator of the shared
 * IteratorUtilities.states, which maps each original name to a list of replacement names.
 * ToggleImages shows or hides both character images together.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ManipulationInput: MonoBehaviour
{
    public Image initialCharacterImage, newCharacterImage;
    public Dropdown initialDropdown, newDropdown;

    void Start()
    {

    }

    void Update()
    {

    }

    public void ToggleImages(bool on)
    {
        initialCharacterImage.gameObject.SetActive(on);
        newCharacterImage.gameObject.SetActive(on);
    }

    public void RemoveThisManipulation()
    {
        if (IteratorUtilities.states != null)
        {
            var other = IteratorUtilities.states;
            if (other.manipulator != null && other.manipulator.characterManipulations != null)
            {
            }
        }
    }

    public void AddCharacterManipulation()
    {
        // Reads the visible option text, not the index, so the map is keyed by character name; an
        // empty dropdown has no option at its value and throws here.
        string initialCharacter = initialDropdown.options[initialDropdown.value].text;
        string newCharacter = newDropdown.options[newDropdown.value].text;

        var state = IteratorUtilities.states;

        // Creates a manipulator on first use so a state with none can still take pairs.
        if (state.manipulator == null)
        {
            state.manipulator = new Manipulation();
        }

        // An original already in the map gets the new name appended only if it is missing, so
        // adding Bob→Ann twice leaves one Ann; an unseen original gets a fresh one-element list.
        if (state.manipulator.characterManipulations.ContainsKey(initialCharacter))
        {
            if (!state.manipulator.characterManipulations[initialCharacter].Contains(newCharacter))
            {
                state.manipulator.characterManipulations[initialCharacter].Add(newCharacter);
            }
        }
        else
        {
            var listy = new List<string>();
            listy.Add(newCharacter);
            state.manipulator.characterManipulations.Add(initialCharacter, listy);
        }

        IteratorUtilities.states = state;
    }
}
