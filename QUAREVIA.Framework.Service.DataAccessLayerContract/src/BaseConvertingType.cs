/*
 * Implements IConvertible with every member virtual and throwing NotImplementedException, so a
 * derived type overrides only the conversions it supports and any other request fails loudly
 * instead of returning a default. Each To* message is built from GetType().Name, so it names the
 * concrete subclass rather than this base. Code that converts through IConvertible, such as
 * Convert.ChangeType, reaches these members and therefore throws for any target left unoverridden.
 */
using System;

namespace QUAREVIA.Framework.Service.DataAccessLayerContract
{
    public abstract class BaseConvertingType : IConvertible
    {
        /// <summary>
        /// Unlike the To* members below, this message is fixed text and does not include the
        /// runtime type name.
        /// </summary>
        public virtual TypeCode GetTypeCode()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// Every To* member follows the same pattern: override it to support that target, or leave
        /// it to throw.
        /// </summary>
        public virtual bool ToBoolean(IFormatProvider provider)
        {
            throw new NotImplementedException(string.Format("Cannot convert type {0} to bool.", GetType().Name));
        }

        public virtual byte ToByte(IFormatProvider provider)
        {
            throw new NotImplementedException(string.Format("Cannot convert type {0} to byte.", GetType().Name));
        }

        public virtual char ToChar(IFormatProvider provider)
        {
            throw new NotImplementedException(string.Format("Cannot convert type {0} to char.", GetType().Name));
        }

        public virtual DateTime ToDateTime(IFormatProvider provider)
        {
            throw new NotImplementedException(string.Format("Cannot convert type {0} to datetime.", GetType().Name));
        }

        public virtual decimal ToDecimal(IFormatProvider provider)
        {
            throw new NotImplementedException(string.Format("Cannot convert type {0} to decimal.", GetType().Name));
        }

        public virtual double ToDouble(IFormatProvider provider)
        {
            throw new NotImplementedException(string.Format("Cannot convert type {0} to double.", GetType().Name));
        }

        public virtual short ToInt16(IFormatProvider provider)
        {
            throw new NotImplementedException(string.Format("Cannot convert type {0} to Int16.", GetType().Name));
        }

        public virtual int ToInt32(IFormatProvider provider)
        {
            throw new NotImplementedException(string.Format("Cannot convert type {0} to Int32.", GetType().Name));
        }

        public virtual long ToInt64(IFormatProvider provider)
        {
            throw new NotImplementedException(string.Format("Cannot convert type {0} to Int64.", GetType().Name));
        }

        public virtual sbyte ToSByte(IFormatProvider provider)
        {
            throw new NotImplementedException(string.Format("Cannot convert type {0} to SByte.", GetType().Name));
        }

        public virtual float ToSingle(IFormatProvider provider)
        {
            throw new NotImplementedException(string.Format("Cannot convert type {0} to Single.", GetType().Name));
        }

        /// <summary>
        /// This is the IConvertible overload, separate from object.ToString(), so plain ToString()
        /// and string interpolation keep working while Convert.ToString(value, provider) lands here
        /// and throws unless overridden.
        /// </summary>
        public virtual string ToString(IFormatProvider provider)
        {
            throw new NotImplementedException(string.Format("Cannot convert type {0} to string.", GetType().Name));
        }

        /// <summary>
        /// Convert.ChangeType calls this member for target types that have no dedicated To* method,
        /// such as other classes, so overriding it is how a subclass converts to non-primitive
        /// types; the message says Type rather than naming conversionType.
        /// </summary>
        public virtual object ToType(Type conversionType, IFormatProvider provider)
        {
            throw new NotImplementedException(string.Format("Cannot convert type {0} to Type.", GetType().Name));
        }

        public virtual ushort ToUInt16(IFormatProvider provider)
        {
            throw new NotImplementedException(string.Format("Cannot convert type {0} to UInt16.", GetType().Name));
        }

        public virtual uint ToUInt32(IFormatProvider provider)
        {
            throw new NotImplementedException(string.Format("Cannot convert type {0} to UInt32.", GetType().Name));
        }

        public virtual ulong ToUInt64(IFormatProvider provider)
        {
            throw new NotImplementedException(string.Format("Cannot convert type {0} to UInt64.", GetType().Name));
        }
    }
}
