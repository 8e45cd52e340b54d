using System.Runtime.InteropServices;
using SpreadMatrixLib;

namespace QUAREVIA.Application.IC.SpreadMatrixWrapper
{
    /// <summary>
    /// Holds, unsubscribes and releases the host's COM providers.
    /// </summary>
    internal static class ICProvidersUtils
    {
        #region Methods

        /// <summary>
        /// Keeps the reference to the provider.
        /// </summary>
        public static void InitializeComReference<T>(ref T field, T value)
            where T : class
        {
            field = value;
        }

        /// <summary>
        /// Unsubscribes the consumer from the provider, when there is one.
        /// </summary>
        public static void UnsubscribeConsumer(ISpreadMatrixSettingsProvider provider, ISpreadMatrixSettingsConsumer consumer)
        {
            provider?.Unsubscribe(consumer);
        }

        /// <summary>
        /// Releases the object when it is a COM object, and always clears the field.
        /// </summary>
        public static void ReleaseCOMObject<T>(ref T comObject)
            where T : class
        {
            if (comObject != null && Marshal.IsComObject(comObject))
            {
                Marshal.ReleaseComObject(comObject);
            }
            comObject = null;
        }

        #endregion
    }
}
