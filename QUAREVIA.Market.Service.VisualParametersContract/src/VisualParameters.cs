using System.Collections.Generic;
using QUAREVIA.Market.Service.VisualParametersContract.BasicFormatting;
using QUAREVIA.Market.Service.VisualParametersContract.ConditionalColoring;
using QUAREVIA.Market.Service.VisualParametersContract.Histogram;

namespace QUAREVIA.Market.Service.VisualParametersContract
{
    /// <summary>
    /// The visual parameters of one node of a tree (a column and its children), made of parameter
    /// groups; a group that is not initialized takes its values from a template or from defaults.
    /// </summary>
    public class VisualParameters
    {
        #region Constructors

        /// <summary>
        /// Creates a node with no children, groups or conditions.
        /// </summary>
        public VisualParameters()
        {
            Children = new List<VisualParameters>();
            ConditionalColoringConditions = new List<ConditionalColoringCondition>();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the child nodes; empty for a leaf.
        /// </summary>
        public IList<VisualParameters> Children { get; private set; }

        /// <summary>
        /// Gets or sets the basic formatting; null when the node has none.
        /// </summary>
        public BasicFormattingGroup BasicFormatting { get; set; }

        /// <summary>
        /// Gets or sets the histogram; null when the node has none.
        /// </summary>
        public HistogramGroup Histogram { get; set; }

        /// <summary>
        /// Gets the conditions whose colours the node's values take.
        /// </summary>
        public IList<ConditionalColoringCondition> ConditionalColoringConditions { get; private set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Resets each group that is not initialized from the default parameters, or from the
        /// metadata where the default has no initialized group.
        /// </summary>
        public void InitializeIfNecessary(VisualParameters defaultParameters, IMetadataProvider metadataProvider)
        {
            if (BasicFormatting != null && !BasicFormatting.IsInitialized)
            {
                VisualParametersMixer.ResetData<BasicFormattingGroup, IVisualParametersGroupMetadata<BasicFormattingGroup, BasicFormattingGroupParameters>, BasicFormattingGroupParameters>(
                    BasicFormatting,
                    defaultParameters?.BasicFormatting,
                    metadataProvider.BasicFormattingMetadata);
            }
        }

        /// <summary>
        /// Merges the source's groups into this one node of the destination: only groups that are
        /// missing or not initialized there take a copy of the source's.
        /// </summary>
        public static void MergeParameters(VisualParameters source, VisualParameters destination)
        {
            if (source.BasicFormatting != null && (destination.BasicFormatting == null || !destination.BasicFormatting.IsInitialized))
            {
                destination.BasicFormatting = VisualParametersGroupBase.Copy(source.BasicFormatting);
            }
            if (source.Histogram != null && (destination.Histogram == null || !destination.Histogram.IsInitialized))
            {
                destination.Histogram = VisualParametersGroupBase.Copy(source.Histogram);
            }
        }

        #endregion
    }
}
