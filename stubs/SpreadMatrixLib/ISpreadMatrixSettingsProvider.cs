// Stand-in for the native spread-matrix host's COM type library SpreadMatrixLib: the host's
// settings provider interface.
namespace SpreadMatrixLib
{
    /// <summary>
    /// The host's settings store, per current commodity and contract.
    /// </summary>
    public interface ISpreadMatrixSettingsProvider
    {
        void Subscribe(ISpreadMatrixSettingsConsumer consumer);

        void Unsubscribe(ISpreadMatrixSettingsConsumer consumer);

        void SetCurrentCommodity(string commodity);

        void SetCurrentContract(string contract);

        void GetSettingsInfo(ref SSettings settings);

        void UpdateSettings(ref SSettings settings);
    }
}
