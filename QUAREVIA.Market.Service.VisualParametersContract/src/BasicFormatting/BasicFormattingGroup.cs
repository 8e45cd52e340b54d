using System;
using System.Drawing;
using QUAREVIA.Framework.Core.Utility;
using QUAREVIA.Framework.Domain.Data;
using QUAREVIA.Framework.Domain.DataContract;

namespace QUAREVIA.Market.Service.VisualParametersContract.BasicFormatting
{
    /// <summary>
    /// Colours, font and alignment of a visual element, with the elements that are shown and the
    /// values that are known (a mixed parent knows only the values its children agree on).
    /// </summary>
    public sealed class BasicFormattingGroup : VisualParametersGroupBase
    {
        #region Private fields

        private const byte SERIALIZATION_VERSION = 1;

        /// <summary>
        /// Colours are kept as ARGB, so a colour compares equal to the one read back from an
        /// archive.
        /// </summary>
        private int _foreColor;
        private int _backColor;
        private BasicFormattingGroupParameters _knownValues = BasicFormattingGroupParameters.All;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a group that shows every element.
        /// </summary>
        public BasicFormattingGroup()
            : this(BasicFormattingGroupParameters.All)
        {
        }

        /// <summary>
        /// Creates a group that shows the specified elements; all its values are known.
        /// </summary>
        public BasicFormattingGroup(BasicFormattingGroupParameters visibleElements)
        {
            VisibleElements = visibleElements;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the elements the group shows.
        /// </summary>
        public BasicFormattingGroupParameters VisibleElements { get; private set; }

        /// <summary>
        /// Gets or sets the text colour.
        /// </summary>
        public Color ForeColor
        {
            get { return Color.FromArgb(_foreColor); }
            set { _foreColor = value.ToArgb(); }
        }

        /// <summary>
        /// Gets or sets whether the text colour is used.
        /// </summary>
        public bool IsForeColorUsed { get; set; }

        /// <summary>
        /// Gets or sets the background colour.
        /// </summary>
        public Color BackColor
        {
            get { return Color.FromArgb(_backColor); }
            set { _backColor = value.ToArgb(); }
        }

        /// <summary>
        /// Gets or sets whether the background colour is used.
        /// </summary>
        public bool IsBackColorUsed { get; set; }

        /// <summary>
        /// Gets or sets the font family.
        /// </summary>
        public string FontFamily { get; set; }

        /// <summary>
        /// Gets or sets the font size.
        /// </summary>
        public float FontSize { get; set; }

        /// <summary>
        /// Gets or sets the font style.
        /// </summary>
        public FontStyle FontStyle { get; set; }

        /// <summary>
        /// Gets or sets the content alignment.
        /// </summary>
        public ContentAlignment ContentAlignment { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Marks the value of the specified parameter known or unknown.
        /// </summary>
        public void SetValueKnownState(BasicFormattingGroupParameters parameter, bool isKnown)
        {
            _knownValues = isKnown ? _knownValues | parameter : _knownValues & ~parameter;
        }

        /// <summary>
        /// Returns true when the value of the specified parameter is known.
        /// </summary>
        public bool IsValueKnown(BasicFormattingGroupParameters parameter)
        {
            return (_knownValues & parameter) == parameter;
        }

        /// <summary>
        /// Resets the group and marks every value unknown.
        /// </summary>
        public override void ResetToUnknownValues()
        {
            base.ResetToUnknownValues();
            _knownValues = 0;
        }

        /// <summary>
        /// Returns true when the other is a basic formatting group with equal values.
        /// </summary>
        public override bool Equals(VisualParametersGroupBase other)
        {
            return other is BasicFormattingGroup group && Equals(this, group);
        }

        /// <summary>
        /// Creates a copy of the group.
        /// </summary>
        public override object Clone()
        {
            return Copy(this);
        }

        /// <summary>
        /// Serializes the group to the archive.
        /// </summary>
        public override void Serialize(IBitWriter archive)
        {
            base.Serialize(archive);

            archive.WriteByte(SERIALIZATION_VERSION);
            ArchiveUtils.WriteInt32(archive, (int)VisibleElements);
            ArchiveUtils.WriteInt32(archive, (int)_knownValues);
            ArchiveUtils.WriteInt32(archive, _foreColor);
            archive.WriteBool(IsForeColorUsed);
            ArchiveUtils.WriteInt32(archive, _backColor);
            archive.WriteBool(IsBackColorUsed);
            ArchiveUtils.WriteNullableString(archive, FontFamily);
            ArchiveUtils.WriteInt32(archive, BitConverter.ToInt32(BitConverter.GetBytes(FontSize), 0));
            ArchiveUtils.WriteInt32(archive, (int)FontStyle);
            ArchiveUtils.WriteInt32(archive, (int)ContentAlignment);
        }

        /// <summary>
        /// Deserializes the group from the archive; an unknown version fails.
        /// </summary>
        public override void Deserialize(IBitReader archive)
        {
            base.Deserialize(archive);

            var version = archive.ReadByte();
            QUAREVIAUtils.Verify(
                version == SERIALIZATION_VERSION,
                "Not supported serialization version {0} of the type {1}.",
                version,
                typeof(BasicFormattingGroup));

            VisibleElements = (BasicFormattingGroupParameters)ArchiveUtils.ReadInt32(archive);
            _knownValues = (BasicFormattingGroupParameters)ArchiveUtils.ReadInt32(archive);
            _foreColor = ArchiveUtils.ReadInt32(archive);
            IsForeColorUsed = archive.ReadBool();
            _backColor = ArchiveUtils.ReadInt32(archive);
            IsBackColorUsed = archive.ReadBool();
            FontFamily = ArchiveUtils.ReadNullableString(archive);
            FontSize = BitConverter.ToSingle(BitConverter.GetBytes(ArchiveUtils.ReadInt32(archive)), 0);
            FontStyle = (FontStyle)ArchiveUtils.ReadInt32(archive);
            ContentAlignment = (ContentAlignment)ArchiveUtils.ReadInt32(archive);
        }

        #endregion
    }
}
