using Dravolio.AugmentedRealityProductModel.V1;
using UnityEngine;

public static class GlobalDataController
{
    /// <summary>
    /// The model as the shop gave it; ResetSize goes back to its sizes.
    /// </summary>
    public static AugmentedRealityProductModel OriginAugmentedRealityProductModel { get; private set; }

    public static AugmentedRealityData AugmentedRealityData { get; private set; }

    /// <summary>
    /// Keeps the shop's model and gives the screens a copy of it to work on.
    /// </summary>
    public static void SetOriginAugmentedRealityProductModel(AugmentedRealityProductModel model)
    {
        OriginAugmentedRealityProductModel = model;
        AugmentedRealityData = new AugmentedRealityData
        {
            Model = JsonUtility.FromJson<AugmentedRealityProductModel>(JsonUtility.ToJson(model))
        };
    }

    public static void ResetSize()
    {
        var origin = OriginAugmentedRealityProductModel.simpleBox;
        var simpleBox = AugmentedRealityData.Model.simpleBox;
        simpleBox.height = origin.height;
        simpleBox.width = origin.width;
        simpleBox.depth = origin.depth;
    }
}
