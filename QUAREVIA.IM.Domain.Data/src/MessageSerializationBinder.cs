using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;

namespace QUAREVIA.IM.Domain.Data
{
    /// <summary>
    /// Lets a binary payload create only the types that messages and profiles are made of.
    /// </summary>
    internal sealed class MessageSerializationBinder : SerializationBinder
    {
        #region SerializationBinder Members

        /// <summary>
        /// Gives the named type, or throws when it is not a message type.
        /// </summary>
        /// <exception cref="SerializationException">The type is not one that messages are made of.</exception>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName, true);
            if (!isMessageType(type))
            {
                throw new SerializationException(string.Format("The type {0} is not a message type.", type));
            }

            return type;
        }

        #endregion

        #region Private methods

        private static bool isMessageType(Type type)
        {
            if (type.IsArray)
            {
                return isMessageType(type.GetElementType());
            }

            if (type.IsGenericType)
            {
                return type.GetGenericTypeDefinition() == typeof(List<>) && type.GetGenericArguments().All(isMessageType);
            }

            return type.Assembly == typeof(MessageSerializationBinder).Assembly || type.IsPrimitive || type == typeof(string)
                || type == typeof(DateTime) || type == typeof(Guid) || type == typeof(FileInfo);
        }

        #endregion
    }
}
