using System;
using System.Diagnostics;
using System.Globalization;

namespace QUAREVIA.Framework.Core.Utility
{
    /// <summary>
    /// The application log, written through <see cref="Trace"/>. Logging never throws.
    /// </summary>
    public static class Log
    {
        #region Public properties

        /// <summary>
        /// Gets or sets whether debug messages are wanted; callers check it before building one.
        /// </summary>
        public static bool IsDebugEnabled { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Logs a formatted error.
        /// </summary>
        public static void Error(string format, params object[] args)
        {
            write("ERROR", format, args);
        }

        /// <summary>
        /// Logs an error with its exception.
        /// </summary>
        public static void Error(Exception exception, string message)
        {
            write("ERROR", "{0} {1}", new object[] { message, exception });
        }

        /// <summary>
        /// Logs a formatted warning.
        /// </summary>
        public static void Warn(string format, params object[] args)
        {
            write("WARN", format, args);
        }

        /// <summary>
        /// Logs a formatted debug message.
        /// </summary>
        public static void Debug(string format, params object[] args)
        {
            write("DEBUG", format, args);
        }

        #endregion

        #region Private methods

        private static void write(string level, string format, object[] args)
        {
            string message;
            try
            {
                message = string.Format(CultureInfo.InvariantCulture, format, args);
            }
            catch (FormatException)
            {
                message = format;
            }
            try
            {
                Trace.WriteLine(message, level);
            }
            catch (Exception)
            {
                // A failing listener must not break the caller.
            }
        }

        #endregion
    }
}
