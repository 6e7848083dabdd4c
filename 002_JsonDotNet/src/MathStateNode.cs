/*
 * Stored state for a math sticker: the two operands and the operator. toDict adds the three keys
 * and fromDict reads them, each before deferring to the base node, and the JSON constructor
 * restores them directly.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

public class MathStateNode:StateNode
{
	public string leftSide, operation, rightSide;

	public MathStateNode(){
        type = "Math";
        name = "Math Sticker";
    }

    [JsonConstructor]
public MathStateNode(string leftSide, string operation, string rightSide, string name, int next, bool els, int index, float posX, float posY, List<int> choices, bool done, string type) : base(name, next, els, index, posX, posY, choices, done, type)
    {
        this.leftSide = leftSide;
        this.operation = operation;
        this.rightSide = rightSide;
    }

    public override Dictionary<string, string> toDict(Dictionary<string, string> dict)
    {
        dict.Add("leftSide", leftSide);
        dict.Add("operation", operation);
        dict.Add("rightSide", rightSide);
        return base.toDict(dict);
    }

    public override void fromDict(Dictionary<string, string> dict)
    {
        leftSide = dict["leftSide"];
        operation = dict["operation"];
        rightSide = dict["rightSide"];
        base.fromDict(dict);
    }

    /// <summary>
    /// The parentheses let the result sit inside a larger expression: left "age", "*" and right "2"
    /// give "(age*2)", which Math resolves as a group before anything else.
    /// </summary>
    public string Equation(){
		return "("+leftSide + operation + rightSide+")";
	}
}
