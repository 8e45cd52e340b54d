using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Serialization;

using QUAREVIA.IM.Domain.Data.Protocol;

namespace QUAREVIA.IM.Domain.Data
{
    /// <summary>
    /// Contains utility methods for serializing and deserializing <see cref="Message"/> objects.
    /// </summary>
    public static class MessageUtility
    {
        public const string COMMAND = "Command";

        /// <summary>
        /// Serializes an object to a string.
        /// </summary>
        /// <param name="objectToSerialize">The object to serialize.</param>
        /// <returns>Serialized object.</returns>
        public static string Serialize(object objectToSerialize)
        {
            if (objectToSerialize == null)
            {
                throw new ArgumentNullException("objectToSerialize");
            }

            using (var memoryStream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(memoryStream, objectToSerialize);
                return Convert.ToBase64String(memoryStream.ToArray());
            }
        }

        /// <summary>
        /// Deserializes an object from a string.
        /// </summary>
        /// <param name="serializedObject">String containing serialized object.</param>
        /// <returns>Deserialized object.</returns>
        /// <exception cref="ArgumentException">The string is null or empty.</exception>
        /// <exception cref="System.Runtime.Serialization.SerializationException">The string holds a type that is not a message type.</exception>
        public static object Deserialize(string serializedObject)
        {
            if (string.IsNullOrEmpty(serializedObject))
            {
                throw new ArgumentException("The string that represents a serialized object should not be null or empty.");
            }

            var bytes = Convert.FromBase64String(serializedObject);
            using (var memoryStream = new MemoryStream(bytes))
            {
                BinaryFormatter formatter = new BinaryFormatter { Binder = new MessageSerializationBinder() };
                return formatter.Deserialize(memoryStream);
            }
        }


        /// <summary>
        /// Serializes an object to an Xml string.
        /// </summary>
        /// <param name="objectToSerialize">The Object To Serialize</param>
        /// <returns>Serialized object.</returns>
        public static string SerializeToXml(object objectToSerialize)
        {
            if (objectToSerialize == null)
            {
                throw new ArgumentNullException("objectToSerialize");
            }

            XmlSerializer sr = new XmlSerializer(objectToSerialize.GetType());
            using( var textWriter = new StringWriter())
            {
                sr.Serialize(textWriter, objectToSerialize);
                return textWriter.ToString();
            }
        }

        /// <summary>
        /// Deserializes an object from an Xml string.
        /// </summary>
        /// <typeparam name="TClassType">The Type of Class to Deserialize.</typeparam>
        /// <param name="serializedObject">The serialized object.</param>
        /// <returns>The Deserialized object.</returns>
        public static TClassType DeserializeFromXml<TClassType>(string serializedObject)
            where TClassType : class
        {
            if (string.IsNullOrEmpty(serializedObject))
            {
                throw new ArgumentException("The string that represents a serialized object should not be null or empty.");
            }

            XmlSerializer serializer = new XmlSerializer(typeof(TClassType));
            using (StringReader sr = new StringReader(serializedObject))
            {
                return serializer.Deserialize(sr) as TClassType;
            }
        }

        /// <summary>
        /// Determines whether an Xml string can be deserialized into an object of a specified type.
        /// </summary>
        /// <typeparam name="TClassType">The type of class to check for.</typeparam>
        /// <param name="serializedObject">The serialized object</param>
        /// <returns>True if the object can be deserialized, false if not.</returns>
        public static bool CanBeDeserializedFromXml<TClassType>(string serializedObject)
             where  TClassType: class           
        {
            if (string.IsNullOrEmpty(serializedObject))
            {
                throw new ArgumentException("The string that represents a serialized object should not be null or empty.");
            }
            var serializer = new XmlSerializer(typeof(TClassType));
            using (StringReader sr = new StringReader(serializedObject))
            {
                try
                {
                    using (XmlReader xmlReader = XmlReader.Create(sr))
                    {
                        return serializer.CanDeserialize(xmlReader);
                    }
                }
                catch (XmlException)
                {
                    return false;
                }                
            }
        }
    }
}
