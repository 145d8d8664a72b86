/*
 * Captures what the share action prints to Console and checks that only the subject changes with
 * the shop.
 */
using System;
using System.IO;
using Xunit;

public class SharingTests : AppTest
{
    [Fact]
    public void TheShareSheetGetsTheTextsAndTheSubjectOfTheShop()
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        Run(Shop.elvolix, "press GoToNextScene", "press ShareMarker");
        // No skip is needed here: the first run's skip is kept in PlayerPrefs, so this start opens
        // the AR scene directly.
        Run(Shop.alrotec, "press ShareMarker");
        // Restored before the assertion, so a failing assertion leaves Console writing to its
        // usual target.
        Console.SetOut(console);
        Assert.Equal(
            "share sheet: title \"Share the AR marker\", subject \"Your AR marker from elvolix\", " +
            "message \"Print this marker and put it where the box should stand.\", " +
            "error \"The marker could not be shared.\"" + Environment.NewLine +
            "share sheet: title \"Share the AR marker\", subject \"Your AR marker from alrotec\", " +
            "message \"Print this marker and put it where the box should stand.\", " +
            "error \"The marker could not be shared.\"" + Environment.NewLine, output.ToString());
    }
}
