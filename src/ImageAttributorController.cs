using UnityEngine;

/// <summary>
/// The image screen: puts the image that the user clicks on the cube.
/// </summary>
public class ImageAttributorController : Controller
{
    [SerializeField] private GameObject cube;
    [SerializeField] private LoadingImagesSpinner loadingImagesSpinner;

    private AugmentedRealityData augmentedRealityData;

    public void OnImageLoaded(AugmentedRealityData data)
    {
        augmentedRealityData = data;
        loadingImagesSpinner.StopSpinner();
    }

    public void ImageClicked(string url)
    {
        cube.GetComponent<Renderer>().material.mainTexture = augmentedRealityData.ModelTexturesByUrl[url];
    }

    public override void GoToLastScene()
    {
        GlobalGameController.GoToScene("Vuforia");
    }
}
