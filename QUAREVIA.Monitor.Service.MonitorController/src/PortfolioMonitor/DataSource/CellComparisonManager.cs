using System;
using System.Collections;
using QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor.DataSource.Cells;

namespace QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor.DataSource
{
    /// <summary>
    /// Orders cells by their values: cells without a value after those with one, values of one
    /// type in their natural order, values of different types by the type's name.
    /// </summary>
    internal sealed class CellComparisonManager : ICellComparisonManager
    {
        #region ICellComparisonManager Members

        public int CompareCells(CellBase first, CellBase second)
        {
            if (ReferenceEquals(first, second))
            {
                return 0;
            }
            if (second == null)
            {
                return 1;
            }
            var firstValue = first.CellValue;
            var secondValue = second.CellValue;
            if (firstValue == null || secondValue == null)
            {
                return (firstValue == null).CompareTo(secondValue == null);
            }
            if (firstValue.GetType() != secondValue.GetType())
            {
                return string.CompareOrdinal(firstValue.GetType().FullName, secondValue.GetType().FullName);
            }
            return firstValue is IComparable ? Comparer.Default.Compare(firstValue, secondValue) : 0;
        }

        /// <summary>
        /// Compares as <see cref="CompareCells(CellBase, CellBase)"/>: a numeric cell's value need
        /// not be a <typeparamref name="T"/>.
        /// </summary>
        public int CompareCells<T>(CellBase first, CellBase second)
            where T : IComparable<T>, IEquatable<T>
        {
            return CompareCells(first, second);
        }

        #endregion
    }
}
