using System;
using System.Collections.Generic;
using System.Linq;

namespace QUAREVIA.Monitor.Domain.Data
{
    /// <summary>
    /// The cell state that goes with each cell status.
    /// </summary>
    public static class MonitorUtils
    {
        #region Fields

        /// <summary>
        /// One state per status: data is shown when Correct or NoNewData, and is being requested
        /// when Waiting, NoNewData or RefreshSymbol.
        /// </summary>
        private static readonly Dictionary<MonitorCellStatus, MonitorCellState> _states = Enum.GetValues(typeof(MonitorCellStatus))
            .Cast<MonitorCellStatus>()
            .ToDictionary(status => status, status => new MonitorCellState(
                status,
                status == MonitorCellStatus.Correct || status == MonitorCellStatus.NoNewData,
                status == MonitorCellStatus.Waiting || status == MonitorCellStatus.NoNewData || status == MonitorCellStatus.RefreshSymbol));

        #endregion

        #region Methods

        public static MonitorCellState GetMonitorCellState(MonitorCellStatus status)
        {
            return _states[status];
        }

        #endregion
    }
}
