/*
 * Input controller for platforms without native edit boxes. Every method is empty except
 * SetCubeSizeOnInputFields, which converts each model dimension from meters into the box's visible
 * unit and writes it into the Unity InputField text.
 */
using Dravolio.AugmentedRealityProductModel.V1;
using UnityEngine.UI;

public class CommonInputFieldController : IInputController
{
    private readonly InputField height;
    private readonly InputField width;
    private readonly InputField depth;

    public CommonInputFieldController(InputField height, InputField width, InputField depth)
    {
        this.height = height;
        this.width = width;
        this.depth = depth;
    }

    public void InitializeNativeEditBoxFields()
    {
    }

    public void ClickOutsideNativeFields()
    {
    }

    public void UpdateValuesFromTextFieldToModel()
    {
    }

    public void OnDestroy()
    {
    }

    public void SetCubeSizeOnInputFields(SimpleBox simpleBox, LengthConverter lengthConverter)
    {
        // The unit comes from the box itself, so the fields show the numbers in whichever unit the
        // dropdown last stored on the model.
        var visibleUnit = simpleBox.GetVisibleUnit();
        height.text = lengthConverter.GetLength(simpleBox.height, visibleUnit);
        width.text = lengthConverter.GetLength(simpleBox.width, visibleUnit);
        depth.text = lengthConverter.GetLength(simpleBox.depth, visibleUnit);
    }

    public void SetNativeEditBoxVisible(bool visible)
    {
    }
}
