/*
 * An IQ get command that asks for a client request's state to change, carrying the request id, the
 * new state, the category id and the CSR number. The main constructor copies these from a
 * ClientRequest. GetProperties writes each one as a child of the iq query element, in a namespace
 * equal to this type's full name, and SetProperties reads them back by that same name and
 * namespace. CreateInstance returns a blank instance for SetProperties to fill, and any missing
 * element falls back to an empty string or 0.
 */
using System;
using Coversant.SoapBox.Base;
using Coversant.SoapBox.Core;
using Coversant.SoapBox.Core.IQ;
using System.Xml;

namespace QUAREVIA.IM.Domain.Data.Protocol
{
    /// <summary>
    /// ChangeRequestStateCommand.  For changing the state of a Request
    /// </summary> 
    [AsynchronousPacket(typeof(GenericIQGetPacket))]
    public class ChangeRequestStateCommand : IQGetPacket
    {
        /// <summary>
        /// The full type name serves as the IQ type id and as the XML namespace of every child
        /// element, so writing and reading must both use it. Renaming the class or moving it to
        /// another namespace changes this value.
        /// </summary>
        private static readonly string _iqTypeId = typeof(ChangeRequestStateCommand).ToString();

        private const string REQUEST_ID = "RequestGuid";
        private const string NEW_STATE = "NewState";
        private const string REQUEST_CATEGORY = "RequestCategory";
        private const string CSR_NUMBER = "CsrNumber";

        private string _request;
        private string _newState;
        private string _csrNumber;
        private int _requestCategory;

        /// <summary>
        /// All strings start empty and the category id starts at 0, so a blank instance holds no
        /// null before SetProperties runs.
        /// </summary>
        public ChangeRequestStateCommand() : base(_iqTypeId, typeof(ChangeRequestStateResponse))
        {
            _request = string.Empty;
            _newState = string.Empty;
            _csrNumber = string.Empty;
        }

        /// <param name="to">The addressee's jabber ID.</param>
        /// <param name="request">The request whose state is changed.</param>
        /// <param name="newState">The new state of the request.</param>
        public ChangeRequestStateCommand(string to, ClientRequest request, string newState) : base(_iqTypeId, typeof(ChangeRequestStateResponse))
        {
            if(request == null)
            {
                throw new ArgumentNullException("request");
            }

            this.To = new JabberID(to);
            _request = request.Id;
            _requestCategory = request.RequestCategoryId;
            _csrNumber = request.CsrNumber;
            _newState = newState;
        }

        public string Id
        {
            get
            {
                return _request;
            }
            set
            {
                _request = value;
            }
        }

        public string State
        {
            get
            {
                return _newState;
            }
            set
            {
                _newState = value;
            }
        }

        /// <summary>
        /// Gets or sets the RequestCategory object's id.
        /// </summary>
        public int RequestCategory
        {
            get
            {
                return _requestCategory;
            }
            set
            {
                _requestCategory = value;
            }
        }

        /// <summary>
        /// Gets or sets the Csr number.
        /// </summary>
        public string CsrNumber
        {
            get
            {
                return _csrNumber;
            }
            set
            {
                _csrNumber = value;
            }
        }

        #region IXMLPacket Members

        public override Packet CreateInstance()
        {
            return new ChangeRequestStateCommand();
        }

        public override void GetProperties(XmlNode properties)
        {
            base.GetProperties(properties);
            XmlElement iqElement = properties["iq"]["query"];
            XMLNodeUtilities.SetElementText(iqElement, REQUEST_ID, _request, _iqTypeId);
            XMLNodeUtilities.SetElementText(iqElement, NEW_STATE, _newState, _iqTypeId);
            // The category id travels as decimal text, e.g. 7 is written as "7", and SetProperties
            // parses it back.
            XMLNodeUtilities.SetElementText(iqElement, REQUEST_CATEGORY, _requestCategory.ToString(), _iqTypeId);
            XMLNodeUtilities.SetElementText(iqElement, CSR_NUMBER, _csrNumber, _iqTypeId);
        }

        public override void SetProperties(XmlNode properties)
        {
            base.SetProperties(properties);
            XmlElement iqElement = properties["iq"]["query"];
            // This lookup uses the XmlElement indexer with a local name and a namespace, so an
            // element without the _iqTypeId namespace is not found and the field resets to empty.
            XmlElement toSet = iqElement[REQUEST_ID, _iqTypeId];
            
            if(toSet != null)
            {
                _request = toSet.InnerText;
            }
            else
            {
                _request = string.Empty;
            }
            
            toSet = iqElement[NEW_STATE, _iqTypeId];
            
            if(toSet != null)
            {
                _newState = toSet.InnerText;
            }
            else
            {
                _newState = string.Empty;
            }

            toSet = iqElement[REQUEST_CATEGORY, _iqTypeId];
            // Text that cannot be parsed falls back to 0, the same value RequestCategory treats as
            // INVALID_CATEGORY_ID. For example, "12" gives 12, "abc" raises FormatException and
            // "99999999999" exceeds the int range and raises OverflowException; both exceptions
            // give 0.
            if (toSet != null && toSet.InnerText != null)
            {
                try
                {
                    _requestCategory = int.Parse(toSet.InnerText);
                }
                catch (FormatException)
                {
                    _requestCategory = 0;
                }
                catch (OverflowException)
                {
                    _requestCategory = 0;
                }
            }
            else
            {
                _requestCategory = 0;
            }

            toSet = iqElement[CSR_NUMBER, _iqTypeId];
            
            if(toSet != null)
            {
                _csrNumber = toSet.InnerText;
            }
            else
            {
                _csrNumber = string.Empty;
            }
        }

        #endregion
        
    }
}
