/*
 * Binds three Unity InputFields to NativeEditBox components on Android and moves box dimensions
 * between those native boxes and the shared SimpleBox model. The owner builds it with three setter
 * delegates that turn typed text into the model's meter values. It must then call
 * InitializeNativeEditBoxFields before any other method, because that call looks up the native
 * boxes and wires the Return key. Text typed into the native boxes reaches the model only through
 * UpdateValuesFromTextFieldToModel. SetCubeSizeOnInputFields writes model values back into the
 * boxes.
 */
using System;
using Dravolio.AugmentedRealityProductModel.V1;
using UnityEngine.UI;

public class AndroidNativeInputFieldController : IInputController
{
    private readonly InputField height;
    private readonly InputField width;
    private readonly InputField depth;
    /// <summary>
    /// Supplied by the owner. Each setter takes text in the box's visible unit and stores the meter
    /// value on the given SimpleBox.
    /// </summary>
    private readonly Action<string, SimpleBox> setWidthInMeterToModel;
    private readonly Action<string, SimpleBox> setHeightInMeterToModel;
    private readonly Action<string, SimpleBox> setDepthInMeterToModel;


    public AndroidNativeInputFieldController(InputField height, InputField width, InputField depth,
        Action<string, SimpleBox> setWidthInMeterToModel,
        Action<string, SimpleBox> setHeightInMeterToModel, Action<string, SimpleBox> setDepthInMeterToModel)
    {
        this.height = height;
        this.width = width;
        this.depth = depth;
        this.setWidthInMeterToModel = setWidthInMeterToModel;
        this.setHeightInMeterToModel = setHeightInMeterToModel;
        this.setDepthInMeterToModel = setDepthInMeterToModel;
    }

    /// <summary>
    /// These stay null until InitializeNativeEditBoxFields runs. Each InputField must carry a
    /// NativeEditBox component, or every later member call on these fields throws.
    /// </summary>
    private NativeEditBox nativeEditBoxHeight;
    private NativeEditBox nativeEditBoxWidth;
    private NativeEditBox nativeEditBoxDepth;

    public void InitializeNativeEditBoxFields()
    {
        nativeEditBoxHeight = height.GetComponent<NativeEditBox>();
        nativeEditBoxWidth = width.GetComponent<NativeEditBox>();
        nativeEditBoxDepth = depth.GetComponent<NativeEditBox>();

        // Return moves focus from depth to width, then from width to height. A Return on height
        // drops focus, so the keyboard walks through the fields in the order depth, width, height.
        nativeEditBoxDepth.OnReturnPressed.AddListener(GoToWidth);
        nativeEditBoxWidth.OnReturnPressed.AddListener(GoToHeight);
        nativeEditBoxHeight.OnReturnPressed.AddListener(LostHeightFocus);
    }

    public void ClickOutsideNativeFields()
    {
        nativeEditBoxDepth.SetFocus(false);
        nativeEditBoxWidth.SetFocus(false);
        nativeEditBoxHeight.SetFocus(false);
    }

    public void UpdateValuesFromTextFieldToModel()
    {
        // Reads the native boxes' text rather than the InputFields' text, and writes all three
        // values into the shared model's SimpleBox.
        var simpleBox = GlobalDataController.AugmentedRealityData.Model.simpleBox;

        setDepthInMeterToModel.Invoke(nativeEditBoxDepth.text, simpleBox);
        setWidthInMeterToModel.Invoke(nativeEditBoxWidth.text, simpleBox);
        setHeightInMeterToModel.Invoke(nativeEditBoxHeight.text, simpleBox);
    }

    public void SetCubeSizeOnInputFields(SimpleBox simpleBox, LengthConverter lengthConverter)
    {
        var visibleUnit = simpleBox.GetVisibleUnit();
        nativeEditBoxHeight.text = lengthConverter.GetLength(simpleBox.height, visibleUnit);
        nativeEditBoxWidth.text = lengthConverter.GetLength(simpleBox.width, visibleUnit);
        nativeEditBoxDepth.text = lengthConverter.GetLength(simpleBox.depth, visibleUnit);
    }

    public void OnDestroy()
    {
        // Removes the same method groups that were added, so the native boxes keep no callbacks
        // into this object once it is destroyed.
        nativeEditBoxDepth.OnReturnPressed.RemoveListener(GoToWidth);
        nativeEditBoxWidth.OnReturnPressed.RemoveListener(GoToHeight);
        nativeEditBoxHeight.OnReturnPressed.RemoveListener(LostHeightFocus);
    }

    private void LostHeightFocus()
    {
        nativeEditBoxHeight.SetFocus(false);
    }

    private void GoToHeight()
    {
        nativeEditBoxHeight.SetFocus(true);
    }

    private void GoToWidth()
    {
        nativeEditBoxWidth.SetFocus(true);
    }

    public void SetNativeEditBoxVisible(bool visible)
    {
        nativeEditBoxHeight.SetVisible(visible);
        nativeEditBoxWidth.SetVisible(visible);
        nativeEditBoxDepth.SetVisible(visible);
    }
}
