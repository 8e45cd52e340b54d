/*
 * Base of the application's own serializable exceptions, with the three usual constructors: none,
 * a message, and a message with its inner exception.
 */
using System;

namespace QUAREVIA.Framework.Domain.DataContract.Exceptions
{
    /// <summary>
    /// Root of the application's own exceptions.
    /// </summary>
    [Serializable]
    public class QUAREVIAException : Exception
    {
        public QUAREVIAException()
        {
        }

        public QUAREVIAException(string message)
            : base(message)
        {
        }

        public QUAREVIAException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
