using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Gives the app's texts by key, from StreamingAssets/texts.txt: one "key=text" a line.
/// </summary>
public class LocalizationManager
{
    public static readonly LocalizationManager instance = new LocalizationManager();

    private readonly Dictionary<string, string> localizedText = File
        .ReadAllLines(Path.Combine(Application.streamingAssetsPath, "texts.txt"))
        .Select(line => line.Split(new[] {'='}, 2))
        .ToDictionary(pair => pair[0], pair => pair[1]);

    public string GetLocalizedValue(string key)
    {
        return localizedText[key];
    }
}
