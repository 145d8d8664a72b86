/*
 * Loads localized sharing texts once at Start. ShareMarker then passes them to the native share
 * call, so the texts must be loaded before the share button is used.
 */
using UnityEngine;

public class ShareMarkerController : MonoBehaviour
{
    private const string AugmentedRealityMarkerFileName = "Augmented Reality Marker.pdf";

    private string sharingTitle;
    private string sharingSubject;
    private string sharingMessage;
    private string sharingErrorMessage;
    private string ok;

    protected void Start()
    {
        Localize();
    }

    public void ShareMarker()
    {
        // Uses the strings filled by Localize. If Start has not run yet, they are still null.
        NativeCalls.ShareMarker(sharingTitle, sharingSubject, sharingMessage, sharingErrorMessage);
    }

    private void Localize()
    {
        // Each text is looked up by key through the LocalizationManager singleton.
        sharingErrorMessage = LocalizationManager.instance.GetLocalizedValue("sharing_errorMessage");
        sharingTitle = LocalizationManager.instance.GetLocalizedValue("sharing_title");
        sharingMessage = LocalizationManager.instance.GetLocalizedValue("sharing_message");
        // The subject text depends on the shop. Any shop other than elvolix gets the alrotec
        // text.
        if (GlobalGameController.GetShop() == Shop.elvolix)
            sharingSubject = LocalizationManager.instance.GetLocalizedValue("sharing_subject_elvolix");
        else
            sharingSubject = LocalizationManager.instance.GetLocalizedValue("sharing_subject_alrotec");
    }
}
