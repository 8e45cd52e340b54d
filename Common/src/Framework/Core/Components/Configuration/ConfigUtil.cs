using System;
using System.ComponentModel;
using QUAREVIA.Framework.Core.ComponentsContract;
using QUAREVIA.Framework.Core.Utility;

namespace QUAREVIA.Framework.Core.Components.Configuration
{
    /// <summary>
    /// Reads optional arguments of an instance configuration, converting their text with the
    /// target type's converter in the invariant culture. The arguments are read on every call.
    /// </summary>
    public sealed class ConfigUtil
    {
        #region Private fields

        private readonly IInstanceConfiguration _configuration;

        #endregion

        #region Constructors

        public ConfigUtil(IInstanceConfiguration configuration)
        {
            QUAREVIAUtils.VerifyArgumentNotNull(configuration, nameof(configuration));
            _configuration = configuration;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns the argument's text, or the default value when there is no such argument.
        /// </summary>
        public string GetOptionalArgument(string name, string defaultValue)
        {
            string value;
            return tryGetText(name, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Returns the converted argument, or the default value when it is missing or does not
        /// convert.
        /// </summary>
        public T GetOptionalArgument<T>(string name, T defaultValue)
        {
            T value;
            return GetOptionalArgument(name, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Returns true if the argument was found and parsed, false otherwise.
        /// </summary>
        public bool GetOptionalArgument<T>(string name, out T value)
        {
            value = default(T);
            string text;
            if (!tryGetText(name, out text))
            {
                return false;
            }
            try
            {
                value = (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(text.Trim());
                return true;
            }
            catch (Exception)
            {
                // The converters report bad text with several exception types, some of them plain
                // Exception.
                value = default(T);
                return false;
            }
        }

        #endregion

        #region Private methods

        private bool tryGetText(string name, out string text)
        {
            QUAREVIAUtils.VerifyArgumentNotNull(name, nameof(name));
            text = null;
            var arguments = _configuration.Arguments;
            return arguments != null && arguments.TryGetValue(name, out text);
        }

        #endregion
    }
}
