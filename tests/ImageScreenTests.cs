/*
 * Checks the images screen against a model whose image URLs point at small local files. Buttons
 * are scaled to each image's shape, a failed download raises an error message, a repeated URL gets
 * one button, and the loading spinner turns at a fixed rate.
 */
using System;
using System.IO;
using Xunit;

public class ImageScreenTests : AppTest
{
    /// <summary>
    /// Writes a PNG's header, which is all that the engine reads of it, and gives its URL.
    /// </summary>
    private static string Png(string name, int width, int height)
    {
        var path = Path.Combine(Folder, name);
        var header = new byte[] {137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82};
        File.WriteAllBytes(path, header);
        // Each size goes in as three zero chars and one char. In the UTF-8 that AppendAllText
        // writes, that char stays one byte only while the size is below 128.
        File.AppendAllText(path, $"\0\0\0{(char) width}\0\0\0{(char) height}");
        return new Uri(path).AbsoluteUri;
    }

    [Fact]
    public void ShowsTheDownloadedImagesAndTheErrorAndPutsAClickedOneOnTheCube()
    {
        var wide = Png("wide.png", 40, 20);
        var tall = Png("tall.png", 20, 40);
        UseModel($"{{\"url\": \"{wide}\"}}, {{\"url\": \"{tall}\"}}, {{\"url\": \"{wide}.missing\"}}");
        var host = Open("images", "image 2");
        var screen = host.Screen();
        // 40 by 20 pixels gives the longer side 1 and the other side 20/40 = 0.5.
        Assert.Contains($"image button: {wide}, scale (1, 0.5, 1)", screen);
        Assert.Contains($"image button: {tall}, scale (0.5, 1, 1)", screen);
        Assert.Contains("spinner hidden", screen);
        Assert.Contains("ErrorBox: Some images could not be downloaded.", screen);
        Assert.Contains($"texture {tall}", screen);
        // The button still shows after the file is gone, so reopening the screen reuses what was
        // downloaded instead of reading the file again.
        File.Delete(new Uri(wide).LocalPath);
        host.Do("press GoToLastScene");
        host.Do("open images");
        Assert.Contains($"image button: {wide}", host.Screen());
    }

    [Fact]
    public void AnImageOnTwoFacesGetsOneButton()
    {
        var wide = Png("wide.png", 40, 20);
        UseModel($"{{\"url\": \"{wide}\"}}, {{\"url\": \"{wide}\"}}");
        var screen = Open("images").Screen();
        Assert.Contains("spinner hidden", screen);
        Assert.Single(screen.Split('\n'), line => line.Contains("image button"));
    }

    [Fact]
    public void TheSpinnerTurns90DegreesASecondUntilStopped()
    {
        var host = Open("images", "press StartSpinner", "wait 0.5");
        Assert.Contains("spinner shown, at 45 degrees", host.Screen());
        host.Do("press StopSpinner");
        host.Do("wait 1");
        Assert.Contains("spinner hidden, at 45 degrees", host.Screen());
    }
}
