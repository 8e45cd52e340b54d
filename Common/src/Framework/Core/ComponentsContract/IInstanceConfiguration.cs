using System.Collections.Generic;
using System.Xml;

namespace QUAREVIA.Framework.Core.ComponentsContract
{
    /// <summary>
    /// The arguments and XML configuration of one named component instance.
    /// </summary>
    public interface IInstanceConfiguration
    {
        string Name { get; }

        IDictionary<string, string> Arguments { get; }

        XmlElement Configuration { get; }

        string GetOptionalArgument(string name, string defaultValue);

        T GetOptionalArgument<T>(string name, T defaultValue);

        /// <summary>
        /// Returns true if the argument was found and parsed, false otherwise.
        /// </summary>
        bool GetOptionalArgument<T>(string name, out T value);
    }
}
