/// <summary>
/// Compared by value with TypeOfPlants, so Flower equals TypeOfPlants.Flowers.
/// </summary>
public enum FlowerType
{
	Flower = 0,
}
