/*
 * Wraps a string in Unity rich-text tags for color, size, bold or italics so log messages can be
 * styled. The calls chain, so "Done".Bold().Colored("red") yields <color=red><b>Done</b></color>.
 */
using UnityEngine;

public static class StringLoggingExtensions {

	public static string Colored(this string message, Colors color)
    {
        // This overload uses the name of the Colors value as the color.
        return string.Format("<color={0}>{1}</color>", color.ToString(), message);
    }

    public static string Colored(this string message, string colorCode)
    {
        return string.Format("<color={0}>{1}</color>", colorCode, message);
    }

    public static string Sized(this string message, int size)
    {
        return string.Format("<size={0}>{1}</size>", size, message);
    }

    public static string Bold(this string message)
    {
        return string.Format("<b>{0}</b>", message);
    }

    public static string Italics(this string message)
    {
        return string.Format("<i>{0}</i>", message);
    }
}
