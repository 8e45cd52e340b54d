/*
 * Contract for a mapper that checks whether a row keyed by column name suits it, builds an object
 * from it, and exposes mapping metadata.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace QUAREVIA.Framework.Service.DataAccessLayerContract
{
    public interface IFieldMapper
    {
        bool IsAppropriate(IDictionary<string, object> valuesTable);
        object CreateObject(IDictionary<string/*columnName*/, object> valuesTable);
        bool HasDiscriminator { get; }
        Type MappingType { get; }
        IReadOnlyDictionary<MappingData, ParameterInfo> ConstructorFields { get; }
    }
}
