/*
 * Checks that the rich-text string extensions wrap text in tags, with each later call wrapping the
 * earlier result.
 */
using Xunit;

public class HelperTests
{
    [Fact]
    public void RichTextWrappersNest()
    {
        Assert.Equal("<color=red><b>Done</b></color>", "Done".Bold().Colored(Colors.red));
        Assert.Equal("<size=14><i>note</i></size>", "note".Italics().Sized(14));
        Assert.Equal("<color=#00ff00ff>ok</color>", "ok".Colored("#00ff00ff"));
    }
}
