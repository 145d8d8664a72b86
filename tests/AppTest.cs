using System.Globalization;
using System.IO;
using System.Linq;
using Dravolio.AugmentedRealityProductModel.V1;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a new Android install with a 0.5 x 0.3 x 0.2 m box shown in centimeters.
/// </summary>
public abstract class AppTest
{
    protected static readonly string Folder = Path.Combine(Path.GetTempPath(), "ar-app-tests");

    protected AppTest()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.persistentDataPath = Folder;
        Application.platform = RuntimePlatform.Android;
        PlayerPrefs.DeleteAll();
        OnboardingSettingsData.StartsFromSettings = false;
        Time.time = 0;
        UseModel("");
    }

    protected static SimpleBox Box => GlobalDataController.AugmentedRealityData.Model.simpleBox;

    protected static void UseModel(string images)
    {
        GlobalDataController.SetOriginAugmentedRealityProductModel(JsonUtility.FromJson<AugmentedRealityProductModel>(
            "{\"simpleBox\": {\"height\": \"0.3\", \"width\": \"0.5\", \"depth\": \"0.2\", " +
            "\"visibleUnit\": \"Centimeter\", \"images\": [" + images + "]}}"));
    }

    protected static Host Run(Shop shop, params string[] lines)
    {
        var host = new Host(shop);
        foreach (var line in lines) host.Do(line);
        return host;
    }

    protected static Host Run(params string[] lines) => Run(Shop.alrotec, lines);

    /// <summary>
    /// Skips the onboarding, then opens a screen from the AR scene's menu.
    /// </summary>
    protected static Host Open(string screen, params string[] lines) =>
        Run(new[] {"press GoToNextScene", "open " + screen}.Concat(lines).ToArray());
}
