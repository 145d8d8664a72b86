using System;

namespace Dravolio.AugmentedRealityProductModel.V1
{
    /// <summary>
    /// The displayed and underlying unit of a value.
    /// </summary>
    [Serializable]
    public enum Unit
    {
        /// <summary>
        /// Saved by integer value; append units, since reordering changes stored data.
        /// </summary>
        Millimeter,
        Centimeter,
        Meter,
        Foot,
        Inch,
        Yard
    }

    [Serializable]
    public enum ComplexModelType
    {
        Obj
    }

    [Serializable]
    public enum Face
    {
        /// <summary>
        /// None is zero, so default(Face) is None.
        /// </summary>
        None,
        Front,
        Back,
        Top,
        Bottom,
        Left,
        Right
    }
}
