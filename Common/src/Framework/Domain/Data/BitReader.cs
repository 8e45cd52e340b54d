using System.IO;
using QUAREVIA.Framework.Core.Utility;
using QUAREVIA.Framework.Domain.DataContract;

namespace QUAREVIA.Framework.Domain.Data
{
    /// <summary>
    /// Reads the bits a <see cref="BitWriter"/> packed; reading past the end throws
    /// <see cref="EndOfStreamException"/>.
    /// </summary>
    public class BitReader : IBitReader
    {
        #region Private fields

        private readonly byte[] _bytes;
        private int _bitPosition;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a reader over the bytes.
        /// </summary>
        public BitReader(byte[] bytes)
        {
            QUAREVIAUtils.VerifyArgumentNotNull(bytes, nameof(bytes));
            _bytes = bytes;
        }

        #endregion

        #region Implementation of IBitReader

        /// <summary>
        /// Reads the next eight bits.
        /// </summary>
        public byte ReadByte()
        {
            var value = PeekByte();
            _bitPosition += 8;
            return value;
        }

        /// <summary>
        /// Gets the next eight bits without moving past them.
        /// </summary>
        public byte PeekByte()
        {
            return (byte)peekBits(8);
        }

        /// <summary>
        /// Reads the next bit.
        /// </summary>
        public bool ReadBool()
        {
            var value = peekBits(1) != 0;
            ++_bitPosition;
            return value;
        }

        #endregion

        #region Private methods

        private int peekBits(int count)
        {
            if (_bitPosition + count > _bytes.Length * 8)
            {
                throw new EndOfStreamException();
            }
            var value = 0;
            for (var bit = _bitPosition; bit < _bitPosition + count; ++bit)
            {
                value = (value << 1) | ((_bytes[bit / 8] >> (7 - bit % 8)) & 1);
            }
            return value;
        }

        #endregion
    }
}
