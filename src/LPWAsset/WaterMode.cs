using System;

namespace LPWAsset {
    /// <summary>
    /// Specifies the mode for the normal rendering path.
    /// </summary>
    [Serializable, Flags]
    public enum WaterMode {
        /// <summary>
        /// Flags: Simple sets no bits, and Reflective | Refractive gives 3.
        /// </summary>
        Simple = 0,
        Reflective = 1,
        Refractive = 2
    }
}
