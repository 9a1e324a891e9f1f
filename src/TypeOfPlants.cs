/// <summary>
/// What a gardening level grows: flowers first, then vegetables.
/// </summary>
public enum TypeOfPlants
{
	Flowers = 0,
	Vegetables = 1,
}
