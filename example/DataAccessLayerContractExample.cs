/*
 * Runs a short walk-through of the data-access contract and prints each result to the console. It
 * first resolves three exception messages through UserSqlExceptionResolution. It then reads the
 * mapping attributes off Order by reflection and builds a MappingData from them. That
 * MappingData's Int32 constructor lookup feeds the OrderNumber checks. Last, each data-access
 * exception type is round-tripped through BinaryFormatter and caught by its base type.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using QUAREVIA.Framework.Service.DataAccessLayerContract;

namespace QUAREVIA.Example
{
    /// <summary>
    /// Part 007: RAISERROR resolution, mapping metadata, custom column types and the error types.
    /// </summary>
    internal static class DataAccessLayerContractExample
    {
        #region Caller's types

        /// <summary>
        /// The caller's converter: MappingData only keeps it.
        /// </summary>
        private sealed class PassThroughConverter : IFieldConverter
        {
            /// <summary>
            /// Convert.ChangeType turns a null value into null only for a reference target type;
            /// for a value type such as int it throws InvalidCastException.
            /// </summary>
            public object ConvertFieldValue(object value, Type type, MappingData mappingData)
            {
                return Convert.ChangeType(value, type);
            }
        }

        /// <summary>
        /// A custom column type that knows only its Int32 form.
        /// </summary>
        private sealed class OrderNumber : BaseConvertingType
        {
            /// <summary>
            /// Holds the only value this type can hand out, through ToInt32.
            /// </summary>
            private readonly int _number;

            /// <summary>
            /// Run looks up this constructor by its int parameter type and invokes it with 42.
            /// </summary>
            public OrderNumber(int number)
            {
                _number = number;
            }

            public override int ToInt32(IFormatProvider provider)
            {
                return _number;
            }
        }

        /// <summary>
        /// DiscriminatorValues is one comma-separated string, not an array, and is printed exactly
        /// as written.
        /// </summary>
        [AutoMapping(DiscriminatorName = "Kind", DiscriminatorValues = "1,2")]
        private sealed class Order
        {
            /// <summary>
            /// NullValue is -1 and ColumnName differs from the property name; Run passes both into
            /// MappingData.
            /// </summary>
            [CustomMapping(ColumnName = "order_no", CustomType = typeof(OrderNumber), NullValue = -1)]
            public int Number { get; set; }

            [NoMapping]
            public string Note { get; set; }
        }

        #endregion

        #region Run

        public static void Run(string[] args)
        {
            // The number 50000 occurs once in this message, so the Replace below changes only the
            // error number and keeps every other field.
            string raised = "Error - 50000; Level - 16; State - 1; Procedure - dbo.p; Line - 3; Message: Order not found";
            // This result's Message is read with no null check, so this line relies on error 50000
            // resolving to an exception.
            Console.WriteLine("RAISERROR 50000 -> {0}", UserSqlExceptionResolution.GetUserSqlException(new Exception(raised)).Message);
            // The cast to object gives ?? a common type with the string, so a null result prints
            // as the text "null".
            Console.WriteLine("RAISERROR 50001 -> {0}", UserSqlExceptionResolution.GetUserSqlException(new Exception(raised.Replace("50000", "50001"))) ?? (object)"null");
            Console.WriteLine("other message   -> {0}", UserSqlExceptionResolution.GetUserSqlException(new Exception("Timeout expired")) ?? (object)"null");

            // GetCustomAttribute returns null when the attribute is absent, and the next reads
            // would then throw NullReferenceException.
            AutoMapping auto = typeof(Order).GetCustomAttribute<AutoMapping>();
            PropertyInfo numberProperty = typeof(Order).GetProperty("Number");
            CustomMapping custom = numberProperty.GetCustomAttribute<CustomMapping>();
            Console.WriteLine("[AutoMapping] discriminator {0} = {1}, direct mapping {2}", auto.DiscriminatorName, auto.DiscriminatorValues, auto.AllowDirectMappping);
            Console.WriteLine("[CustomMapping] column {0}, custom type {1}, null value {2}", custom.ColumnName, custom.CustomType.Name, custom.NullValue);
            Console.WriteLine("[NoMapping] on Note: {0}", typeof(Order).GetProperty("Note").IsDefined(typeof(NoMapping)));

            MappingData mapping = new MappingData("Number", custom.ColumnName, custom.CustomType, custom.NullValue, MappingAccess.Property, new PassThroughConverter());
            ConstructorInfo constructor = mapping.GetCustomTypeConstructor(typeof(int));
            // Two lookups with the same parameter type are compared by reference to show whether
            // MappingData reuses the constructor it found.
            Console.WriteLine("constructor for int: {0}; cached: {1}", constructor, ReferenceEquals(constructor, mapping.GetCustomTypeConstructor(typeof(int))));
            // OrderNumber declares no string constructor, so the ?? covers a null lookup.
            Console.WriteLine("constructor for string: {0}", mapping.GetCustomTypeConstructor(typeof(string)) ?? (object)"null");
            try
            {
                // The custom type and null value are also null here, but only an
                // ArgumentNullException is caught; its ParamName shows which argument was
                // rejected.
                new MappingData("Number", custom.ColumnName, null, null, MappingAccess.Field, null);
            }
            catch (ArgumentNullException e)
            {
                Console.WriteLine("no converter -> ArgumentNullException({0})", e.ParamName);
            }

            // Invoke takes its arguments as an object array, so 42 is boxed.
            object number = constructor.Invoke(new object[] { 42 });
            Console.WriteLine("Convert.ChangeType(OrderNumber, int) = {0}", Convert.ChangeType(number, typeof(int)));
            try
            {
                // Only ToInt32 is overridden, and the catch expects the double conversion to raise
                // NotImplementedException.
                Convert.ToDouble(number);
            }
            catch (NotImplementedException e)
            {
                Console.WriteLine("Convert.ToDouble(OrderNumber) -> {0}", e.Message);
            }

            Exception[] errors =
            {
                new DataAccessLayerException("base"),
                new DataAccessLayerMetadataException("metadata", new InvalidOperationException("inner")),
                new DataAccessLayerLoadingException("loading"),
                new DataAccessLayerConvertingException("converting"),
            };
            BinaryFormatter formatter = new BinaryFormatter();
            foreach (Exception error in errors)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    formatter.Serialize(stream, error);
                    // Serialize leaves the stream at its end, so without the rewind Deserialize
                    // would find no data.
                    stream.Position = 0;
                    try
                    {
                        // The deserialized object is rethrown so the catch shows it is still a
                        // DataAccessLayerException; an error of any other type would leave Run.
                        throw (Exception)formatter.Deserialize(stream);
                    }
                    catch (DataAccessLayerException e)
                    {
                        // Only the metadata error carries an inner exception, so the suffix is
                        // printed for that one.
                        Console.WriteLine("caught {0}: {1}{2}", e.GetType().Name, e.Message, e.InnerException == null ? "" : " (inner: " + e.InnerException.Message + ")");
                    }
                }
            }
        }

        #endregion
    }
}
