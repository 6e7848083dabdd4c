/// <summary>
/// Lets an object accept a dropped InventoryItem, returning an int.
/// </summary>
public interface Droppable {
	int drop(InventoryItem invit);
}
