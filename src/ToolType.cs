/// <summary>
/// The garden tools; each name is also the name of the tool's object.
/// </summary>
public enum ToolType
{
	Rake,
	Broom,
	Clippers,
	CleaningLiquid,
	Sponge,
	Duster,
	Hand,
	Showel,
	Seeds,
	Water,
	Fertilizer,
	ReapingHook,
}
