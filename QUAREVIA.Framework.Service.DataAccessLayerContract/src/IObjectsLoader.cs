/*
 * Contract for loading objects from the command named by spName with DbParameter arguments,
 * grouped per requested type or as a typed list or single object. Overloads add a skip flag or
 * timeout, and mapped types can be registered and their mappers fetched.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace QUAREVIA.Framework.Service.DataAccessLayerContract
{
    public interface IObjectsLoader
    {
        IDictionary<Type, IList> LoadObjects(Type[] types, string spName, params DbParameter[] parameters);
        IDictionary<Type, IList> LoadObjects(Type[] types, string spName, bool skipBadObjects, params DbParameter[] parameters);
        IDictionary<Type, IList> LoadObjects(Type[] types, string spName, int timeout, params DbParameter[] parameters);
        List<T> LoadObjects<T>(string spName, params DbParameter[] parameters);
        T LoadObject<T>(string spName, params DbParameter[] parameters);

        void ExtendAutoMappingTypes(Type[] types);
        IFieldMapper GetMapperByType(Type type);
    }
}
