/*
 * Exception type that ConfigurationReader throws when a configuration resource or instance is
 * missing or its XML is invalid. Its constructors only pass the message and inner exception to the
 * QUAREVIAException base.
 */
using QUAREVIA.Framework.Domain.DataContract.Exceptions;
using System;
using System.Diagnostics.CodeAnalysis;

namespace QUAREVIA.Framework.Test.Mocks.Configuration
{
    [Serializable]
    [ExcludeFromCodeCoverage]
    public class ConfigurationNotFoundException : QUAREVIAException
    {
        public ConfigurationNotFoundException()
        { }

        public ConfigurationNotFoundException(string message)
            : base(message)
        { }

        public ConfigurationNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        { }
    }
}
