/*
 * An attribute, at most one per property, field or parameter, that holds per-member settings: a
 * name, a custom type, a null substitute value, a converter given as a string, and a column name.
 */
using System;

namespace QUAREVIA.Framework.Service.DataAccessLayerContract
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
    public class CustomMapping : Attribute
    {
        private string _name;
        private Type _customType;
        private object _nullValue;
        private string _fieldConverter;
        private string _columnName;

        /// <summary>
        /// Strings start empty while CustomType and NullValue start null, so any setting omitted
        /// from the attribute usage reads as empty or null.
        /// </summary>
        public CustomMapping()
        {
            _name = string.Empty;
            _customType = null;
            _nullValue = null;
            _fieldConverter = string.Empty;
            _columnName = string.Empty;
        }

        public string Name { get { return _name; } set { _name = value; } }
        public Type CustomType { get { return _customType; } set { _customType = value; } }
        public object NullValue { get { return _nullValue; } set { _nullValue = value; } }
        public string FieldConverter { get { return _fieldConverter; } set { _fieldConverter = value; } }
        public string ColumnName { get { return _columnName; } set { _columnName = value; } }
    }
}
