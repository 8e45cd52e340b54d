// Stand-in for the native spread-matrix host's COM type library SpreadMatrixLib: the callbacks the
// host makes to its settings consumers.
namespace SpreadMatrixLib
{
    /// <summary>
    /// Receives the settings the host pushes.
    /// </summary>
    public interface ISpreadMatrixSettingsConsumer
    {
        void Update(ref SSettings settings);

        void OnAccountChanged(ref SSettings settings);
    }
}
