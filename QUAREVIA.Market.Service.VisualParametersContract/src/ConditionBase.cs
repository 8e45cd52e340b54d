using System;
using System.Collections.Generic;
using System.Linq;
using QUAREVIA.Framework.Core.Utility;
using QUAREVIA.Framework.Domain.DataContract;
using QUAREVIA.Framework.Domain.Data;
using QUAREVIA.Market.Service.VisualParametersContract.Matcher;

namespace QUAREVIA.Market.Service.VisualParametersContract
{
    /// <summary>
    /// This class represents a base class for a template an alert or a highlighter condition.
    /// </summary>
    public abstract class ConditionBase
        : VisualParametersGroupBase, IConditionBase
    {
        #region Private fields

        /// <summary>
        /// Version byte written right after the base group's data. It must never be 0, because
        /// Deserialize treats a 0 at that position as "no condition data follows".
        /// </summary>
        private const byte SERIALIZATION_VERSION = 1;

        /// <summary>
        /// The base group also writes its own version byte first. A following 0 therefore marks an
        /// archive that holds only base-group data, with no operator or parameters after it.
        /// </summary>
        private const byte BASE_CLASS_EXTRACTION_SERIALIZATION_VERSION = 0;

        /// <summary>
        /// Between and NotBetween take the most parameters, two, so the array is sized for the
        /// widest operator.
        /// </summary>
        private const int MAX_PARAMETERS_COUNT = 2;

        /// <summary>
        /// The array is never replaced. Its length stays at MAX_PARAMETERS_COUNT, and callers that
        /// hold the getter's reference see later changes.
        /// </summary>
        private readonly string[] _parameters = new string[MAX_PARAMETERS_COUNT];

        #endregion

        #region Constructors

        /// <summary>
        /// Creates an empty <see cref="ConditionBase"/> instance.
        /// </summary>
        protected ConditionBase()
        {
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets/sets the <see cref="ConditionOperator"/> for this condition.
        /// </summary>
        public ConditionOperator Operator { get; set; }

        /// <summary>
        /// Gets/sets the parameter values for this condition.
        /// </summary>
        public string[] Parameters
        {
            // Returns the live array, not a copy, so writing into the returned array changes this
            // condition directly.
            get { return _parameters; }
            set
            {
                QUAREVIAUtils.VerifyArgumentNotNull(value, nameof(value));
                // Copies element by element into the fixed array. Extra input elements are
                // dropped. When the input is shorter, the slots beyond it keep their old values
                // and are not cleared. For example, setting ["5"] on ["1","2"] gives ["5","2"].
                Array.Copy(
                    value,
                    _parameters,
                    Math.Min(value.Length, _parameters.Length));
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Serializes an object to the specified <see cref="IBitWriter"/> archive.
        /// </summary>
        /// <param name="archive"> The bit writer to use for serialization.</param>
        public override void Serialize(IBitWriter archive)
        {
            // Base data comes first so that Deserialize can read the base part and then peek at
            // the next byte.
            base.Serialize(archive);

            archive.WriteByte(SERIALIZATION_VERSION);

            archive.WriteByte((byte)Operator);
            // The count written is always the array length (2), even for operators that use fewer.
            // Unused slots are written as null strings.
            ArchiveUtils.WriteInt32(archive, Parameters.Length);
            foreach (var parameter in Parameters)
            {
                ArchiveUtils.WriteNullableString(archive, parameter);
            }
        }

        /// <summary>
        /// Deserializes the object from the specified archive.
        /// </summary>
        /// <param name="archive">The bit reader to use.</param>
        public override void Deserialize(IBitReader archive)
        {
            QUAREVIAUtils.VerifyArgumentNotNull(archive, nameof(archive));

            base.Deserialize(archive);

            // Peeks rather than reads, so an archive with only base data leaves the reader
            // positioned where it was and leaves Operator and Parameters unchanged.
            if (archive.PeekByte() == BASE_CLASS_EXTRACTION_SERIALIZATION_VERSION)
            {
                return;
            }

            var version = archive.ReadByte();
            switch (version)
            {
                case SERIALIZATION_VERSION:
                    deserializeVersion1(archive);
                    break;
                default:
                    // An unknown version fails through Verify and nothing after it is read.
                    QUAREVIAUtils.Verify(false, "Not supported serialization version {0} of the type {1}.", version, typeof(ConditionBase));
                    break;
            }
        }

        /// <summary>
        /// Returns the number of parameters that condition operator accepts.
        /// </summary>
        /// <param name="conditionOperator">The condition operator to get parameters count for.</param>
        /// <returns>The number of parameters that requested condition operator accepts.</returns>
        public static int GetParametersCount(ConditionOperator conditionOperator)
        {
            switch (conditionOperator)
            {
                case ConditionOperator.GreaterThan:
                case ConditionOperator.LessThan:
                case ConditionOperator.EqualsTo:
                case ConditionOperator.NotEqualsTo:
                case ConditionOperator.Contains:
                case ConditionOperator.NotContains:
                    return 1;
                case ConditionOperator.Between:
                case ConditionOperator.NotBetween:
                    return 2;
                case ConditionOperator.IsTrue:
                case ConditionOperator.IsFalse:
                case ConditionOperator.HasValue:
                case ConditionOperator.HasNoValue:
                    return 0;
                // Unknown operators are logged and treated as taking no parameters, so callers get
                // no exception.
                default:
                    Log.Error("[ConditionBase.GetParametersCount]: Not supported condition operator: '{0}.'", conditionOperator);
                    return 0;
            }
        }

        /// <summary>
        /// Checks whether there is requested <see cref="ConditionOperator"/> for the specified <see cref="DataType"/> supported or not.
        /// </summary>
        /// <param name="dataType">The <see cref="DataType"/> to check.</param>
        /// <param name="conditionOperator">The <see cref="ConditionOperator"/> to check.</param>
        /// <returns>True if <paramref name="conditionOperator"/> is supported by <paramref name="dataType"/>; false otherwise.</returns>
        public static bool IsSupported(DataType dataType, ConditionOperator conditionOperator)
        {
            // NoData accepts every operator, including values not in the table.
            if (dataType == DataType.NoData)
            {
                return true;
            }

            List<ConditionOperator> supportedOperators;
            // Types missing from the table support no operator at all.
            return _supportedOperators.TryGetValue(dataType, out supportedOperators)
                   && supportedOperators.Contains(conditionOperator);
        }

        /// <summary>
        /// Returns enumeration of only supported <see cref="ConditionOperator"/> for the specified <see cref="DataType"/>.
        /// </summary>
        /// <param name="dataType">The <see cref="DataType"/> to check.</param>
        /// <param name="conditionOperators">The enumeration of <see cref="ConditionOperator"/> to filter out supported operators.</param>
        /// <returns>The enumeration of supported <see cref="ConditionOperator"/>.</returns>
        public static IEnumerable<ConditionOperator> GetSupportedOperators(
            DataType dataType,
            IEnumerable<ConditionOperator> conditionOperators)
        {
            // Yields nothing when the input is empty. The input is enumerated once more by the
            // loop below.
            if (conditionOperators.IsEmpty())
            {
                yield break;
            }

            foreach (var conditionOperator in conditionOperators)
            {
                if (IsSupported(dataType, conditionOperator))
                {
                    yield return conditionOperator;
                }
            }
        }

        #endregion

        #region Private methods

        private void deserializeVersion1(IBitReader archive)
        {
            Operator = (ConditionOperator)archive.ReadByte();

            var parametersCount = ArchiveUtils.ReadInt32(archive);
            // Reads every stored parameter so that the reader ends past this object's data.
            // Parameters beyond the fixed array are read and then dropped, which keeps the stream
            // aligned for any data that follows.
            for (var i = 0; i < parametersCount; ++i)
            {
                if (i < _parameters.Length)
                {
                    _parameters[i] = ArchiveUtils.ReadNullableString(archive);
                }
                else
                {
                    ArchiveUtils.ReadNullableString(archive);
                }
            }
        }

        /// <summary>
        /// Builds the DataType to allowed-operator table. Boolean allows only the truth and
        /// presence tests. Between is allowed for Numeric only, and Contains for Alphanumeric only.
        /// </summary>
        private static Dictionary<DataType, List<ConditionOperator>> createSupportedOperators()
        {
            var supportedOperators = new Dictionary<DataType, List<ConditionOperator>>();

            var alphanumericSupportedOperators = new List<ConditionOperator>
                                            {
                                                ConditionOperator.Contains,
                                                ConditionOperator.NotContains,
                                                ConditionOperator.GreaterThan,
                                                ConditionOperator.LessThan,
                                                ConditionOperator.EqualsTo,
                                                ConditionOperator.NotEqualsTo,
                                                ConditionOperator.HasValue,
                                                ConditionOperator.HasNoValue,
                                            };
            supportedOperators[DataType.Alphanumeric] = alphanumericSupportedOperators;

            var booleanSupportedOperators = new List<ConditionOperator>
                                                     {
                                                         ConditionOperator.IsTrue,
                                                         ConditionOperator.IsFalse,
                                                         ConditionOperator.HasValue,
                                                         ConditionOperator.HasNoValue,
                                                     };
            supportedOperators[DataType.Boolean] = booleanSupportedOperators;

            var supportedOperatorsForNumber = new List<ConditionOperator>
                                                  {
                                                      ConditionOperator.GreaterThan,
                                                      ConditionOperator.LessThan,
                                                      ConditionOperator.Between,
                                                      ConditionOperator.NotBetween,
                                                      ConditionOperator.HasValue,
                                                      ConditionOperator.HasNoValue,
                                                  };
            supportedOperators[DataType.Numeric] = supportedOperatorsForNumber;

            return supportedOperators;
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Static, so it is built once when the type is first used and shared by all instances. The
        /// lists are never modified after creation.
        /// </summary>
        private static readonly Dictionary<DataType, List<ConditionOperator>> _supportedOperators = createSupportedOperators();

        #endregion
    }
}
