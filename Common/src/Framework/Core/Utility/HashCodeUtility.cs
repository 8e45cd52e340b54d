namespace QUAREVIA.Framework.Core.Utility
{
    /// <summary>
    /// Combines field hash codes: start from <see cref="SEED"/> and fold each field in with
    /// <see cref="hash"/>.
    /// </summary>
    public static class HashCodeUtility
    {
        public const int SEED = 17;

        /// <summary>
        /// Folds the value's hash code (0 for null) into the seed.
        /// </summary>
        public static int hash(int seed, object value)
        {
            return unchecked(seed * 31 + (value == null ? 0 : value.GetHashCode()));
        }
    }
}
