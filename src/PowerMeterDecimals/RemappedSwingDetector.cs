using System.Reflection;
using UnityEngine;

namespace PowerMeterDecimals
{
    /// <summary>
    /// Detects whether the current swing was remapped (Rocket Driver or
    /// Jumbo Burger) via the game's non-public GetSwingType().
    ///
    /// The method is looked up by reflection and the lookup is cached.
    /// </summary>
    internal static class RemappedSwingDetector
    {
        // A label/power gap wider than this is treated as a remapped swing
        // when the swing type cannot be read.
        private const float REMAP_EPSILON = 0.0005f;

        /// <summary>
        /// Looked up once. If the method is missing this is null, and GetRemapTag then uses only
        /// the power gap.
        /// </summary>
        private static readonly MethodInfo GetSwingTypeMethod =
            typeof(PlayerGolfer).GetMethod("GetSwingType",
                BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Returns the remap tag for the swing currently shown on the bar, or
        /// null for a vanilla swing. Uses the local golfer's swing type when
        /// available; otherwise falls back to comparing label and true power.
        /// </summary>
        internal static string GetRemapTag(float trueCharge, float labelPower)
        {
            try
            {
                PlayerGolfer local = GameManager.LocalPlayerAsGolfer;
                if (local != null && GetSwingTypeMethod != null)
                {
                    SwingType type = (SwingType)GetSwingTypeMethod.Invoke(local, null);
                    // A readable swing type decides on its own, so a plain swing returns null here
                    // even if label and power differ.
                    return TagFor(type);
                }
            }
            catch { }

            // 0.0005 normalized is 0.05 of a percent. This is reached when there is no local
            // golfer, the method is missing, or the call throws.
            if (Mathf.Abs(labelPower - trueCharge) > REMAP_EPSILON)
                return PowerLabelFormatter.UNKNOWN_REMAP_TAG;

            return null;
        }

        private static string TagFor(SwingType swingType)
        {
            switch (swingType)
            {
                case SwingType.RocketDriver: return PowerLabelFormatter.ROCKET_DRIVER_TAG;
                case SwingType.JumboBurger: return PowerLabelFormatter.JUMBO_BURGER_TAG;
                // Any other swing type counts as vanilla.
                default: return null;
            }
        }
    }
}
