// Stand-in for the SoapBox XMPP library's AsynchronousPacketAttribute.
using System;

namespace Coversant.SoapBox.Core
{
    /// <summary>
    /// Names the general packet an incoming stanza is first recognised as, before the marked
    /// class's own match.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AsynchronousPacketAttribute : Attribute
    {
        public AsynchronousPacketAttribute(Type packetType)
        {
        }
    }
}
