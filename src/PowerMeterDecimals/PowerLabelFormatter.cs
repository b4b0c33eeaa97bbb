using System;

namespace PowerMeterDecimals
{
    /// <summary>
    /// Builds the swing power-bar label text.
    /// </summary>
    public static class PowerLabelFormatter
    {
        /// <summary>Tag shown next to a Rocket Driver bonus label.</summary>
        public const string ROCKET_DRIVER_TAG = "RD";

        /// <summary>Tag shown next to a Jumbo Burger bonus label.</summary>
        public const string JUMBO_BURGER_TAG = "JB";

        /// <summary>
        /// Tag shown when the label value differs from the true power
        /// for an unidentified reason.
        /// </summary>
        public const string UNKNOWN_REMAP_TAG = "vanilla";

        // Converts normalized power to a percentage.
        private const float PERCENT_SCALE = 100f;

        // Guard subtracted before ceiling so values that land a hair above a
        // whole percent through float error stay on that value instead of
        // rounding up past it.
        /// <summary>
        /// For example, 0.97f * 100 may come out as 97.00001, which would ceil to 98. Minus the
        /// guard, it ceils to 97.
        /// </summary>
        private const float CEIL_GUARD = 0.0001f;

        // Two decimal places.
        private const string TRUE_PERCENT_FORMAT = "F2";

        // The true percent (2dp) leads; the tag and the vanilla percent (0dp)
        // trail in parentheses.
        private const string REMAPPED_FORMAT = "{0}  ({1} {2})";

        /// <summary>
        /// Formats a swing's power for the bar label.
        /// </summary>
        /// <param name="trueCharge">Resolved normalized power.</param>
        /// <param name="labelPower">Normalized value the game shows on the bar.</param>
        /// <param name="remapTag">Null or empty for a vanilla swing; else the tag to show beside the vanilla percent.</param>
        /// <returns>e.g. "97.00" for a vanilla swing, "105.00  (RD 100)" for a remapped one.</returns>
        public static string Format(float trueCharge, float labelPower, string remapTag)
        {
            // "F2" rounds and uses the current culture's decimal separator, so 0.9734 gives
            // "97.34".
            string truePercent = (trueCharge * PERCENT_SCALE).ToString(TRUE_PERCENT_FORMAT);

            // Null/empty remapTag means vanilla swing, so emit the lean form with no extra tag.
            if (string.IsNullOrEmpty(remapTag))
            {
                return truePercent;
            }

            // For example, trueCharge 1.05, labelPower 1.0 and tag "RD" give "105.00  (RD 100)".
            return string.Format(REMAPPED_FORMAT, truePercent, remapTag, GetVanillaPercent(labelPower));
        }

        /// <summary>
        /// Vanilla's whole percent for a given normalized label power (power * 100 minus a small guard, then ceil).
        /// </summary>
        public static int GetVanillaPercent(float labelPower)
        {
            // Any fraction above the guard rounds up, so 0.971 gives 98 and 0.0 gives 0.
            return (int)Math.Ceiling(labelPower * PERCENT_SCALE - CEIL_GUARD);
        }
    }
}
