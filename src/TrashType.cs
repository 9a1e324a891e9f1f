/// <summary>
/// The kinds of trash, each cleaned by its own tool or dragged to the bin.
/// </summary>
public enum TrashType
{
	DraggableTrash,
	Broomable,
	Rakeable,
	Clippable,
	Dirt,
	Dustable,
	Foam,
}
