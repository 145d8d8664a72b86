using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Lives in the first scene: it opens the first screen and moves between scenes.
/// </summary>
public class GlobalGameController : MonoBehaviour
{
    private static GlobalGameController instance;

    [SerializeField] private Shop shop;

    /// <summary>
    /// A first start shows the onboarding; later starts go straight to the AR scene.
    /// </summary>
    protected void Start()
    {
        instance = this;
        GoToScene(new OnboardingSettingsData().IsFirstAppStart ? "Onboarding1" : "Vuforia");
    }

    public static void GoToScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public static void QuitUnity()
    {
        Application.Quit();
    }

    public static Shop GetShop()
    {
        return instance.shop;
    }
}
