using System;

namespace QUAREVIA.IM.Domain.Data
{
    [Serializable]
    public class ProtocolMessage
    {
         /// <summary>
        /// Identifier used to track messages and receipts.
        /// </summary>
        public Guid Id {
            // Starts as Guid.Empty until assigned, and the setter accepts any value.
            get { return _id; }
            set { _id = value; }
        } Guid _id = Guid.Empty;        
    }
}
