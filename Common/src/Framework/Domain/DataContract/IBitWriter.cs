namespace QUAREVIA.Framework.Domain.DataContract
{
    /// <summary>
    /// Writes an archive bit by bit: a bool takes one bit, a byte eight.
    /// </summary>
    public interface IBitWriter
    {
        void WriteByte(byte value);

        void WriteBool(bool value);

        /// <summary>
        /// Gets a copy of what was written, the last byte padded with zero bits.
        /// </summary>
        byte[] Bytes { get; }
    }
}
