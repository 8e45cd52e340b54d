using System;
using System.IO;
using QUAREVIA.IM.Domain.Data.Protocol;

namespace QUAREVIA.IM.Domain.Data
{
    /// <summary>
    /// A message that represents a file.
    /// </summary>
    [Serializable]
    public sealed class FileMessage : Message
    {
        /// <summary>
        /// The file is fixed at construction and exposed read-only, so sending a different file
        /// needs a new message.
        /// </summary>
        private readonly FileInfo _file;

        /// <summary>
        /// Constructs a new instance of the <see cref="FileMessage"/>.
        /// </summary>
        /// <param name="to">Addressee</param>
        /// <param name="from">Sender</param>
        /// <param name="file">File to be sent.</param>
        /// <param name="text">Text of the message.</param>
        public FileMessage(string to, string from, FileInfo file, string text)
            : base(to, from, text)
        {
            // Only the file is checked here, so File never returns null; to, from and text go to
            // the base constructor as given.
            if (file == null)
            {
                throw new ArgumentNullException("file");
            }
            _file = file;
        }
        /// <summary>
        /// Constructs a new instance of the <see cref="FileMessage"/>.
        /// </summary>
        /// <param name="to">Addressee</param>
        /// <param name="from">Sender</param>
        /// <param name="file">File to be sent.</param>
        public FileMessage(string to, string from, FileInfo file)
            :this(to, from, file, string.Empty)
        {
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="FileMessage"/>.
        /// </summary>
        /// <param name="to">Addressee</param>
        /// <param name="file">File to be sent.</param>
        public FileMessage(string to, FileInfo file)
            : this(to, string.Empty, file)
        {
        }

        /// <summary>
        /// Gets the file to be sent.
        /// </summary>
        public FileInfo File
        {
            get
            {
                return _file;
            }
        }
    }
}
