using System;
using QUAREVIA.Framework.Core.Utility;
using QUAREVIA.Framework.Domain.DataContract;
using QUAREVIA.Framework.Domain.Data;

namespace QUAREVIA.Market.Service.VisualParametersContract
{
    /// <summary>
    /// This class is a base class for sub-parameters inside <see cref="VisualParameters"/>.
    /// <para>
    /// It supports the methodology of known/unknown value cases.
    /// </para>
    /// </summary>
    public abstract class VisualParametersGroupBase : IArchiveSerializable, IEquatable<VisualParametersGroupBase>, ICloneable
    {
        #region Private fields

        /// <summary>
        /// Written first by Serialize and read back by Deserialize. Version 0 archives stored
        /// ActiveState as a plain bool, and version 1 stores it as a nullable bool.
        /// </summary>
        private const byte SERIALIZATION_VERSION = 1;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="VisualParametersGroupBase"/> with IsActive = false.
        /// </summary>
        protected VisualParametersGroupBase()
            : this(false)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="VisualParametersGroupBase"/> with the specified parameters.
        /// </summary>
        /// <param name="isActive">
        /// A value indicating whether the this group of parameters is active or not.
        /// </param>
        protected VisualParametersGroupBase(bool isActive)
        {
            IsInitialized = false;
            // Goes through ActiveState, so a new group always has a known ActiveState and never
            // null.
            IsActive = isActive;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets a value indicating whether this parameters object group is initialized or not.
        /// </summary>
        public bool IsInitialized { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this group is enabled or not.
        /// </summary>
        public bool IsActive
        {
            // An unknown (null) state reads as false here. Only ActiveState keeps the difference.
            get { return ActiveState.GetValueOrDefault(); }
            set { ActiveState = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this group is enabled or not.
        /// <para>
        /// There are three possible states:
        /// true - is active;
        /// false - is not active;
        /// null - is not known.
        /// </para>
        /// </summary>
        public virtual bool? ActiveState { get; set; }

        /// <summary>
        /// Returns true if the object is empty, false otherwise.
        /// </summary>
        public virtual bool IsEmpty
        {
            // Base groups are never empty. Derived types may override this.
            [System.Diagnostics.DebuggerStepThrough]
            get { return false; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Indicates whether the current object is equal to another <see cref="VisualParametersGroupBase"/>.
        /// </summary>
        /// <param name="other">The <see cref="VisualParametersGroupBase"/> to compare with this object.</param>
        /// <returns>true if the current object is equal to <paramref name="other"/>; otherwise, false.</returns>
        public abstract bool Equals(VisualParametersGroupBase other);

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>A new object that is a copy of this instance.</returns>
        public abstract object Clone();

        /// <summary>
        /// Resets those values that present on visual parameters but are shared between all its children.
        /// </summary>
        public void Reset()
        {
            // IsActive = false sets ActiveState to a known false, not to null.
            IsInitialized = false;
            IsActive = false;
        }

        /// <summary>
        /// Copies all values from the source <see cref="VisualParametersGroupBase"/> to itself.
        /// </summary>
        /// <typeparam name="T">The type of <see cref="VisualParametersGroupBase"/> to copy values from.</typeparam>
        /// <param name="parameters">The <see cref="VisualParametersGroupBase"/> to copy values from.</param>
        public void CopyFrom<T>(T parameters)
            where T : VisualParametersGroupBase
        {
            // Copies by serializing and deserializing, so every field that Serialize writes is
            // copied, including IsInitialized and ActiveState. Fields that Serialize does not
            // write are not copied.
            QUAREVIAUtils.VerifyArgumentNotNull(parameters, nameof(parameters));

            IBitWriter writer = new BitWriter();
            parameters.Serialize(writer);

            IBitReader reader = new BitReader(writer.Bytes);
            Deserialize(reader);
        }

        /// <summary>
        /// Resets values to its unknown state so that IsValueKnown method should return false for all elements.
        /// </summary>
        public virtual void ResetToUnknownValues()
        {
            ActiveState = null;
        }

        /// <summary>
        /// Creates a copy of the specified <see cref="VisualParametersGroupBase"/>.
        /// </summary>
        /// <typeparam name="T">The type of <see cref="VisualParametersGroupBase"/> instance to copy.</typeparam>
        /// <param name="parameters">
        /// The <see cref="VisualParametersGroupBase"/> instance to copy.
        /// </param>
        /// <returns>Returns a copy of the specified <see cref="VisualParametersGroupBase"/> object.</returns>
        public static T Copy<T>(T parameters)
            where T : VisualParametersGroupBase, new()
        {
            // Requires a parameterless constructor. The copy is as deep as the serialized form.
            QUAREVIAUtils.VerifyArgumentNotNull(parameters, nameof(parameters));

            var copy = new T();

            IBitWriter writer = new BitWriter();
            parameters.Serialize(writer);

            var reader = new BitReader(writer.Bytes);
            copy.Deserialize(reader);

            return copy;
        }

        /// <summary>
        /// Determines whether the two specified objects are equal.
        /// Both objects should represent the same visual parameters.
        /// </summary>
        /// <param name="firstParameters">The first object to compare.</param>
        /// <param name="secondParameters">The second object to compare.</param>
        /// <returns>
        /// true if the specified objects are equal;
        /// otherwise, false.
        /// </returns>
        public static bool Equals<T>(T firstParameters, T secondParameters)
            where T : VisualParametersGroupBase, new()
        {
            // Reference equality, which also covers two nulls.
            if (firstParameters == secondParameters)
            {
                return true;
            }

            if ((firstParameters == null) || (secondParameters == null))
            {
                return false;
            }

            IBitWriter firstParametersContent = new BitWriter();
            firstParameters.Serialize(firstParametersContent);
            IBitWriter secondParametersContent = new BitWriter();
            secondParameters.Serialize(secondParametersContent);

            // Equality is byte equality of the serialized forms. Two groups are equal exactly when
            // they serialize identically, including the flags and version bytes.
            return firstParametersContent.Bytes.ArrayEquals(secondParametersContent.Bytes);
        }

        #region Overridden equals method
        
        /// <summary>
        /// Returns a value indicating whether this instance is equal
        /// to a specified object.
        /// </summary>
        /// <returns>
        /// true if obj is an instance of <see cref="VisualParametersGroupBase"/>
        /// and is equal to this instance; otherwise, false.
        /// </returns>
        /// <param name="obj">An <see cref="VisualParametersGroupBase"/> to compare
        /// with this instance.
        /// </param>
        public sealed override bool Equals(object obj)
        {
            // Sealed, so derived types cannot diverge from the typed Equals overload.
            return Equals(obj as VisualParametersGroupBase);
        }

        #endregion

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash comes from the same serialized bytes as Equals, so equal objects hash
            // alike. It is recomputed on every call, and changing a group changes its hash.
            IBitWriter content = new BitWriter();
            Serialize(content);
            return Convert.ToBase64String(content.Bytes).GetHashCode();
        }

        #endregion

        #region Implementation of IArchiveSerializable

        /// <summary>
        /// Serializes object to the specified archive.
        /// </summary>
        /// <param name="archive">The bit writer to use.</param>
        public virtual void Serialize(IBitWriter archive)
        {
            QUAREVIAUtils.VerifyArgumentNotNull(archive, nameof(archive));

            archive.WriteByte(SERIALIZATION_VERSION);

            archive.WriteBool(IsInitialized);
            // A nullable bool, so the unknown (null) ActiveState round-trips.
            ArchiveUtils.WriteNullableBool(archive, ActiveState);
        }

        /// <summary>
        /// Deserializes the object from the specified archive.
        /// </summary>
        /// <param name="archive">The bit reader to use.</param>
        public virtual void Deserialize(IBitReader archive)
        {
            QUAREVIAUtils.VerifyArgumentNotNull(archive, nameof(archive));

            var version = archive.ReadByte();
            switch (version)
            {
                // Version 0 archives have no unknown state. Their ActiveState is always read as
                // true or false.
                case 0:
                    deserializeVersion0(archive);
                    break;
                case SERIALIZATION_VERSION:
                    deserializeVersion1(archive);
                    break;
                default:
                    // An unknown version fails through Verify, and no fields are read.
                    QUAREVIAUtils.Verify(
                        false,
                        "Not supported serialization version {0} of the type {1}.",
                        version,
                        typeof(VisualParametersGroupBase));
                    break;
            }
        }

        private void deserializeVersion0(IBitReader archive)
        {
            IsInitialized = archive.ReadBool();
            ActiveState = archive.ReadBool();
        }

        private void deserializeVersion1(IBitReader archive)
        {
            IsInitialized = archive.ReadBool();
            ActiveState = ArchiveUtils.ReadNullableBool(archive);
        }

        #endregion
    }
}
