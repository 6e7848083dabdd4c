/// <summary>
/// Pairs a string value with its VariableType; the default is 'none' with VariableType.None.
/// </summary>
public class ValueAndType
{
    public string value;
    public VariableType type;

    public ValueAndType(string value, VariableType type)
    {
        this.value = value;
        this.type = type;
    }

    public ValueAndType()
    {
        this.value = "none";
        this.type = VariableType.None;
    }
}
