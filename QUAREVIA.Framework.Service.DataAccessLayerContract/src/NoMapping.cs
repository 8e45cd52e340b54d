/*
 * An empty marker attribute, at most once per constructor, property or field.
 */
using System;

namespace QUAREVIA.Framework.Service.DataAccessLayerContract
{
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class NoMapping : Attribute {}
}
