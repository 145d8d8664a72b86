// The start: does Unity's part for the app's scripts. It makes each scene that the scripts ask for,
// passes typed lines on to them as the user's actions and tells what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the app's scripts without Unity's engine loop. The constructor builds the first scene. Do
/// applies one user action and then Settle loads any scene that a script asked for. Screen reports
/// what is visible. All state is shared through statics: SceneManager.objects,
/// SceneManager.sceneToLoad, Input.touches, Time and the global data.
/// </summary>
public class Host
{
    /// <summary>
    /// The order matters. The quit handler must be in place before any script runs, and the shop
    /// field must be set before Start, because GetShop reads it from the instance that Start
    /// records.
    /// </summary>
    public Host(Shop shop)
    {
        // Application.Quit raises quitting. This sets Quit, which stops Settle from loading scenes
        // and ends Program's read loop.
        Application.quitting += () => Quit = true;
        Input.touches = new Touch[0];
        // Every new GameObject adds itself to this list, so emptying it first leaves exactly the
        // objects made next.
        SceneManager.objects.Clear();
        Scene = "Main";
        Serialize(Make<GlobalGameController>("GlobalGameController"), "shop", shop);
        // Start only records the requested scene through GoToScene; the Settle call below actually
        // builds it.
        Send("Start");
        Settle();
    }

    public bool Quit { get; private set; }
    public string Scene { get; private set; }

    /// <summary>
    /// One user action, as README.md lists them.
    /// </summary>
    public void Do(string line)
    {
        // RemoveEmptyEntries keeps repeated spaces from producing empty words.
        var words = line.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
        // This is lazy, so words are parsed as floats only when drag or wait enumerate it; "press
        // SomeName" never reaches float.Parse.
        var number = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture));
        switch (words.FirstOrDefault())
        {
            case "press":
                Press(words[1]);
                break;
            case "type":
                // Find ignores case, so "type height 1.5" finds the object named Height. The words
                // after the name are joined with single spaces, and OnEndEditHeight is then called
                // with "1.5".
                var field = Find(words[1]).GetComponent<InputField>();
                field.text = string.Join(" ", words.Skip(2));
                Press("OnEndEdit" + field.gameObject.name, field.text);
                break;
            case "return":
                Find(words[1]).GetComponent<NativeEditBox>().OnReturnPressed.Invoke();
                break;
            case "dropdown":
                // Build gives LengthDropdown three children. This fourth child makes childCount 4,
                // which Screen reports as "list open".
                new GameObject("Dropdown List").transform.SetParent(Find("LengthDropdown").transform);
                Press("OnDropdownClick");
                break;
            case "pick":
                var dropdown = Find("LengthDropdown").GetComponent<Dropdown>();
                // FindIndex gives the option's position, and setting value raises onValueChanged
                // only when that position differs from the current one.
                dropdown.value = dropdown.options.FindIndex(o => o.text == words[1]);
                Press("OnDropdownSelect");
                // This takes the list back off, so childCount returns to 3. Without an earlier
                // dropdown action, First finds no Dropdown List and throws.
                Find("Dropdown List").transform.SetParent(null);
                SceneManager.objects.Remove(Find("Dropdown List"));
                break;
            case "image":
                // Images are numbered from 1, so "image 1" clicks child 0 of ImagePanel.
                Find("ImagePanel").transform.GetChild(int.Parse(words[1]) - 1).GetComponent<Button>().onClick.Invoke();
                break;
            case "drag":
                var n = number.ToArray();
                var touch = new Touch
                {
                    position = new Vector2(n[0], n[1]), deltaPosition = new Vector2(n[2], n[3]),
                    phase = TouchPhase.Moved
                };
                // "drag 540 960 10 0 2" gives two identical Moved touches at (540, 960) with delta
                // (10, 0). Without a fifth number there is one touch.
                Input.touches = Enumerable.Repeat(touch, n.Length > 4 ? (int) n[4] : 1).ToArray();
                Send("Update");
                // Touches last for this one Update only, so a later wait frame sees none.
                Input.touches = new Touch[0];
                break;
            case "wait":
                // One frame of the given length: "wait 0.5" twice advances Time.time by 1 and runs
                // two Updates.
                Time.deltaTime = number.First();
                Time.time += Time.deltaTime;
                Send("Update");
                break;
            // The when guards make these actions valid only in their scene; elsewhere they fall
            // through to default and throw.
            case "next" when Scene == "Onboarding1":
                // The screen's own next button, which the scene wires to load the second screen.
                GlobalGameController.GoToScene("Onboarding2");
                break;
            // Any word other than size or images opens Onboarding1. StartsFromSettings is true
            // only for "onboarding".
            case "open" when Scene == "Vuforia":
                OnboardingSettingsData.StartsFromSettings = words[1] == "onboarding";
                GlobalGameController.GoToScene(
                    words[1] == "size" ? "SizeAttributor" : words[1] == "images" ? "ImageAttributor" : "Onboarding1");
                break;
            default:
                throw new ArgumentException("no such action here: " + line);
        }

        // Loading here means a scene requested during the action is already built when Program
        // prints Screen.
        Settle();
    }

    /// <summary>
    /// Returns the first match in scene order and throws InvalidOperationException when none
    /// matches.
    /// </summary>
    public GameObject Find(string name) =>
        SceneManager.objects.First(g => string.Equals(g.name, name, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// What the screen shows, a line a thing.
    /// </summary>
    public string Screen()
    {
        var lines = new List<string> {Quit ? "the app has quit" : "scene " + Scene};
        // Inactive objects are skipped. Each object gives at most one line: the first matching
        // branch wins, in order Cube, input field, dropdown, button, Spinner, then ErrorBox or
        // BusyIndicator.
        foreach (var g in SceneManager.objects.Where(o => o.activeSelf))
        {
            var field = g.GetComponent<InputField>();
            var box = g.GetComponent<NativeEditBox>();
            var dropdown = g.GetComponent<Dropdown>();
            var image = g.GetComponent<RawImage>();
            if (g.name == "Cube")
                lines.Add($"  cube: scale {Show(g.transform.localScale)}, rotation {Show(g.transform.rotation)}, " +
                          $"texture {Url(g.GetComponent<Renderer>().material.mainTexture)}");
            else if (field != null)
                lines.Add($"  {g.name}: \"{field.text}\" {g.transform.Find("LengthLabel").GetComponent<Text>().text}" +
                          $", native box {(box.hasFocus ? "focused" : "not focused")}" +
                          (box.visible ? ", shown" : ", hidden"));
            else if (dropdown != null)
                lines.Add($"  unit: {dropdown.options[dropdown.value].text}" +
                          (g.transform.childCount >= 4 ? ", list open" : ""));
            else if (g.GetComponent<Button>() != null)
                lines.Add($"  image button: {Url(image.texture)}, scale {Show(g.transform.localScale)}");
            else if (g.name == "Spinner")
            {
                // A turn of θ about z gives z = sin(θ/2) and w = cos(θ/2), so 2·atan2(z, w)
                // recovers θ. For example, z = w = 0.7071 gives 90 degrees.
                var turn = image.rectTransform.rotation;
                lines.Add($"  spinner {(Find("SpinnerCanvas").activeSelf ? "shown" : "hidden")}, " +
                          $"at {Show(2 * Math.Atan2(turn.z, turn.w) * 180 / Math.PI)} degrees");
            }
            else if (g.name == "ErrorBox" || g.name == "BusyIndicator")
                lines.Add($"  {g.name}: {g.transform.Find("Text")?.GetComponent<Text>().text ?? "shown"}");
        }

        // This is read in every scene, but only SizeAttributor prints it. The sizes are the
        // model's text fields, printed as stored.
        var simpleBox = GlobalDataController.AugmentedRealityData.Model.simpleBox;
        if (Scene == "SizeAttributor")
            lines.Add($"  model: height {simpleBox.height}, width {simpleBox.width}, depth {simpleBox.depth} m, " +
                      $"shown in {simpleBox.visibleUnit}");
        return string.Join(Environment.NewLine, lines);
    }

    /// <summary>
    /// Loads the scenes that the scripts asked for, as Unity does after a frame.
    /// </summary>
    private void Settle()
    {
        // Starting a scene may ask for another one, so this repeats until no request is left or
        // the app has quit.
        while (SceneManager.sceneToLoad != null && !Quit)
        {
            Scene = SceneManager.sceneToLoad;
            // The request is cleared before OnDestroy and Start run, so a request they make is
            // seen on the next pass.
            SceneManager.sceneToLoad = null;
            Send("OnDestroy");
            // OnDestroy has already reached the old scene's scripts; clearing after that leaves
            // only what Build makes.
            SceneManager.objects.Clear();
            Build(Scene);
            Send("Start");
        }
    }

    /// <summary>
    /// Creates a scene's objects and sets their private fields by name, as the scene file would. An
    /// unlisted name, such as Main, builds nothing.
    /// </summary>
    private void Build(string scene)
    {
        switch (scene)
        {
            case "Onboarding1":
                // BusyIndicator starts inactive, so Screen omits it until a script activates it.
                Serialize(Make<OnboardingController1>(scene), "busyIndicator", Hidden("BusyIndicator"));
                break;
            case "Onboarding2":
                Make<OnboardingController2>(scene);
                break;
            case "Onboarding3":
                Serialize(Make<OnboardingController3>(scene), "busyIndicator", Hidden("BusyIndicator"));
                break;
            case "SizeAttributor":
                var size = Make<SizeAttributorController>("SizeAttributorController");
                Serialize(size, "busyIndicator", Hidden("BusyIndicator"));
                Serialize(size, "cube", Cube());
                foreach (var side in new[] {"Height", "Width", "Depth"})
                {
                    // The field names Height, Width and Depth give the handlers OnEndEditHeight,
                    // OnEndEditWidth and OnEndEditDepth.
                    var field = Make<InputField>(side);
                    field.gameObject.AddComponent<NativeEditBox>();
                    Child(field.gameObject, "LengthLabel").AddComponent<Text>();
                    Serialize(size, side.ToLower(), field);
                }

                var dropdown = Make<Dropdown>("LengthDropdown");
                // These three children are the baseline that the list-open check (four or more)
                // counts against.
                foreach (var part in new[] {"Label", "Arrow", "Template"}) Child(dropdown.gameObject, part);
                Serialize(size, "lengthDropdown", dropdown);
                break;
            case "ImageAttributor":
                var spinner = Make<LoadingImagesSpinner>("LoadingImagesSpinner");
                var canvas = new GameObject("SpinnerCanvas");
                Serialize(spinner, "canvas", canvas);
                Serialize(spinner, "uiSpinner", Child(canvas, "Spinner").AddComponent<RawImage>());
                var download = Make<DownloadController>("DownloadController");
                var errorBox = Hidden("ErrorBox");
                Serialize(download, "errorTextGameObject", errorBox);
                Serialize(download, "errorText", Child(errorBox, "Text").AddComponent<Text>());
                var images = Make<ImageAttributorController>("ImageAttributorController");
                Serialize(images, "cube", Cube());
                Serialize(images, "loadingImagesSpinner", spinner);
                // The loader comes last because it holds references to the panel, the images
                // controller and the download controller made above.
                var loader = Make<ImageLoader>("ImageLoader");
                Serialize(loader, "contentPanel", new GameObject("ImagePanel"));
                Serialize(loader, "controller", images);
                Serialize(loader, "downloadController", download);
                break;
            case "Vuforia":
                Make<ShareMarkerController>("ShareButton");
                break;
        }
    }

    /// <summary>
    /// The cube in the middle of a 1080 x 1920 screen, with a tagged face on each side.
    /// </summary>
    private static GameObject Cube()
    {
        var cube = new GameObject("Cube") {tag = "Cube"};
        // Half of 1080 by 1920 is (540, 960), the screen's centre, and screen and world share x
        // and y.
        cube.transform.localPosition = new Vector3(540, 960, 0);
        cube.AddComponent<Collider>();
        cube.AddComponent<Renderer>();
        cube.AddComponent<RotateCube>();
        var faces = new[] {"Front", "Back", "Bottom", "Top", "Left", "Right"};
        for (var i = 0; i < faces.Length; i++)
        {
            var face = Child(cube, faces[i]);
            face.tag = faces[i];
            var offset = new float[3];
            // The value i / 2 picks the axis: Front and Back (i 0, 1) use z, Bottom and Top use y,
            // Left and Right use x. Even i sits at -0.5 and odd i at +0.5.
            offset[2 - i / 2] = i % 2 == 0 ? -0.5f : 0.5f;
            face.transform.localPosition = new Vector3(offset[0], offset[1], offset[2]);
            // The offset axis gets scale 0, making a flat unit face. Top (i = 3) is at (0, 0.5, 0)
            // with scale (1, 0, 1).
            face.transform.localScale =
                new Vector3(offset[0] == 0 ? 1 : 0, offset[1] == 0 ? 1 : 0, offset[2] == 0 ? 1 : 0);
            face.AddComponent<Collider>();
        }

        return cube;
    }

    /// <summary>
    /// The GameObject joins the current scene's list as soon as it is made.
    /// </summary>
    private static T Make<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Inactive objects are skipped by Screen and by Physics.Raycast until SetActive(true).
    /// </summary>
    private static GameObject Hidden(string name)
    {
        var g = new GameObject(name);
        g.SetActive(false);
        return g;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// Sets a [SerializeField] field, as Unity does from the scene.
    /// </summary>
    private static void Serialize(object script, string field, object value)
    {
        // GetField with NonPublic does not return a base class's private fields, so it walks up
        // the type chain. A name found at several levels is set at each, and a missing name is
        // silently skipped.
        for (var type = script.GetType(); type != null; type = type.BaseType)
            type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(script, value);
    }

    /// <summary>
    /// Calls a Unity message (Start, Update, OnDestroy) on every script of the scene.
    /// </summary>
    private static void Send(string message)
    {
        // ToList takes a snapshot because scripts may create GameObjects during the message, which
        // would otherwise change the list mid-enumeration. Only parameterless methods are called.
        foreach (var script in SceneManager.objects.ToList().SelectMany(g => g.GetComponents<MonoBehaviour>()))
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, Type.EmptyTypes, null)?.Invoke(script, null);
    }

    /// <summary>
    /// A button or event of the scene: the public method of that name on the script that has it.
    /// </summary>
    private static void Press(string method, string text = null)
    {
        // The first script in scene order with a public method of that name handles it.
        var script = SceneManager.objects.SelectMany(g => g.GetComponents<MonoBehaviour>())
            .FirstOrDefault(s => s.GetType().GetMethod(method) != null);
        var handler = script?.GetType().GetMethod(method) ?? throw new ArgumentException("no " + method + " here");
        // String parameters get text (null for a plain press); every other parameter gets a new
        // BaseEventData.
        handler.Invoke(script, handler.GetParameters()
            .Select(p => p.ParameterType == typeof(string) ? text : (object) new BaseEventData()).ToArray());
    }

    /// <summary>
    /// Finds the URL by matching the texture object in ModelTexturesByUrl; First throws if it is
    /// not there.
    /// </summary>
    private static string Url(Texture2D texture) => texture == null
        ? "none"
        : GlobalDataController.AugmentedRealityData.ModelTexturesByUrl.First(p => p.Value == texture).Key;

    /// <summary>
    /// The format "0.##" keeps at most two decimals and drops trailing zeros: 0.5 gives "0.5",
    /// 1.23456 gives "1.23" and 2 gives "2".
    /// </summary>
    private static string Show(double value) => value.ToString("0.##", CultureInfo.InvariantCulture);

    private static string Show(Vector3 v) => $"({Show(v.x)}, {Show(v.y)}, {Show(v.z)})";

    private static string Show(Quaternion q) => $"({Show(q.x)}, {Show(q.y)}, {Show(q.z)}, {Show(q.w)})";
}
