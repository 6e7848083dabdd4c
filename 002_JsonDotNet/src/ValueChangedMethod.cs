/*
 * Declares a callback taking the ListBox it concerns, returning nothing.
 */
using UnityEngine;

public delegate void ValueChangedMethod (ListBox aListBox);
