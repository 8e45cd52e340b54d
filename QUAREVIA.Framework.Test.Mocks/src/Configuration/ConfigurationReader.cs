/*
 * Loads an XML configuration that is embedded as a manifest resource in the assembly of a given
 * type, and turns named instance entries into MockInstanceConfiguration objects. Both constructors
 * fill the single XmlDocument field, which exists before any constructor body runs.
 * GetInstanceConfiguration then queries that document by XPath. Resource lookup tries three names
 * in turn and throws ConfigurationNotFoundException if none of them yields text.
 */
using System;
using System.Xml;
using System.IO;
using QUAREVIA.Framework.Core.ComponentsContract;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace QUAREVIA.Framework.Test.Mocks.Configuration
{
    [ExcludeFromCodeCoverage]
    public class ConfigurationReader
    {
        #region consts
        private const string CONFIG_FOLDER = "Config";
        #endregion

        #region Ctors
        public ConfigurationReader(Type type)
        {
            // The default resource name is the type's short name plus "Config.xml", so a type Foo
            // gives "FooConfig.xml".
            string resourceName = type.Name + "Config.xml";

            try
            {
                _document.LoadXml(GetConfigurationFromResource(type, resourceName));
            }
            catch (XmlException exception)
            {
                // Only malformed XML is wrapped here. A missing resource already throws
                // ConfigurationNotFoundException from GetConfigurationFromResource.
                throw new ConfigurationNotFoundException(
                    string.Format("Configuration in {0} contained invalid xml.",
                                  resourceName), exception);
            }
        }

        public ConfigurationReader(Type type, string resourceName)
        {
            // Unlike the other constructor, this one lets an XmlException from malformed XML
            // propagate unwrapped.
            _document.LoadXml(GetConfigurationFromResource(type, resourceName));
        }

        #endregion

        #region Public methods

        public IInstanceConfiguration GetInstanceConfiguration(string name)
        {
            // Looks for an instance element directly under a root element named instances, matched
            // by its name attribute. Only the first match is used.
            string xPath = string.Format("instances/instance[@name=\"{0}\"]", name);

            XmlElement instanceElement = (XmlElement)_document.SelectSingleNode(xPath);
            if (instanceElement == null)
                throw new ConfigurationNotFoundException(string.Format("Configuration for instance '{0}' was not found", name));

            var args = new Dictionary<string, string>();

            foreach (XmlElement argument in instanceElement.SelectNodes("arguments/argument"))
            {
                // Argument names must be unique within an instance, because Dictionary.Add throws
                // ArgumentException on a duplicate. A missing attribute reads as an empty string.
                args.Add(argument.GetAttribute("name"), argument.GetAttribute("value"));
            }

            // If the instance has no configuration child element, null is passed as the
            // configuration.
            return new MockInstanceConfiguration(args, (XmlElement)instanceElement.SelectSingleNode("configuration"));
        }

        public static string GetConfigurationFromResource(Type type, string resourceName)
        {
            string str;
            // Lookup order: for type X.Y.Foo in assembly Asm and name "FooConfig.xml", it tries
            // "FooConfig.xml", then "X.Y.FooConfig.xml", then "Asm.Config.FooConfig.xml". An empty
            // resource counts as not found.
            if (!string.IsNullOrEmpty(str = getConfiguration(type, resourceName)))
                return str;

            string fullResourceName = String.Format("{0}.{1}", type.Namespace, resourceName);
            if (!string.IsNullOrEmpty(str = getConfiguration(type, fullResourceName)))
                return str;

            fullResourceName = String.Format("{0}.{1}.{2}", type.Assembly.GetName().Name, CONFIG_FOLDER, resourceName);
            if (!string.IsNullOrEmpty(str = getConfiguration(type, fullResourceName)))
                return str;

            throw new ConfigurationNotFoundException("Could not find resource " + resourceName);
        }

        private static string getConfiguration(Type type, string resourceFile)
        {
            Stream configStream;
            try
            {
                configStream = type.Assembly.GetManifestResourceStream(resourceFile);
            }
            catch (FileNotFoundException)
            {
                // A FileNotFoundException raised by the assembly is treated the same as a missing
                // resource.
                return null;
            }

            if (configStream == null)
                return null;

            // Disposing the reader also closes the resource stream.
            using (StreamReader reader = new StreamReader(configStream))
                return reader.ReadToEnd();
        }

        public static string GetConfigurationFromFile(string fileName)
        {
            try
            {
                using (StreamReader reader = new StreamReader(fileName))
                    return reader.ReadToEnd();
            }
            catch (FileNotFoundException)
            {
                // Only a missing file maps to null. Other errors, such as a missing directory,
                // propagate.
                return null;
            }
        }

        #endregion

        private XmlDocument _document = new XmlDocument();
    }
}
