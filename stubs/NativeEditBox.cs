// Stand-in for the NativeEditBox plug-in, which lays the phone's own text box over an InputField.
// A small working replacement: its text is the InputField's; focus and visibility are kept for the
// host (example/) to show.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class NativeEditBox : MonoBehaviour
{
    public UnityEvent OnReturnPressed = new UnityEvent();

    /// <summary>
    /// The phone's keyboard serves one box at a time.
    /// </summary>
    private static NativeEditBox focused;

    public bool hasFocus => focused == this;
    public bool visible { get; private set; } = true;

    public string text
    {
        get => GetComponent<InputField>().text;
        set => GetComponent<InputField>().text = value;
    }

    public void SetFocus(bool focus)
    {
        if (focus) focused = this;
        else if (focused == this) focused = null;
    }

    public void SetVisible(bool visibility) => visible = visibility;
}
