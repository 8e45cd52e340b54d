/*
 * Defines a base exception for the data access layer and three subclasses for metadata, loading
 * and converting failures. Callers can catch DataAccessLayerException for all of them or a
 * subclass for one kind. Each class repeats the same four constructors: none, message, message
 * with inner exception, and the serialization constructor.
 */
using System;
using System.Runtime.Serialization;

namespace QUAREVIA.Framework.Service.DataAccessLayerContract
{
    /// <summary>
    /// [Serializable] and the (SerializationInfo, StreamingContext) constructor together let the
    /// exception be rebuilt after serialization. Each subclass repeats both, because neither the
    /// attribute nor constructors are inherited.
    /// </summary>
    [Serializable]
    public class DataAccessLayerException : Exception
    {
        public DataAccessLayerException()
        {
        }

        public DataAccessLayerException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Pass the original exception here to keep its type, message and stack trace reachable
        /// through InnerException.
        /// </summary>
        public DataAccessLayerException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public DataAccessLayerException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    [Serializable]
    public class DataAccessLayerMetadataException : DataAccessLayerException
    {
        public DataAccessLayerMetadataException()
        {
        }

        public DataAccessLayerMetadataException(string message)
            : base(message)
        {
        }

        public DataAccessLayerMetadataException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public DataAccessLayerMetadataException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    [Serializable]
    public class DataAccessLayerLoadingException : DataAccessLayerException
    {
        public DataAccessLayerLoadingException()
        {
        }

        public DataAccessLayerLoadingException(string message)
            : base(message)
        {
        }

        public DataAccessLayerLoadingException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public DataAccessLayerLoadingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }

    [Serializable]
    public class DataAccessLayerConvertingException : DataAccessLayerException
    {
        public DataAccessLayerConvertingException()
        {
        }

        public DataAccessLayerConvertingException(string message)
            : base(message)
        {
        }

        public DataAccessLayerConvertingException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public DataAccessLayerConvertingException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
