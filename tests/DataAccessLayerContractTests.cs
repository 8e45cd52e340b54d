/*
 * Checks the data-access contract through four unit tests: turning raised SQL error text into a
 * UserSqlException, finding and caching a custom type's constructor on MappingData, converting a
 * BaseConvertingType through its overrides, and round-tripping the DataAccessLayerException family
 * through BinaryFormatter. The nested Converter and Amount give MappingData and the conversion
 * test the small types they need. The tests share no state and can run in any order.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using QUAREVIA.Framework.Service.DataAccessLayerContract;
using Xunit;

namespace QUAREVIA.Tests
{
    /// <summary>
    /// Part 007: the data-access contract.
    /// </summary>
    public class DataAccessLayerContractTests
    {
        #region Helpers

        /// <summary>
        /// Hands each value back unchanged, so MappingData gets the non-null converter its
        /// constructor demands without altering any field.
        /// </summary>
        private sealed class Converter : IFieldConverter
        {
            public object ConvertFieldValue(object value, Type type, MappingData mappingData)
            {
                return value;
            }
        }

        /// <summary>
        /// Overrides ToDecimal alone. Conversion to decimal works, while other targets reach the
        /// base class, which the conversion test expects to throw for ToInt32.
        /// </summary>
        private sealed class Amount : BaseConvertingType
        {
            public Amount(decimal value)
            {
                Value = value;
            }

            public decimal Value { get; }

            public override decimal ToDecimal(IFormatProvider provider)
            {
                return Value;
            }
        }

        #endregion

        [Fact]
        public void RaisErrorMessageIsResolvedOnlyForUserErrors()
        {
            // The text carries the fields of a SQL error, and only what follows "Message: " is
            // expected as the user message. The same text with 2627 in place of 50000, or plain
            // text without the fields, makes GetUserSqlException return null.
            const string raised = "Error - 50000; Level - 16; State - 1; Procedure - dbo.p; Line - 3; Message: Order not found";

            Exception user = UserSqlExceptionResolution.GetUserSqlException(new Exception(raised));

            Assert.IsType<UserSqlException>(user);
            Assert.Equal("Order not found", user.Message);
            Assert.Null(UserSqlExceptionResolution.GetUserSqlException(new Exception(raised.Replace("50000", "2627"))));
            Assert.Null(UserSqlExceptionResolution.GetUserSqlException(new Exception("Order not found")));
        }

        [Fact]
        public void CustomTypeConstructorIsFoundCachedOrNull()
        {
            // Amount has a decimal constructor and none taking a string, so the lookup by decimal
            // finds one and the lookup by string finds none.
            MappingData mapping = new MappingData("Total", "total", typeof(Amount), null, MappingAccess.Property, new Converter());

            ConstructorInfo constructor = mapping.GetCustomTypeConstructor(typeof(decimal));

            Assert.Equal(typeof(decimal), constructor.GetParameters()[0].ParameterType);
            // A second lookup returns the very same ConstructorInfo instance, which the test takes
            // as proof that results are cached.
            Assert.Same(constructor, mapping.GetCustomTypeConstructor(typeof(decimal)));
            Assert.Null(mapping.GetCustomTypeConstructor(typeof(string)));
            // Null arguments throw ArgumentNullException naming the parameter. The third and
            // fourth constructor arguments may be null, since the last case throws for the
            // converter alone.
            Assert.Equal("type", Assert.Throws<ArgumentNullException>(() => mapping.GetCustomTypeConstructor(null)).ParamName);
            Assert.Equal("propertyName", Assert.Throws<ArgumentNullException>(() => new MappingData(null, "f", null, null, MappingAccess.Field, new Converter())).ParamName);
            Assert.Equal("fieldName", Assert.Throws<ArgumentNullException>(() => new MappingData("p", null, null, null, MappingAccess.Field, new Converter())).ParamName);
            Assert.Equal("fieldConverter", Assert.Throws<ArgumentNullException>(() => new MappingData("p", "f", null, null, MappingAccess.Field, null)).ParamName);
        }

        [Fact]
        public void ConvertingTypeConvertsOnlyThroughItsOverrides()
        {
            Amount amount = new Amount(12.5m);

            // Convert.ChangeType goes through the ToDecimal override and returns 12.5.
            // Convert.ToInt32 reaches the base class, which is expected to throw
            // NotImplementedException whose message names the class.
            Assert.Equal(12.5m, Convert.ChangeType(amount, typeof(decimal)));
            NotImplementedException error = Assert.Throws<NotImplementedException>(() => Convert.ToInt32(amount));
            Assert.Contains("Amount", error.Message);
        }

        [Fact]
        public void DataAccessLayerExceptionsSurviveSerializationAndShareTheBaseCatch()
        {
            BinaryFormatter formatter = new BinaryFormatter();
            Exception[] errors =
            {
                new DataAccessLayerException("a", new TimeoutException("t")),
                new DataAccessLayerMetadataException("m", new TimeoutException("t")),
                new DataAccessLayerLoadingException("l", new TimeoutException("t")),
                new DataAccessLayerConvertingException("c", new TimeoutException("t")),
            };
            // Each exception is serialized and read back. The thrown copy must still be caught as
            // DataAccessLayerException, keep its exact type and message, and carry the inner
            // TimeoutException's message, so every subclass must serialize its base state.
            foreach (Exception error in errors)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    formatter.Serialize(stream, error);
                    stream.Position = 0;
                    Exception copy = (Exception)formatter.Deserialize(stream);

                    DataAccessLayerException caught = Assert.ThrowsAny<DataAccessLayerException>(new Action(() => throw copy));
                    Assert.Equal(error.GetType(), caught.GetType());
                    Assert.Equal(error.Message, caught.Message);
                    Assert.Equal("t", caught.InnerException.Message);
                }
            }
        }
    }
}
