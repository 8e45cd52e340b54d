// Stand-in for the native spread-matrix host's settings provider (the host can't be had here): it
// keeps the settings as the host does and pushes them to its consumers when the host says so.
using System.Collections.Generic;

namespace SpreadMatrixLib
{
    /// <summary>
    /// One stored settings record, with the commodity-dependent values (order sizes, default size,
    /// months, strategies) kept per contract.
    /// </summary>
    public class SpreadMatrixSettingsProvider : ISpreadMatrixSettingsProvider
    {
        private readonly List<ISpreadMatrixSettingsConsumer> _consumers = new List<ISpreadMatrixSettingsConsumer>();
        private readonly Dictionary<string, SSettings> _contracts = new Dictionary<string, SSettings>();
        private SSettings _settings;

        public SpreadMatrixSettingsProvider(SSettings settings)
        {
            _settings = copy(settings);
            CurrentContract = string.Empty;
        }

        public string CurrentCommodity { get; private set; }

        public string CurrentContract { get; private set; }

        public void Subscribe(ISpreadMatrixSettingsConsumer consumer)
        {
            _consumers.Add(consumer);
        }

        public void Unsubscribe(ISpreadMatrixSettingsConsumer consumer)
        {
            _consumers.Remove(consumer);
        }

        public void SetCurrentCommodity(string commodity)
        {
            CurrentCommodity = commodity;
        }

        public void SetCurrentContract(string contract)
        {
            CurrentContract = contract;
        }

        /// <summary>
        /// Fills every field from the store for the current contract; the type stays as asked.
        /// </summary>
        public void GetSettingsInfo(ref SSettings settings)
        {
            var type = settings.type;
            settings = current();
            settings.type = type;
        }

        /// <summary>
        /// Stores the settings; the commodity-dependent values go under the current contract only.
        /// </summary>
        public void UpdateSettings(ref SSettings settings)
        {
            _contracts[CurrentContract] = copy(settings);
            _settings = withCommodityValues(copy(settings), _settings);
        }

        /// <summary>
        /// The host pushes its stored settings, of the given type, to every consumer.
        /// </summary>
        public void RaiseUpdate(ESettingsType type)
        {
            foreach (var consumer in _consumers.ToArray())
            {
                var settings = current();
                settings.type = type;
                consumer.Update(ref settings);
            }
        }

        /// <summary>
        /// The host tells every consumer that the account changed, with its stored settings.
        /// </summary>
        public void RaiseAccountChanged()
        {
            foreach (var consumer in _consumers.ToArray())
            {
                var settings = current();
                consumer.OnAccountChanged(ref settings);
            }
        }

        private SSettings current()
        {
            SSettings contract;
            return _contracts.TryGetValue(CurrentContract, out contract) ? withCommodityValues(copy(_settings), contract) : copy(_settings);
        }

        private static SSettings withCommodityValues(SSettings settings, SSettings values)
        {
            settings.qtyBtnVal0 = values.qtyBtnVal0;
            settings.qtyBtnVal1 = values.qtyBtnVal1;
            settings.qtyBtnVal2 = values.qtyBtnVal2;
            settings.qtyBtnVal3 = values.qtyBtnVal3;
            settings.qtyBtnVal4 = values.qtyBtnVal4;
            settings.qtyBtnVal5 = values.qtyBtnVal5;
            settings.defaultOrderSize = values.defaultOrderSize;
            settings.months = values.months;
            settings.strategies = values.strategies;
            return settings;
        }

        private static SSettings copy(SSettings settings)
        {
            settings.orderButtonColors = (uint[])settings.orderButtonColors?.Clone();
            return settings;
        }
    }
}
