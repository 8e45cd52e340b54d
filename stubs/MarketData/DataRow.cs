// Stand-in for a row of the market-data server's subscriptions (the server can't be had here).
using System;
using QUAREVIA.Framework.Service.CdpClientContract;

namespace MarketDataStandIn
{
    /// <summary>
    /// A row of cells, each a double, a string or null.
    /// </summary>
    public sealed class DataRow : IDataRow
    {
        private readonly object[] _cells;

        public DataRow(params object[] cells)
        {
            _cells = cells;
        }

        public double? AsNullableDouble(int column)
        {
            return (double?)cell(column);
        }

        public string AsString(int column)
        {
            return (string)cell(column);
        }

        private object cell(int column)
        {
            if (column < 0 || column >= _cells.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(column));
            }
            return _cells[column];
        }
    }
}
