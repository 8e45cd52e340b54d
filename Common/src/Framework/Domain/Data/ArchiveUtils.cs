using System.Text;
using QUAREVIA.Framework.Domain.DataContract;

namespace QUAREVIA.Framework.Domain.Data
{
    /// <summary>
    /// Writes and reads the composite values of a bit archive: Int32 most significant byte first,
    /// nullable values behind a has-value bit, strings as a UTF-8 byte count and the bytes.
    /// </summary>
    public static class ArchiveUtils
    {
        #region Public methods

        /// <summary>
        /// Writes an Int32, most significant byte first.
        /// </summary>
        public static void WriteInt32(IBitWriter archive, int value)
        {
            for (var shift = 24; shift >= 0; shift -= 8)
            {
                archive.WriteByte((byte)(value >> shift));
            }
        }

        /// <summary>
        /// Reads an Int32, most significant byte first.
        /// </summary>
        public static int ReadInt32(IBitReader archive)
        {
            var value = 0;
            for (var i = 0; i < 4; ++i)
            {
                value = (value << 8) | archive.ReadByte();
            }
            return value;
        }

        /// <summary>
        /// Writes a has-value bit, then the UTF-8 byte count and the bytes.
        /// </summary>
        public static void WriteNullableString(IBitWriter archive, string value)
        {
            archive.WriteBool(value != null);
            if (value != null)
            {
                var bytes = Encoding.UTF8.GetBytes(value);
                WriteInt32(archive, bytes.Length);
                foreach (var b in bytes)
                {
                    archive.WriteByte(b);
                }
            }
        }

        /// <summary>
        /// Reads a string written by WriteNullableString.
        /// </summary>
        public static string ReadNullableString(IBitReader archive)
        {
            if (!archive.ReadBool())
            {
                return null;
            }
            var bytes = new byte[ReadInt32(archive)];
            for (var i = 0; i < bytes.Length; ++i)
            {
                bytes[i] = archive.ReadByte();
            }
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Writes a has-value bit, then the value.
        /// </summary>
        public static void WriteNullableBool(IBitWriter archive, bool? value)
        {
            archive.WriteBool(value.HasValue);
            if (value.HasValue)
            {
                archive.WriteBool(value.Value);
            }
        }

        /// <summary>
        /// Reads a value written by WriteNullableBool.
        /// </summary>
        public static bool? ReadNullableBool(IBitReader archive)
        {
            return archive.ReadBool() ? archive.ReadBool() : (bool?)null;
        }

        #endregion
    }
}
