/*
 * Lets the user edit the width, height and depth of a box model and shows it as a scaled cube.
 * Values are stored on the shared SimpleBox as meter strings and displayed in the unit chosen in a
 * dropdown. Start picks a platform-specific IInputController and builds the dropdown options. It
 * then sizes the cube and fills the fields. Field edits write meters into the model and rescale
 * the cube. Leaving the scene flushes any native-box text into the model first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dravolio.AugmentedRealityProductModel.V1;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SizeAttributorController : Controller
{
    /// <summary>
    /// The largest dimension is drawn at this local scale, and the other two are scaled in
    /// proportion.
    /// </summary>
    private const int MaxScale = 180;
    private const float rotationResetSpeed = 1.0f;
    [SerializeField] private GameObject busyIndicator;
    [SerializeField] private GameObject cube;
    [SerializeField] private InputField height;
    [SerializeField] private InputField width;
    [SerializeField] private InputField depth;
    [SerializeField] private Dropdown lengthDropdown;

    private readonly LengthConverter lengthConverter = new LengthConverter();

    /// <summary>
    /// Dropdown option i is built from entry i, so a dropdown index maps straight to a label and a
    /// unit.
    /// </summary>
    private List<Tuple<string, Unit>> lengthNameAndUnit;
    private Quaternion originalRotationValue;
    private IInputController inputController;

    /// <summary>
    /// The input controller must exist before the edit boxes are set up, and the dropdown
    /// options must exist before InitializeDropDown looks up an index in them.
    /// </summary>
    public void Start()
    {
        // On Android the controller receives the three setters so it can write native-box text
        // into the model later. Other platforms fill the fields directly.
        inputController = Application.platform == RuntimePlatform.Android
            ? (IInputController) new AndroidNativeInputFieldController(height, width, depth,
                SetWidthInMeterToModel, SetHeightInMeterToModel, SetDepthInMeterToModel)
            : new CommonInputFieldController(height, width, depth);

        var simpleBox = GetSimpleBox();

        InitializeNativeEditBoxFields();

        InitializeDropdownOptions();
        InitializeCubeAndFields(simpleBox);
        // Captured after the first sizing and used by Reset to turn the cube back.
        originalRotationValue = cube.transform.rotation;

        lengthDropdown.onValueChanged.AddListener(OnLengthChanged);
    }

    private void InitializeNativeEditBoxFields()
    {
        inputController.InitializeNativeEditBoxFields();
    }

    private void OnDestroy()
    {
        lengthDropdown.onValueChanged.RemoveListener(OnLengthChanged);
        inputController.OnDestroy();
    }

    private void InitializeDropDown(SimpleBox simpleBox)
    {
        // Detached while the value is set, because changing Dropdown.value fires onValueChanged.
        // That would run OnLengthChanged and reconvert the field text into the model.
        lengthDropdown.onValueChanged.RemoveListener(OnLengthChanged);

        var visibleUnit = simpleBox.GetVisibleUnit();
        // The visible unit must be one of the six listed units. Otherwise FindIndex returns -1 and
        // the indexing on the next lines throws.
        var visibleIndex = lengthNameAndUnit.FindIndex(t => t.Item2 == visibleUnit);
        lengthDropdown.value = visibleIndex;
        SetLengthLabel(lengthNameAndUnit[visibleIndex].Item1);

        lengthDropdown.onValueChanged.AddListener(OnLengthChanged);
    }

    private void InitializeDropdownOptions()
    {
        lengthNameAndUnit = new List<Tuple<string, Unit>>();
        lengthNameAndUnit.Add(new Tuple<string, Unit>("cm", Unit.Centimeter));
        lengthNameAndUnit.Add(new Tuple<string, Unit>("mm", Unit.Millimeter));
        lengthNameAndUnit.Add(new Tuple<string, Unit>("m", Unit.Meter));
        lengthNameAndUnit.Add(new Tuple<string, Unit>("in", Unit.Inch));
        lengthNameAndUnit.Add(new Tuple<string, Unit>("ft", Unit.Foot));
        lengthNameAndUnit.Add(new Tuple<string, Unit>("yd", Unit.Yard));
        lengthDropdown.options = lengthNameAndUnit.Select(l => new Dropdown.OptionData {text = l.Item1}).ToList();
    }

    public void OnDropdownClick(BaseEventData baseEventData)
    {
        // Drops focus and hides the native boxes while the dropdown list is open. OnDropdownSelect
        // shows them again.
        ClickOutsideNativeFields();
        inputController.SetNativeEditBoxVisible(false);
    }

    public void OnDropdownSelect(BaseEventData baseEventData)
    {
        if (lengthDropdown.transform.childCount >= 4)
        {
            inputController.SetNativeEditBoxVisible(true);
        }
    }

    public void ClickOutsideNativeFields()
    {
        inputController.ClickOutsideNativeFields();
    }

    private void InitializeCubeAndFields(SimpleBox simpleBox)
    {
        // The cube is sized and the dropdown set without firing its handler before the fields are
        // filled, so the fields get numbers in the unit the dropdown now shows.
        SetCubeSize(simpleBox);

        InitializeDropDown(simpleBox);

        SetCubeSizeOnInputFields(simpleBox);
    }

    private void SetCubeSizeOnInputFields(SimpleBox simpleBox)
    {
        inputController.SetCubeSizeOnInputFields(simpleBox, lengthConverter);
    }

    public override void GoToLastScene()
    {
        busyIndicator.SetActive(true);

        // On Android this copies the native-box text into the model before the scene changes. On
        // other platforms it does nothing.
        inputController.UpdateValuesFromTextFieldToModel();

        GlobalGameController.GoToScene("Vuforia");
    }

    /// <summary>
    /// Only the unit is changed, not the numbers. Fields showing "50" in cm followed by a switch to
    /// mm store 0.05 m, so the typed numbers keep their values and their meaning changes.
    /// </summary>
    public void OnLengthChanged(int index)
    {
        var nameAndUnit = lengthNameAndUnit[index];
        var simpleBox = GlobalDataController.AugmentedRealityData.Model.simpleBox;
        // The model keeps the unit as the enum member's name.
        simpleBox.visibleUnit = nameAndUnit.Item2.ToString();
        SetLengthLabel(nameAndUnit.Item1);
        UpdateValuesInSimpleBoxModel(simpleBox);
    }

    private void SetLengthLabel(string lengthAsString)
    {
        SetLengthLabel(width, lengthAsString);
        SetLengthLabel(height, lengthAsString);
        SetLengthLabel(depth, lengthAsString);
    }

    private void SetLengthLabel(InputField inputField, string text)
    {
        // Each InputField needs a child named LengthLabel with a Text component. Otherwise Find
        // returns null and this throws.
        inputField.transform.Find("LengthLabel").gameObject.GetComponent<Text>().text = text;
    }

    private void UpdateValuesInSimpleBoxModel(SimpleBox simpleBox)
    {
        var visibleUnit = simpleBox.GetVisibleUnit();
        simpleBox.height = lengthConverter.ConvertToMeter(height.text, visibleUnit);
        simpleBox.width = lengthConverter.ConvertToMeter(width.text, visibleUnit);
        simpleBox.depth = lengthConverter.ConvertToMeter(depth.text, visibleUnit);
        SetCubeSize(simpleBox);
    }

    public void Reset()
    {
        // Restores the model's sizes and then reuses the Start path to redraw the cube, dropdown
        // and fields from the model.
        GlobalDataController.ResetSize();
        InitializeCubeAndFields(GlobalDataController.AugmentedRealityData.Model.simpleBox);
        ResetRotation();
    }

    private void ResetRotation()
    {
        // Slerp clamps its factor to 1, so once the game has run for a second or more the cube
        // snaps fully back to its starting rotation.
        cube.transform.rotation = Quaternion.Slerp(cube.transform.rotation, originalRotationValue,
            Time.time * rotationResetSpeed);
    }

    /// <summary>
    /// The text is taken in the visible unit and stored in meters. For example, "30" with Inch
    /// stores about 0.762, and the cube is then rescaled.
    /// </summary>
    public void OnEndEditHeight(string height)
    {
        var simpleBox = GetSimpleBox();
        SetHeightInMeterToModel(height, simpleBox);

        SetCubeSize(simpleBox);
    }

    private void SetHeightInMeterToModel(string height, SimpleBox simpleBox)
    {
        simpleBox.height = lengthConverter.ConvertToMeter(height, simpleBox.GetVisibleUnit());
    }

    public void OnEndEditWidth(string width)
    {
        var simpleBox = GetSimpleBox();

        SetWidthInMeterToModel(width, simpleBox);
        SetCubeSize(simpleBox);
    }

    private void SetWidthInMeterToModel(string width, SimpleBox simpleBox)
    {
        simpleBox.width = lengthConverter.ConvertToMeter(width, simpleBox.GetVisibleUnit());
    }

    public void OnEndEditDepth(string depth)
    {
        var simpleBox = GetSimpleBox();
        SetDepthInMeterToModel(depth, simpleBox);
        SetCubeSize(simpleBox);
    }

    private void SetDepthInMeterToModel(string depth, SimpleBox simpleBox)
    {
        simpleBox.depth = lengthConverter.ConvertToMeter(depth, simpleBox.GetVisibleUnit());
    }

    private static SimpleBox GetSimpleBox()
    {
        return GlobalDataController.AugmentedRealityData.Model.simpleBox;
    }

    private void SetCubeSize(SimpleBox simpleBox)
    {
        var vector = cube.transform.localScale;
        var size = ConvertToCubeSize(simpleBox.GetWidth(), simpleBox.GetHeight(), simpleBox.GetDepth());
        vector.Set(size.Item1, size.Item2, size.Item3);
        cube.transform.localScale = vector;
    }

    /// <summary>
    /// Example: x = 0.5, y = 1, z = 0.25 gives max 1 at index 1 and scaled sizes (90, 180, 45).
    /// </summary>
    private Tuple<float, float, float> ConvertToCubeSize(float x, float y, float z)
    {
        List<float> sizes = new List<float>();
        sizes.Add(x);
        sizes.Add(y);
        sizes.Add(z);
        var max = sizes.Max();
        // On a tie, IndexOf picks the first; the tied others also compute to max / max × 180 =
        // 180.
        var index = sizes.IndexOf(max);
        var scaledSizes = new List<float>();
        for (var i = 0; i < sizes.Count; i++)
        {
            if (i == index)
            {
                scaledSizes.Add(MaxScale);
            }
            else
            {
                scaledSizes.Add(sizes[i] / max * MaxScale);
            }
        }

        // When every size is 0 or less, max is not positive and the division gives NaN or other
        // non-finite values, so the raw sizes are returned unchanged.
        if (sizes.Any(f => f > 0))
        {
            return new Tuple<float, float, float>(
                ConvertValueToVisibleValue(scaledSizes[0]),
                ConvertValueToVisibleValue(scaledSizes[1]),
                ConvertValueToVisibleValue(scaledSizes[2]));
        }
        else
        {
            return new Tuple<float, float, float>(
                sizes[0],
                sizes[1],
                sizes[2]);
        }
    }

    private float ConvertValueToVisibleValue(float value)
    {
        // A zero or negative dimension becomes a small positive scale, so the cube never gets a
        // zero or negative axis while another dimension is positive.
        return value <= 0 ? 0.0001f : value;
    }
}
