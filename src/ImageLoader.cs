/*
 * Downloads the product model's images that are not yet cached, adds them to the shared
 * URL-to-texture dictionary, and builds one clickable thumbnail for every cached texture. Start
 * runs LoadImages as a coroutine, and the thumbnails are created only after every download has
 * been tried. The controller is then told the images are ready. The download controller is told
 * about a failure only if at least one load reported an error. Listener removals are collected as
 * thumbnails are created and run in OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Dravolio.AugmentedRealityProductModel.V1;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ImageLoader : MonoBehaviour
{
    [SerializeField] [Tooltip("The GameObject where new images will be added as children")]
    private GameObject contentPanel;

    [SerializeField] [Tooltip("The controller which set the image to the cube.")]
    private ImageAttributorController controller;

    [SerializeField] private DownloadController downloadController;

    private readonly List<Action> unsubscribeActions = new List<Action>();
    /// <summary>
    /// The same dictionary object as AugmentedRealityData.ModelTexturesByUrl, so textures added
    /// here stay cached for other users of that data.
    /// </summary>
    private Dictionary<string, Texture2D> modelTexturesByUrl;


    protected void Start()
    {
        StartCoroutine(LoadImages());
    }

    public IEnumerator LoadImages()
    {
        var errorWhenDownloading = false;

        var augmentedRealityData = GlobalDataController.AugmentedRealityData;
        modelTexturesByUrl = augmentedRealityData.ModelTexturesByUrl;

        var simpleBoxImages = GlobalDataController.OriginAugmentedRealityProductModel.simpleBox.images;
        // Filtering before the loop keeps the Add below from throwing on a URL that is already a
        // key or that the list holds twice.
        var images = simpleBoxImages.Where(i => !modelTexturesByUrl.ContainsKey(i.url))
            .GroupBy(i => i.url).Select(g => g.First()).ToList();
        foreach (var image in images)
        {
            Texture2D texture = null;
            yield return DataLoader.LoadAndSetTexture(image.url,
                t => { texture = t; },
                () => { errorWhenDownloading = true; });
            // texture stays null unless the success callback set it, so a failed load adds no
            // entry and gets no thumbnail.
            if (texture != null) modelTexturesByUrl.Add(image.url, texture);
        }

        // Iterates the whole dictionary, so textures cached before this run also get thumbnails,
        // not only the ones just downloaded.
        CreateImages();
        controller.OnImageLoaded(augmentedRealityData);
        if (errorWhenDownloading) downloadController.ErrorWhenDownloading();
    }

    private void CreateImages()
    {
        foreach (var urlTexturePair in modelTexturesByUrl)
        {
            var g = new GameObject("Image");

            g.transform.SetParent(contentPanel.transform);

            var button = g.AddComponent<Button>();
            // Each iteration captures its own pair, so every button reports the URL of its own
            // texture.
            UnityAction onImageClicked = () => { controller.ImageClicked(urlTexturePair.Key); };
            button.onClick.AddListener(onImageClicked);
            // Kept so that OnDestroy can detach exactly this delegate from this button.
            unsubscribeActions.Add(() =>
            {
                button.onClick.RemoveListener(onImageClicked);
            });

            {
                var tex = urlTexturePair.Value;
                var rawImage = g.AddComponent<RawImage>();
                rawImage.texture = tex;

                var imageWidth = tex.width;
                var imageHeight = tex.height;
                var maxValue = Math.Max(imageHeight, imageWidth);
                // Scales the longer side to 1 and keeps the aspect ratio. For example, an 800×400
                // texture gives scaleFactor 1/800 and a local scale of (1, 0.5, 1).
                var scaleFactor = 1f / maxValue;

                var rect = g.GetComponent<RectTransform>();
                var scale = rect.localScale;
                scale.Set(scaleFactor * imageWidth, scaleFactor * imageHeight, 1f);
                var position = rect.localPosition;
                // Resets z so that parenting under the content panel leaves the thumbnail in the
                // panel's plane.
                position.z = 0;
                rect.localPosition = position;
                rect.localScale = scale;
            }
        }
    }

    protected void OnDestroy()
    {
        unsubscribeActions.ForEach(ua => ua());
    }
}
