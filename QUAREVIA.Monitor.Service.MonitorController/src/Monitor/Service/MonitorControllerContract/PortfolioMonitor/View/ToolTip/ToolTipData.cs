using System.Collections.Generic;
using QUAREVIA.Monitor.Service.ComponentsContract.ToolTipBodyComponentsContract;

namespace QUAREVIA.Monitor.Service.MonitorControllerContract.PortfolioMonitor.View.ToolTip
{
    /// <summary>
    /// A cell's tooltip: two titles, body lines and the simple conditions the value meets.
    /// </summary>
    public sealed class ToolTipData
    {
        #region Constructors

        public ToolTipData(string firstTitle, string secondTitle, ToolTipBodyData contentData)
            : this(firstTitle, secondTitle, new List<ToolTipBodyData> { contentData }, null)
        {
        }

        public ToolTipData(string firstTitle, string secondTitle, IList<ToolTipBodyData> contentData, IList<SimpleConditionData> simpleConditionsData)
        {
            FirstTitle = firstTitle;
            SecondTitle = secondTitle;
            ContentData = contentData;
            SimpleConditionsData = simpleConditionsData;
        }

        #endregion

        #region Properties

        public string FirstTitle { get; }

        public string SecondTitle { get; }

        public IList<ToolTipBodyData> ContentData { get; }

        /// <summary>
        /// Gets the simple conditions the value meets; null when the cell has none.
        /// </summary>
        public IList<SimpleConditionData> SimpleConditionsData { get; }

        #endregion
    }
}
