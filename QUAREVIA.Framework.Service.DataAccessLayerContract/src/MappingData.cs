/*
 * Read-only description of one mapped member: property and field names, optional custom type, null
 * substitute, access kind and converter. It also caches, per argument type, the CustomType
 * constructor that takes one argument of that type. A lock guards that cache so concurrent callers
 * can share one instance.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace QUAREVIA.Framework.Service.DataAccessLayerContract
{
    public sealed class MappingData
    {
        /// <summary>
        /// propertyName, fieldName and fieldConverter must be non-null or ArgumentNullException is
        /// thrown; customType and nullValue may be null.
        /// </summary>
        public MappingData(string propertyName, string fieldName, Type customType, object nullValue, MappingAccess mappingAccess, IFieldConverter fieldConverter)
        {
            if (propertyName == null)
            {
                throw new ArgumentNullException("propertyName");
            }
            if (fieldName == null)
            {
                throw new ArgumentNullException("fieldName");
            }
            if (fieldConverter == null)
            {
                throw new ArgumentNullException("fieldConverter");
            }
            _propertyName = propertyName;
            _fieldName = fieldName;
            _customType = customType;
            _nullValue = nullValue;
            _mappingAccess = mappingAccess;
            _fieldConverter = fieldConverter;
        }

        private string _propertyName;
        public string PropertyName { get { return _propertyName; } }
        private string _fieldName;
        public string FieldName { get { return _fieldName; } }
        private Type _customType;
        public Type CustomType { get { return _customType; } }
        private object _nullValue;
        public object NullValue { get { return _nullValue; } }
        private MappingAccess _mappingAccess;
        public MappingAccess MappingAccess { get { return _mappingAccess; } }
        private IFieldConverter _fieldConverter;
        public IFieldConverter FieldConverter { get { return _fieldConverter; } }

        private object _syncObject = new object();
        /// <summary>
        /// Misses are cached too: when CustomType has no matching constructor, null is stored and
        /// returned on later calls without another reflection search.
        /// </summary>
        private Dictionary<Type, ConstructorInfo> _customTypeConstructors = new Dictionary<Type,ConstructorInfo>();
        public ConstructorInfo GetCustomTypeConstructor(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            ConstructorInfo res;
            // The lock spans both lookup and insert, so two threads missing on the same type
            // cannot both call Add, which would throw on the duplicate key.
            lock (_syncObject)
            {
                if (!_customTypeConstructors.TryGetValue(type, out res))
                {
                    // Needs CustomType to be set. With type = typeof(int), this asks for a public
                    // instance constructor of CustomType taking one parameter that accepts an int.
                    res = this.CustomType.GetConstructor(new Type[] { type });
                    _customTypeConstructors.Add(type, res);
                }
            }
            return res;
        }
    }
}
