/*
 * Handles the last onboarding screen. Forward shows a busy indicator, marks the first start
 * finished unless onboarding was opened from settings, and loads the AR scene. Back returns to the
 * second screen.
 */
using UnityEngine;

public class OnboardingController3 : Controller
{
    [SerializeField] private GameObject busyIndicator;
    private OnboardingSettingsData onboardingSettingsData;

    public void Start()
    {
        onboardingSettingsData = new OnboardingSettingsData();
    }

    public void GoToVuforiaScene()
    {
        busyIndicator.SetActive(true);
        if (!OnboardingSettingsData.StartsFromSettings) onboardingSettingsData.FirstAppStartFinished();
        GlobalGameController.GoToScene("Vuforia");
    }

    public override void GoToLastScene()
    {
        GlobalGameController.GoToScene("Onboarding2");
    }
}
