/// <summary>
/// Tells the user in the error box that images could not be downloaded.
/// </summary>
public class DownloadController : ErrorMessageController
{
    public void ErrorWhenDownloading()
    {
        DisplayInformation(LocalizationManager.instance.GetLocalizedValue("download_errorMessage"));
    }

    public override void DisplayInformation(string message)
    {
        errorText.text = message;
        errorTextGameObject.SetActive(true);
    }

    public override void HideMessage(string message)
    {
        errorText.text = string.Empty;
        errorTextGameObject.SetActive(false);
    }
}
