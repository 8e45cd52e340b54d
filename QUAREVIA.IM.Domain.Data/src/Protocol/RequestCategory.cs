using System;
using System.Diagnostics;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace QUAREVIA.IM.Domain.Data.Protocol
{
    /// <summary>
    /// Represents category of a request.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("RequestCategory, Id = {Id}, Name = {Name}, ParentCategoryId = {ParentCategoryId}, IsValid = {IsValid}")]
    public struct RequestCategory : IXmlSerializable
    {
        /// <summary>
        /// Constructs an instance of the structure.
        /// </summary>
        public RequestCategory(string name)
            : this(0, name, 0)
        {
        }

        /// <summary>
        /// Constructs an instance of the structure.
        /// </summary>
        public RequestCategory(int id, string name)
            : this(id, name, 0)
        {
        }

        /// <summary>
        /// Constructs an instance of the structure.
        /// </summary>
        public RequestCategory(int id, string name, int parentCategoryId)
        {
            // Negative ids are rejected, and 0 is allowed. Id 0 means no category
            // (INVALID_CATEGORY_ID), and the shorter overloads pass 0 as the parent.
            if (id < 0)
            {
                throw new ArgumentException("The category id cannot be a negative number.", "id");
            }
            if (parentCategoryId < 0)
            {
                throw new ArgumentException("The category id cannot be a negative number.", "parentCategoryId");
            }
            _id = id;
            _name = name;
            _parentCategoryId = parentCategoryId;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Name is never null, so neither is ToString.
            return Name ?? string.Empty;
        }

        /// <summary>
        /// Gets new instance of <see cref="QUAREVIA.IM.Domain.Data.Protocol.RequestCategory">RequestCategory</see>.
        /// </summary>
        public static RequestCategory Empty
        {
            [DebuggerStepThrough]
            get
            {
                // This is the default struct: id 0, no name (reported as empty) and parent 0, so
                // IsValid is false. Each read returns a copy.
                return _empty;
            }
        }

        /// <summary>
        /// Gets id of a parent category of the category.
        /// </summary>
        public int ParentCategoryId
        {
            [DebuggerStepThrough]
            get
            {
                return _parentCategoryId;
            }
        }

        /// <summary>
        /// Gets id of the category.
        /// </summary>
        public int Id
        {
            [DebuggerStepThrough]
            get
            {
                return _id;
            }
        }

        /// <summary>
        /// Gets name of the category.
        /// </summary>
        public string Name
        {
            [DebuggerStepThrough]
            get
            {
                // A null name is reported as empty, so WriteXml and ToString never see null.
                return _name ?? string.Empty;
            }
        }

        /// <summary>
        /// Indicates whether the current object is valid category (has id not equal to zero).
        /// </summary>
        public bool IsValid
        {
            [DebuggerStepThrough]
            get
            {
                // Any id other than 0 counts as valid.
                return _id != INVALID_CATEGORY_ID;
            }
        }
        
        #region IXmlSerializable

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            // The id and parent attributes must both be present and numeric. Otherwise int.Parse
            // throws and no defaults are applied.
            _id = int.Parse(reader.GetAttribute(ID_TAG));
            _name = reader.GetAttribute(NAME_TAG);
            _parentCategoryId = int.Parse(reader.GetAttribute(PARENT_CATEGORY_ID_TAG));
            // All data sits in attributes, so this moves the reader past the element and leaves it
            // positioned for the next content.
            reader.Read();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            // Attribute names must match ReadXml. For example, id 5, name "Billing" and parent 2
            // give Id="5" Name="Billing" ParentCategoryId="2".
            writer.WriteAttributeString(ID_TAG, Id.ToString());
            writer.WriteAttributeString(NAME_TAG, Name);
            writer.WriteAttributeString(PARENT_CATEGORY_ID_TAG, ParentCategoryId.ToString());
        }

        #endregion

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _name;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _parentCategoryId;
        /// <summary>
        /// The default struct value, backing Empty.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly RequestCategory _empty = new RequestCategory();

        private const string ID_TAG = "Id";
        private const string PARENT_CATEGORY_ID_TAG = "ParentCategoryId";
        private const string NAME_TAG = "Name";
        /// <summary>
        /// The identifier which never identifies any particular category.
        /// </summary>
        public const int INVALID_CATEGORY_ID = 0;
    }
}
