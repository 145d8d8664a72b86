/*
 * Handles the buttons of the first onboarding screen. Moving forward records that onboarding is
 * finished unless onboarding was opened from settings. Going back returns to the AR scene when
 * onboarding was opened from settings, and otherwise quits the app.
 */
using UnityEngine;

public class OnboardingController1 : Controller
{
    [SerializeField] private GameObject busyIndicator;
    private OnboardingSettingsData onboardingSettingsData;

    protected void Start()
    {
        // Must run before GoToNextScene, which uses this object when onboarding was not opened
        // from settings.
        onboardingSettingsData = new OnboardingSettingsData();
    }

    public void GoToNextScene()
    {
        busyIndicator.SetActive(true);
        // A run opened from settings leaves the stored first-start flag untouched.
        if (!OnboardingSettingsData.StartsFromSettings) onboardingSettingsData.FirstAppStartFinished();
        GlobalGameController.GoToScene("Vuforia");
    }

    public override void GoToLastScene()
    {
        if (OnboardingSettingsData.StartsFromSettings)
        {
            busyIndicator.SetActive(true);
            GlobalGameController.GoToScene("Vuforia");
            return;
        }

        GlobalGameController.QuitUnity();
    }
}
