/*
 * An immutable, serializable pair of a user and a packet's XML text. Both values are stored as
 * given, with no null or empty checks, and are exposed read-only.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;

namespace QUAREVIA.IM.Domain.Data.Protocol
{
    [Serializable]
    public sealed class DelayedPacket
    {
        private readonly string _forUser;
        private readonly string _packetXml;

        public string ForUser
        {
            [DebuggerStepThrough]
            get { return _forUser; }
        }

        public string PacketXml
        {
            [DebuggerStepThrough]
            get { return _packetXml; }
        }

        /// <param name="forUser">The user the packet is held for.</param>
        /// <param name="packetXml">The packet's XML.</param>
        public DelayedPacket(string forUser, string packetXml)
        {
            _forUser = forUser;
            _packetXml = packetXml;
        }
    }
}
