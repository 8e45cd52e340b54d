using System;

namespace QUAREVIA.IM.Domain.Data.Protocol
{
    /// <summary>
    /// A client's request to customer service: its GUID, category and CSR number.
    /// </summary>
    [Serializable]
    public sealed class ClientRequest
    {
        /// <param name="id">The request's GUID as text.</param>
        /// <param name="requestCategoryId">The id of the request's <see cref="RequestCategory"/>.</param>
        /// <param name="csrNumber">The Csr number.</param>
        public ClientRequest(string id, int requestCategoryId, string csrNumber)
        {
            Id = id;
            RequestCategoryId = requestCategoryId;
            CsrNumber = csrNumber;
        }

        /// <summary>
        /// Gets the request's GUID as text.
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// Gets the id of the request's category.
        /// </summary>
        public int RequestCategoryId { get; }

        /// <summary>
        /// Gets the CSR number.
        /// </summary>
        public string CsrNumber { get; }
    }
}
