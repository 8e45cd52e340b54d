/*
 * The result packet that answers a ChangeRequestStateCommand, with no payload of its own. Its IQ
 * type id is this type's full name, and the second constructor hands the answered command to the
 * base.
 */
using Coversant.SoapBox.Core;
using Coversant.SoapBox.Core.IQ;

namespace QUAREVIA.IM.Domain.Data.Protocol
{
    [AsynchronousPacket(typeof(IQResultResponse))]
    public class ChangeRequestStateResponse : IQResultPacket
    {
        private static readonly string _iqTypeId = typeof(ChangeRequestStateResponse).ToString();

        public ChangeRequestStateResponse() : base(_iqTypeId)
        {
        }

        /// <param name="request">The command this response answers.</param>
        public ChangeRequestStateResponse(ChangeRequestStateCommand request) : base(_iqTypeId, request)
        {
        }
    }
}
