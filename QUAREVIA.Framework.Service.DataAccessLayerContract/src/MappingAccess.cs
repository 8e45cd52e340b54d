/*
 * How a mapped value is applied: constructor argument, property or field.
 */
namespace QUAREVIA.Framework.Service.DataAccessLayerContract
{
    public enum MappingAccess
    {
        Constructor,
        Property,
        Field
    }
}
