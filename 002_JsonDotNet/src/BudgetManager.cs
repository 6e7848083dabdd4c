/*
 * Keeps a budget as an integer and shows it on a TextMesh in thousands, as "$NK". Start reads the
 * starting figure from the text and AdjustBudget changes it. fixText rewrites the label every
 * frame whenever the label no longer matches the stored value.
 */
using System;
using UnityEngine;

public class BudgetManager : MonoBehaviour
{

    public TextMesh budgetText;

    //to check whether an action is complete
    [HideInInspector]
    public bool actionComplete;

    //starting number of the budget***
    private int budgetNum;

    // to be used when a decision is finalized
    private void Start()
    {
        actionComplete = false;

        GetNumber();
    }

    private void Update()
    {
        fixText();
    }

    // fully mallable and will access the number on the screen
    private void GetNumber()
    {
        // "$12K" reads as "12" and then "12000"; characters after K are ignored, and any other
        // non-digit makes Convert.ToInt32 throw.
        string incompleteNumber = string.Empty;
        foreach (char c in budgetText.text)
        {
            //fist char is a $ sign
            if (c.Equals('$'))
                continue;

            //last char is a 'K'
            if (c.Equals('K'))
            {
                incompleteNumber = incompleteNumber + "000";
                break;
            }

            incompleteNumber = incompleteNumber + c;
        }

        budgetNum = Convert.ToInt32(incompleteNumber);
    }

    private int GetNumberInt()
    {
        string incompleteNumber = string.Empty;
        foreach (char c in budgetText.text)
        {
            //fist char is a $ sign
            if (c.Equals('$'))
                continue;

            //last char is a 'K'
            if (c.Equals('K'))
            {
                incompleteNumber = incompleteNumber + "000";
                break;
            }

            incompleteNumber = incompleteNumber + c;
        }
        return Convert.ToInt32(incompleteNumber);

    }

    public void AdjustBudget(int amount)
    {
        actionComplete = false;

        budgetNum += amount;
        // Integer division drops the remainder: 12000 + 500 shows "$12K".
        budgetText.text = "$" + budgetNum / 1000 + "K";

        actionComplete = true;
    }

    public void fixText()
    {
        // With 12500 stored and "$12K" shown, the two values differ, so the same text is written
        // again every frame.
        if (budgetNum != GetNumberInt())
        {
            budgetText.text = "$" + budgetNum / 1000 + "K";
        }
    }


}
