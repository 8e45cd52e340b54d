namespace QUAREVIA.Framework.Domain.DataContract
{
    /// <summary>
    /// Reads back, in order, what an <see cref="IBitWriter"/> wrote.
    /// </summary>
    public interface IBitReader
    {
        byte ReadByte();

        /// <summary>
        /// Returns the next byte without moving past it.
        /// </summary>
        byte PeekByte();

        bool ReadBool();
    }
}
