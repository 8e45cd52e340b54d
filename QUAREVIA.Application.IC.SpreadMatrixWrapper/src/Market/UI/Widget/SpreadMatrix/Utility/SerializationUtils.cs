using QUAREVIA.Framework.Domain.Data;
using QUAREVIA.Framework.Domain.DataContract;
using QUAREVIA.Market.Domain.Data;

namespace QUAREVIA.Market.UI.Widget.SpreadMatrix.Utility
{
    /// <summary>
    /// Writes the spread matrix's lists to a bit archive and reads them back.
    /// </summary>
    public static class SerializationUtils
    {
        #region Methods

        /// <summary>
        /// Writes whether there is a list, then its count and each strategy.
        /// </summary>
        public static void SerializeSpreadStrategyList(IBitWriter archive, SpreadStrategy[] strategies)
        {
            archive.WriteBool(strategies != null);
            if (strategies != null)
            {
                ArchiveUtils.WriteInt32(archive, strategies.Length);
                foreach (var strategy in strategies)
                {
                    ArchiveUtils.WriteInt32(archive, (int)strategy);
                }
            }
        }

        /// <summary>
        /// Reads what <see cref="SerializeSpreadStrategyList"/> wrote; a missing list reads as null.
        /// </summary>
        public static SpreadStrategy[] DeserializeSpreadStrategyList(IBitReader archive)
        {
            if (!archive.ReadBool())
            {
                return null;
            }
            var strategies = new SpreadStrategy[ArchiveUtils.ReadInt32(archive)];
            for (var i = 0; i < strategies.Length; ++i)
            {
                strategies[i] = (SpreadStrategy)ArchiveUtils.ReadInt32(archive);
            }
            return strategies;
        }

        #endregion
    }
}
