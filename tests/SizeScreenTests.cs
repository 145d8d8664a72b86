/*
 * Checks the size screen. The cube is scaled so its longest side is 180, and the fields show the
 * box's meters in the visible unit. Edits and unit changes write meters back to the model. Focus
 * and platform rules hold for the native text boxes, and drag rules hold for turning the cube.
 */
using UnityEngine;
using Xunit;

public class SizeScreenTests : AppTest
{
    private static Vector3 Scale(Host host) => host.Find("Cube").transform.localScale;

    private static NativeEditBox Native(Host host, string side) => host.Find(side).GetComponent<NativeEditBox>();

    [Fact]
    public void OpensWithTheLongestSideAt180AndTheSizesInTheVisibleUnit()
    {
        var screen = Open("size").Screen();
        // The 0.5 m width maps to 180, so 0.3 m gives 0.3 / 0.5 * 180 = 108 and 0.2 m gives 72.
        Assert.Contains("cube: scale (180, 108, 72)", screen);
        Assert.Contains("Height: \"30\" cm", screen);
        Assert.Contains("Width: \"50\" cm", screen);
        Assert.Contains("Depth: \"20\" cm", screen);
        Assert.Contains("unit: cm", screen);
    }

    [Fact]
    public void EndingAnEditStoresMetersAndAnEmptiedFieldClearsTheSide()
    {
        var host = Open("size", "type width 100");
        Assert.Equal("1", Box.width);
        // 100 cm is stored as "1" m, which is now the longest side, so 0.3 m becomes 54 and 0.2 m
        // becomes 36.
        Assert.Contains("cube: scale (180, 54, 36)", host.Screen());
        host.Do("type depth");
        Assert.Equal("", Box.depth);
        // An emptied side keeps a tiny scale instead of zero, while an entirely empty box gets
        // zero on every axis.
        Assert.Equal(0.0001f, Scale(host).z);
    }

    [Fact]
    public void AnEmptyBoxGetsNoScale()
    {
        var host = Open("size", "type width", "type height", "type depth");
        Assert.Equal((0f, 0f, 0f), (Scale(host).x, Scale(host).y, Scale(host).z));
    }

    [Fact]
    public void UnreadableTextCountsAsZero()
    {
        Open("size", "type height abc");
        Assert.Equal("0", Box.height);
    }

    [Fact]
    public void AnotherUnitKeepsTheNumbersAndStoresThemInIt()
    {
        var screen = Open("size", "dropdown", "pick mm").Screen();
        Assert.Contains("Height: \"30\" mm", screen);
        Assert.Contains("unit: mm", screen);
        // The shown 30 now reads as 30 mm, so the model stores 0.03 m along with the unit's name.
        Assert.Equal(("0.03", "0.05", "0.02", "Millimeter"), (Box.height, Box.width, Box.depth, Box.visibleUnit));
    }

    [Fact]
    public void ResetBringsBackTheShopsSizesAndTheFirstRotation()
    {
        var host = Open("size", "type width 100", "dropdown", "pick mm", "drag 540 960 10 5", "wait 1", "press Reset");
        Assert.Equal(("0.3", "0.5", "0.2"), (Box.height, Box.width, Box.depth));
        // Reset restores the shop's meters but keeps the picked unit, so 0.5 m shows as 500 mm.
        Assert.Contains("Width: \"500\" mm", host.Screen());
        Assert.Contains("cube: scale (180, 108, 72), rotation (0, 0, 0, 1)", host.Screen());
    }

    [Fact]
    public void BackPutsTheNativeBoxesTextInTheModel()
    {
        var host = Open("size");
        Native(host, "Height").text = "45";
        host.Do("press GoToLastScene");
        Assert.Equal("0.45", Box.height);
        Assert.Equal("Vuforia", host.Scene);
    }

    [Fact]
    public void ReturnMovesTheFocusAndTheOpenDropdownHidesTheBoxes()
    {
        var host = Open("size", "return depth");
        Assert.True(Native(host, "Width").hasFocus);
        host.Do("return width");
        Assert.True(Native(host, "Height").hasFocus);
        host.Do("return height");
        // Return on Height, the last in the Depth, Width, Height chain, drops the focus.
        Assert.False(Native(host, "Height").hasFocus);
        host.Do("return depth");
        host.Do("press ClickOutsideNativeFields");
        Assert.False(Native(host, "Width").hasFocus);
        host.Do("dropdown");
        Assert.False(Native(host, "Depth").visible);
        host.Do("pick cm");
        Assert.True(Native(host, "Depth").visible);
    }

    [Fact]
    public void OtherPlatformsFillThePlainFields()
    {
        Application.platform = RuntimePlatform.IPhonePlayer;
        var host = Open("size", "return depth");
        // Off Android the plain InputField gets the text, and the native box is neither focused
        // nor read on the way back.
        Assert.Equal("20", host.Find("Depth").GetComponent<UnityEngine.UI.InputField>().text);
        Assert.False(Native(host, "Width").hasFocus);
        Native(host, "Height").text = "45";
        host.Do("press GoToLastScene");
        Assert.Equal("0.3", Box.height);
    }

    [Fact]
    public void OnlyAOneFingerDragOnTheCubeTurnsIt()
    {
        var host = Open("size", "drag 540 960 10 0 2", "drag 10 10 10 0");
        Assert.Contains("rotation (0, 0, 0, 1)", host.Screen());
        host.Do("drag 540 960 10 0");
        // Of the three 10-pixel drags, only this one, from the cube's spot and with no extra
        // argument, turns it: by -2 degrees about y.
        Assert.Equal(Quaternion.Euler(0, -2, 0), host.Find("Cube").transform.rotation);
    }
}
