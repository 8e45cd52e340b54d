/*
 * Wraps the visual parameters a column's cells are shown with; the reference is set once in the
 * constructor and stays read-only, and NumericCellUtils reads its conditional-colouring
 * conditions.
 */
using QUAREVIA.Market.Service.VisualParametersContract;

namespace QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.DataSource
{
    /// <summary>
    /// What a column's cells are shown with.
    /// </summary>
    public sealed class PortfolioMonitorColumnContext
    {
        #region Constructors

        public PortfolioMonitorColumnContext(VisualParameters parameters)
        {
            Parameters = parameters;
        }

        #endregion

        #region Properties

        public VisualParameters Parameters { get; }

        #endregion
    }
}
