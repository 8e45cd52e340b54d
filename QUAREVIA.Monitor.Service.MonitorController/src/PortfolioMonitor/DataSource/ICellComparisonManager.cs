/*
 * Declares how a column's cells are ordered for sorting, with the usual comparer sign: negative,
 * zero or positive.
 */
using System;
using QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor.DataSource.Cells;

namespace QUAREVIA.Monitor.Service.MonitorController.PortfolioMonitor.DataSource
{
    /// <summary>
    /// Orders the cells of a column.
    /// </summary>
    internal interface ICellComparisonManager
    {
        int CompareCells(CellBase first, CellBase second);

        /// <summary>
        /// CellComparisonManager ignores the type parameter and compares as the untyped overload.
        /// </summary>
        int CompareCells<T>(CellBase first, CellBase second)
            where T : IComparable<T>, IEquatable<T>;
    }
}
