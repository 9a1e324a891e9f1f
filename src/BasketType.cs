/// <summary>
/// Two basket kinds with explicit values 0 and 1.
/// </summary>
public enum BasketType
{
	Type1 = 0,
	Type2 = 1,
}
