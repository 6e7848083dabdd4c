/// <summary>
/// Groups four nested enums whose members name selectable options.
/// </summary>
public class ListOptions {

	public enum Display { AdjustBudget }

	public enum CrisisShelf { addFlag }

	public enum Random_Number_Generator { RandomizeNumber }

	public enum Round_Counter { increment, decrement }
}
