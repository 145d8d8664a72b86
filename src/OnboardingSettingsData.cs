/*
 * Stores in PlayerPrefs whether the app's first start, with onboarding, has been completed, and
 * holds a process-wide flag for onboarding opened from settings.
 */
using UnityEngine;

public class OnboardingSettingsData
{
    private const string IsFirstAppStartKey = "IS_FIRST_APP_START_KEY";
    /// <summary>
    /// The values are inverted on purpose against PlayerPrefs' default. A missing key reads as 0,
    /// so IsFirstAppStart is true until FirstAppStartFinished stores 1.
    /// </summary>
    private const int True = 0;
    private const int False = 1;

    public static bool StartsFromSettings { get; set; }

    public bool IsFirstAppStart => PlayerPrefs.GetInt(IsFirstAppStartKey) == True;

    public void FirstAppStartFinished()
    {
        PlayerPrefs.SetInt(IsFirstAppStartKey, False);
        PlayerPrefs.Save();
    }
}
