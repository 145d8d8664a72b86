using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controller which contains methods to display on an error message on the interface.
/// </summary>
public abstract class ErrorMessageController : MonoBehaviour {
    // The error message to display is the content of this editor element.
    [SerializeField] protected Text errorText;
    // Game object containing the error box. It is deactivated by default and is activated
    // when an error should be shown to the user.
    [SerializeField] protected GameObject errorTextGameObject;
    /// <summary>
    /// Display an information message to the user. Should be red like an error message.
    /// </summary>
    /// <param name="message">The message to be displayed to the user</param>
    public abstract void DisplayInformation(string message);
    /// <summary>
    /// Remove a message from the error box.
    /// </summary>
    /// <param name="message">The message to remove from the box.</param>
    public abstract void HideMessage(string message);
}
