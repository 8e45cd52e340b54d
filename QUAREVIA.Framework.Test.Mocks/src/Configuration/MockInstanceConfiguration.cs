using QUAREVIA.Framework.Core.ComponentsContract;
using QUAREVIA.Framework.Core.Components.Configuration;
using System;
using System.Xml;
using System.Security;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace QUAREVIA.Framework.Test.Mocks.Configuration
{
    /// <summary>
    /// Instance configuration built in memory for tests; optional argument lookups are delegated to
    /// ConfigUtil over this object.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class MockInstanceConfiguration : IInstanceConfiguration
    {
        #region string IInstanceConfiguration.Name

        public string Name
        {
            get { return _instanceName; }
            set { _instanceName = value; }
        }

        /// <summary>
        /// IDictionary&lt;string, string&gt; IInstanceConfiguration.Arguments object property getter.
        /// </summary>
        /// <remarks>
        /// Implementation of IInstanceConfiguration.Arguments.
        /// </remarks>
        public IDictionary<string, string> Arguments
        {
            get
            {
                return _arguments;
            }
        }
        #endregion

        /// <summary>
        /// XmlElement Configuration object property getter.
        /// </summary>
        public XmlElement Configuration
        {
            get
            {
                return _configuration;
            }
        }
        /// <summary>
        /// Optionally get argument from arguments, return default value if no arguments found.
        /// </summary>
        /// <remarks>
        /// Implementation of IInstanceConfiguration.GetOptionalArgument.
        /// </remarks>
        /// <param name="name">Argument name to search for in argument dictionary.</param>
        /// <param name="defaultValue">The default value that will be returned if no argument is found.</param>
        /// <returns>Return argument in argument dictionary if found, or default value if not found.</returns>
        public string GetOptionalArgument(string name, string defaultValue)
        {
            return _configUtil.GetOptionalArgument(name, defaultValue);
        }

        /// <summary>
        /// Optionally get argument from arguments, return default value if no arguments found.
        /// </summary>
        /// <remarks>
        /// Implementation of IInstanceConfiguration.GetOptionalArgument.
        /// </remarks>
        /// <param name="name">Argument name to search for in argument dictionary.</param>
        /// <param name="defaultValue">The default value that will be returned if no argument is found.</param>
        /// <returns>Return argument in argument dictionary if found, or default value if not found.</returns>
        public T GetOptionalArgument<T>(string name, T defaultValue)
        {
            return _configUtil.GetOptionalArgument(name, defaultValue);
        }

        /// <summary>
        /// tries to get optional argument with specified name and returns whether argument was found or not.
        /// </summary>
        /// <typeparam name="T">Type of argument value.</typeparam>
        /// <param name="name">Argument name to search for in argument dictionary.</param>
        /// <param name="value">Output param - argument retrieved.</param>
        /// <returns>True if argument was found and parsed, false otherwise.</returns>
        public bool GetOptionalArgument<T>(string name, out T value)
        {
            return _configUtil.GetOptionalArgument<T>(name, out value);
        }

        #region Ctors
        public MockInstanceConfiguration(IDictionary<string, string> arguments, XmlElement configuration)
        {
            _configuration = configuration;
            _arguments = arguments;
            // Must run after both fields are set, since ConfigUtil receives this instance.
            _configUtil = new ConfigUtil(this);
        }

        public MockInstanceConfiguration(IDictionary<string, string> arguments) : this(arguments, null)
        {
        }

        public MockInstanceConfiguration(XmlElement configuration) : this(new Dictionary<string, string>(), configuration)
        {
        }

        public MockInstanceConfiguration() : this((XmlElement)null)
        {
        }

        /// <summary>
        /// Parses NUL-separated "name=value" pairs. Only the first '=' splits, so "a=b=c" gives
        /// a -&gt; "b=c".
        /// </summary>
        public MockInstanceConfiguration(string arguments, XmlElement configuration) : this(configuration)
        {
            char[] delimiter = { '=' };
            string[] splitArg;

            foreach (string argument in arguments.Split('\0'))
            {
                
                splitArg = argument.Split(delimiter, 2);
                // Empty entries, such as after a trailing separator, are skipped; a later
                // duplicate name overwrites the earlier value.
                if (splitArg[0].Length > 0)
                {
                    // An entry without '=' yields a one-element array, so this index throws
                    // IndexOutOfRangeException.
                    this._arguments[splitArg[0]] = splitArg[1];
                }
            }
        }

        public MockInstanceConfiguration(string arguments) : this(arguments, null){ }
        #endregion

        #region Private fields

        string _instanceName = string.Empty;

        private XmlElement _configuration;
        private IDictionary<string, string> _arguments;
        private ConfigUtil _configUtil;

        #endregion
    }
}
