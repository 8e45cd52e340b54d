using System.Globalization;

namespace QUAREVIA.Framework.Core.Utility
{
    /// <summary>
    /// Facts about the machine the application runs on.
    /// </summary>
    public static class EnvironmentUtil
    {
        /// <summary>
        /// Gets the machine's culture, as it was when the application started.
        /// </summary>
        public static CultureInfo SystemCulture { get; } = CultureInfo.CurrentCulture;
    }
}
