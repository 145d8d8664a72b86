/*
 * Checks which scene a start opens and how going back walks the onboarding screens. It also checks
 * that a finished onboarding is remembered across starts only when it was not opened from
 * settings.
 */
using UnityEngine;
using Xunit;

public class OnboardingTests : AppTest
{
    [Fact]
    public void FirstStartShowsTheOnboardingAndTheNextStartTheArScene()
    {
        Assert.Equal("Onboarding1", Run().Scene);
        Assert.Equal("Vuforia", Run("next", "press GoToNextScene", "press GoToVuforiaScene").Scene);
        // PlayerPrefs are cleared only in the constructor, so this new start still sees the finish
        // recorded above.
        Assert.Equal("Vuforia", Run().Scene);
    }

    [Fact]
    public void GoesBackThroughTheScreensAndQuitsFromTheFirst()
    {
        var host = Run("next", "press GoToNextScene", "press GoToLastScene");
        Assert.Equal("Onboarding2", host.Scene);
        host.Do("press GoToLastScene");
        Assert.Equal("Onboarding1", host.Scene);
        host.Do("press GoToLastScene");
        Assert.True(host.Quit);
        Assert.Equal("Onboarding1", Run().Scene);
    }

    [Fact]
    public void FromSettingsBackReturnsAndFinishingKeepsTheFirstStart()
    {
        var host = Run("press GoToNextScene", "open onboarding", "press GoToLastScene");
        Assert.Equal("Vuforia", host.Scene);
        Assert.False(host.Quit);
        // Clears the finish recorded by the skip, so the last assertion depends only on the run
        // opened from settings.
        PlayerPrefs.DeleteAll();
        host.Do("open onboarding");
        host.Do("press GoToNextScene");
        Assert.Equal("Onboarding1", Run().Scene);
    }
}
