namespace QUAREVIA.Market.Service.VisualParametersContract
{
    /// <summary>
    /// Metadata of one kind of parameter group, whose parameters <typeparamref name="TMetadataEnum"/>
    /// names.
    /// </summary>
    public interface IVisualParametersGroupMetadata<TData, TMetadataEnum>
        where TData : VisualParametersGroupBase
    {
        /// <summary>
        /// Sets the group's values, IsInitialized and ActiveState to the metadata defaults.
        /// </summary>
        void Reset(TData data);
    }
}
