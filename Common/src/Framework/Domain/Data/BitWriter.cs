using System.Collections.Generic;
using QUAREVIA.Framework.Domain.DataContract;

namespace QUAREVIA.Framework.Domain.Data
{
    /// <summary>
    /// Packs values bit by bit, most significant bit first, with no gaps between them.
    /// </summary>
    public class BitWriter : IBitWriter
    {
        #region Private fields

        private readonly List<byte> _bytes = new List<byte>();
        private int _bitCount;

        #endregion

        #region Implementation of IBitWriter

        /// <summary>
        /// Gets the bytes written so far; the last one is padded with zero bits.
        /// </summary>
        public byte[] Bytes
        {
            get { return _bytes.ToArray(); }
        }

        /// <summary>
        /// Writes the byte's eight bits.
        /// </summary>
        public void WriteByte(byte value)
        {
            writeBits(value, 8);
        }

        /// <summary>
        /// Writes one bit.
        /// </summary>
        public void WriteBool(bool value)
        {
            writeBits(value ? 1 : 0, 1);
        }

        #endregion

        #region Private methods

        private void writeBits(int value, int count)
        {
            for (var i = count - 1; i >= 0; --i)
            {
                var offset = _bitCount % 8;
                if (offset == 0)
                {
                    _bytes.Add(0);
                }
                if (((value >> i) & 1) != 0)
                {
                    _bytes[_bytes.Count - 1] |= (byte)(0x80 >> offset);
                }
                ++_bitCount;
            }
        }

        #endregion
    }
}
