using System;

namespace QUAREVIA.IM.Domain.Data
{
    /// <summary>
    /// Client version and SystemId from the LoginRequest
    /// </summary>
    [Serializable]
    public struct LoginData
    {
        /// <summary>
        /// As a struct, default(LoginData) has SystemId 0 and a null Version. The constructor
        /// stores version as given, null included.
        /// </summary>
        private uint _systemId;
        private string _version;

        /// <summary>
        /// Constructs a new instance of the <see cref="LoginData"/> structure.
        /// </summary>
        /// <param name="version">The Client's Version.</param>
        /// <param name="systemId">The client SystemId.</param>
        public LoginData(string version, uint systemId)
        {
            _version = version;
            _systemId = systemId;
        }
        
        /// <summary>
        /// Gets or sets the client SystemId.
        /// </summary>
        public uint SystemId
        {
            get 
            { 
                return _systemId; 
            }
            // Setting a property on a copy of this struct leaves the original unchanged.
            set
            {
                _systemId = value;
            }
        }

        /// <summary>
        /// Gets or sets the Client's version.
        /// </summary>
        public string Version
        {
            get 
            { 
                return _version; 
            }
            set
            {
                _version = value;
            }
        }
    }
}
