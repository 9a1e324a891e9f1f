/// <summary>
/// The two mini-games, played in turn and saved by name.
/// </summary>
public enum MiniGameType
{
	Memory,
	FruitSlice,
}
