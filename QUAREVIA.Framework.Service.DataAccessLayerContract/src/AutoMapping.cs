/*
 * An attribute that can appear at most once on a class or struct. It carries a discriminator name,
 * a discriminator values string and a direct-mapping switch, each held as a plain settable
 * property.
 */
using System;

namespace QUAREVIA.Framework.Service.DataAccessLayerContract
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false)]
    public class AutoMapping : Attribute
    {
        private string _discriminatorName;
        private string _discriminatorValues;
        private bool _allowDirectMapping;

        /// <summary>
        /// Both discriminator strings default to empty and AllowDirectMappping defaults to true, so
        /// a bare [AutoMapping] has no discriminator and allows direct mapping.
        /// </summary>
        public AutoMapping()
        {
            _discriminatorName = string.Empty;
            _discriminatorValues = string.Empty;
            _allowDirectMapping = true;
        }

        public string DiscriminatorName { get { return _discriminatorName; } set { _discriminatorName = value; } }
        public string DiscriminatorValues { get { return _discriminatorValues; } set { _discriminatorValues = value; } }
        public bool AllowDirectMappping { get { return _allowDirectMapping; } set { _allowDirectMapping = value; } }
    }
}
