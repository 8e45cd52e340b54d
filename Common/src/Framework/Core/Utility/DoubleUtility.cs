namespace QUAREVIA.Framework.Core.Utility
{
    /// <summary>
    /// Compares doubles within a small tolerance.
    /// </summary>
    public static class DoubleUtility
    {
        private const double EPSILON = 1e-9;

        /// <summary>
        /// Returns 0 when both are null or differ by less than the tolerance; a null sorts below a
        /// value; otherwise the sign of the difference.
        /// </summary>
        public static int Compare(double? first, double? second)
        {
            if (!first.HasValue || !second.HasValue)
            {
                return first.HasValue.CompareTo(second.HasValue);
            }
            var difference = first.Value - second.Value;
            return difference > EPSILON ? 1 : difference < -EPSILON ? -1 : 0;
        }
    }
}
