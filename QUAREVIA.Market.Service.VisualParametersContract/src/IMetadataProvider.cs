using QUAREVIA.Market.Service.VisualParametersContract.BasicFormatting;

namespace QUAREVIA.Market.Service.VisualParametersContract
{
    /// <summary>
    /// Gives the metadata that resets each kind of parameter group to its defaults.
    /// </summary>
    public interface IMetadataProvider
    {
        /// <summary>
        /// Gets the metadata of the basic formatting group.
        /// </summary>
        IVisualParametersGroupMetadata<BasicFormattingGroup, BasicFormattingGroupParameters> BasicFormattingMetadata { get; }
    }
}
