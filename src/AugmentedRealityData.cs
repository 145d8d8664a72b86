using System.Collections.Generic;
using Dravolio.AugmentedRealityProductModel.V1;
using UnityEngine;

/// <summary>
/// What the screens share: the working copy of the product model and the downloaded textures.
/// </summary>
public class AugmentedRealityData
{
    public AugmentedRealityProductModel Model { get; set; }

    public Dictionary<string, Texture2D> ModelTexturesByUrl { get; } = new Dictionary<string, Texture2D>();
}
