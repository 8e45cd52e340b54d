/*
 * Contract converting one raw field value to a type, given its MappingData.
 */
using System;

namespace QUAREVIA.Framework.Service.DataAccessLayerContract
{
    public interface IFieldConverter
    {
        object ConvertFieldValue(object value, Type type, MappingData mappingData);
    }
}
