using System;
using System.Globalization;

namespace QUAREVIA.Framework.Core.Utility
{
    /// <summary>
    /// Argument and state checks shared by the framework and its clients.
    /// </summary>
    public static class QUAREVIAUtils
    {
        #region Public methods

        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> named after the argument when it is null.
        /// </summary>
        public static void VerifyArgumentNotNull(object argument, string argumentName)
        {
            if (argument == null)
            {
                throw new ArgumentNullException(argumentName);
            }
        }

        /// <summary>
        /// Returns the argument, or throws <see cref="ArgumentNullException"/> when it is null.
        /// </summary>
        public static T EnsureArgumentNotNull<T>(this T argument, string argumentName)
        {
            VerifyArgumentNotNull(argument, argumentName);
            return argument;
        }

        /// <summary>
        /// Throws <see cref="ArgumentException"/> with the message when the condition is false.
        /// </summary>
        public static void VerifyArgument(bool condition, string message)
        {
            if (!condition)
            {
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// Throws <see cref="InvalidOperationException"/> with the formatted message when the
        /// condition is false.
        /// </summary>
        public static void Verify(bool condition, string format, params object[] args)
        {
            if (!condition)
            {
                throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, format, args));
            }
        }

        #endregion
    }
}
