/// <summary>
/// Color names that rich text accepts, written as they are named.
/// </summary>
public enum Colors
{
	aqua,
	black,
	blue,
	brown,
	cyan,
	darkblue,
	fuchsia,
	green,
	grey,
	lightblue,
	lime,
	magenta,
	maroon,
	navy,
	olive,
	orange,
	purple,
	red,
	silver,
	teal,
	white,
	yellow,
}
