// Stand-in for the SoapBox XMPP library's JabberID: an address user@server/resource.
using System;

namespace Coversant.SoapBox.Base
{
    /// <summary>
    /// A Jabber address; the resource is what follows the first '/'.
    /// </summary>
    public class JabberID
    {
        private readonly string _bare;
        private readonly string _resource;

        public JabberID(string jabberID)
        {
            if (jabberID == null)
            {
                throw new ArgumentNullException(nameof(jabberID));
            }
            var slash = jabberID.IndexOf('/');
            _bare = slash < 0 ? jabberID : jabberID.Substring(0, slash);
            _resource = slash < 0 ? null : jabberID.Substring(slash + 1);
        }

        public string JabberIDNoResource
        {
            get { return _bare; }
        }

        public string JabberIDWithResource
        {
            get { return _resource == null ? _bare : _bare + "/" + _resource; }
        }

        public override string ToString()
        {
            return JabberIDWithResource;
        }
    }
}
