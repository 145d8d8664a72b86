using System;
using System.Collections.Generic;

namespace Dravolio.AugmentedRealityProductModel.V1
{
    /// <summary>
    /// The product as the shop describes it.
    /// </summary>
    [Serializable]
    public class AugmentedRealityProductModel
    {
        public SimpleBox simpleBox;
    }

    [Serializable]
    public class SimpleBox
    {
        /// <summary>
        /// Sizes in meters, as text in the current culture; blank when unset.
        /// </summary>
        public string height;
        public string width;
        public string depth;
        /// <summary>
        /// The name of the Unit that the sizes are shown in.
        /// </summary>
        public string visibleUnit;
        public List<SimpleBoxImage> images;

        public Unit GetVisibleUnit()
        {
            return (Unit) Enum.Parse(typeof(Unit), visibleUnit);
        }

        public float GetHeight()
        {
            return ToFloat(height);
        }

        public float GetWidth()
        {
            return ToFloat(width);
        }

        public float GetDepth()
        {
            return ToFloat(depth);
        }

        private static float ToFloat(string meters)
        {
            return string.IsNullOrWhiteSpace(meters) ? 0 : float.Parse(meters);
        }
    }

    [Serializable]
    public class SimpleBoxImage
    {
        public string url;
    }
}
