/// <summary>
/// The four kinds of level on the map.
/// </summary>
public enum LevelType
{
	CleaningGarden,
	GardenDecoration,
	GardeningFlowers,
	FlowerShop,
}
