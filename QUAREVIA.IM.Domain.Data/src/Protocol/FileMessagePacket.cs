using System;
using System.Text;
using System.IO;
using System.Xml;
using Coversant.SoapBox.Core;
using Coversant.SoapBox.Core.Message;
using Coversant.SoapBox.Base;

namespace QUAREVIA.IM.Domain.Data.Protocol
{
    /// <summary>
    /// Message which contains file's content in the body.
    /// </summary>
    [AsynchronousPacket(typeof(MessagePacket))]
    public class FileMessagePacket : MessagePacket
    {
        private const string MESSAGE_TYPE = "file";
        /// <summary>
        /// Default constructor.
        /// </summary>
        public FileMessagePacket() : base(MESSAGE_TYPE) { }

        /// <summary>
        /// Constructor.
        /// </summary>
        public FileMessagePacket(JabberID toJID) : this()
        {
            To = toJID;
        }

        #region IXMLPacket Members

        public override Packet CreateInstance()
        {
            return new FileMessagePacket();
        }

        /// <summary>
        /// ReadFromFile and SaveToFile must use this same single-byte encoding, so that each byte
        /// maps to one Body character and back. Changing it in one place only would alter file
        /// contents.
        /// </summary>
        private Encoding getEncoding()
        {
            return Encoding.GetEncoding(1252);
        }
        /// <summary>
        /// Reads file's content to the body.
        /// </summary>
        /// <param name="fileName">Path of the file to read.</param>
        public void ReadFromFile(string fileName)
        {            
            // The whole file is read into memory at once. A 10,240-byte file gives a
            // 10,240-character body.
            byte[] contents = File.ReadAllBytes(fileName);
            Body = getEncoding().GetString(contents);
        }

        /// <summary>
        /// Saves content in the body to file.
        /// </summary>
        public void SaveToFile(string fileName)
        {
            // File.WriteAllBytes replaces any existing file at that path.
            byte[] contents = getEncoding().GetBytes(Body);
            File.WriteAllBytes(fileName, contents);
        }

        /// <summary>
        /// Determines whether an xml matches <see cref="QUAREVIA.IM.Domain.Data.Protocol.FileMessagePacket">FileMessagePacket</see>.
        /// </summary>
        /// <param name="XML">Representation of an xml message.</param>
        /// <returns>True, if an xml matches <see cref="QUAREVIA.IM.Domain.Data.Protocol.FileMessagePacket">FileMessagePacket</see> object; otherwise <see langword="false" mce_keep="true" />.</returns>
        public override bool MatchesXML(XmlDocument XML)
        {
            XmlElement Element = XML.DocumentElement;
            
            // Only a root element named "message" with type "file" matches. Both comparisons are
            // case-sensitive.
            if (Element.Name.Equals("message") && Element.GetAttribute("type") == MESSAGE_TYPE)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion
    }
}
