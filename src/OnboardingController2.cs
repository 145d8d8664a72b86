/// <summary>
/// Moves from the second onboarding screen to the third going forward and to the first going back.
/// </summary>
public class OnboardingController2 : Controller
{
    public void GoToNextScene()
    {
        GlobalGameController.GoToScene("Onboarding3");
    }

    public override void GoToLastScene()
    {
        GlobalGameController.GoToScene("Onboarding1");
    }
}
