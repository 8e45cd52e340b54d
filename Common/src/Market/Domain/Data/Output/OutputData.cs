/*
 * Pairs a value with its display text as an immutable object whose equality covers both parts.
 */
using System.Collections.Generic;
using QUAREVIA.Framework.Core.Utility;

namespace QUAREVIA.Market.Domain.Data.Output
{
    /// <summary>
    /// A value and its formatted text.
    /// </summary>
    public sealed class OutputData<T>
    {
        public OutputData(T value, string formattedValue)
        {
            Value = value;
            FormattedValue = formattedValue;
        }

        public T Value { get; }

        public string FormattedValue { get; }

        public override bool Equals(object obj)
        {
            // Compares Value with EqualityComparer<T>.Default, so two null values are equal and
            // T's own Equals is used. The texts are compared with ordinal string equality.
            return obj is OutputData<T> other && EqualityComparer<T>.Default.Equals(Value, other.Value) && FormattedValue == other.FormattedValue;
        }

        public override int GetHashCode()
        {
            // Combines Value and then FormattedValue, the same two parts Equals compares, starting
            // from HashCodeUtility.SEED.
            return HashCodeUtility.hash(HashCodeUtility.hash(HashCodeUtility.SEED, Value), FormattedValue);
        }
    }
}
