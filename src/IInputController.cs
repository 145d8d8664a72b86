/*
 * Declares the contract for input controllers; only SetCubeSizeOnInputFields and
 * SetNativeEditBoxVisible take arguments, and no member returns a value.
 */
using Dravolio.AugmentedRealityProductModel.V1;

public interface IInputController
{
    void InitializeNativeEditBoxFields();

    void ClickOutsideNativeFields();

    void UpdateValuesFromTextFieldToModel();

    void OnDestroy();

    void SetCubeSizeOnInputFields(SimpleBox simpleBox, LengthConverter lengthConverter);

    void SetNativeEditBoxVisible(bool visible);
}
