namespace QUAREVIA.Framework.Core.Utility
{
    /// <summary>
    /// Reports broken expectations without stopping the caller, which goes on with its fallback.
    /// </summary>
    public static class ErrorHandlingUtils
    {
        /// <summary>
        /// Logs the message as an error when the condition is false; never throws.
        /// </summary>
        public static void Assert(bool condition, string message)
        {
            if (!condition)
            {
                Log.Error("[Assert] {0}", message);
            }
        }
    }
}
