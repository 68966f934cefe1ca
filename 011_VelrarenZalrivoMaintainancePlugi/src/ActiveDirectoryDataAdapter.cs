using System;
using System.Collections.Generic;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Helpers;

namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
    /// <summary>
    /// Typed view over the native properties of a directory discovery job, keyed by the
    /// DiscoveredDomains property path.
    /// </summary>
    public class ActiveDirectoryDataAdapter
    {
        public const char DomainSeparator = ',';

        private readonly NativePropertiesAdapter _adapter;

        /// <summary>
        /// Construct adapter.
        /// </summary>
        /// <param name="nativeProperties">Source list of native properties.</param>
        public ActiveDirectoryDataAdapter(IEnumerable<NativeProperty> nativeProperties)
        {
            if (nativeProperties == null)
            {
                throw new ArgumentNullException("nativeProperties");
            }

            _adapter = new NativePropertiesAdapter(nativeProperties);
        }

        NativeProperty _discoveredDomainsExpressionProperty;
        /// <summary>
        /// Both accessors look up and cache the property on first use.
        /// </summary>
        public string DiscoveredDomainsExpression
        {
            get
            {
                // Only find the property if we do not have it yet
                if (_discoveredDomainsExpressionProperty == null)
                {
                    _discoveredDomainsExpressionProperty = _adapter.FindProperty("avastcfg://zalrivo/catalog/AdDiscovery/DiscoveredDomains");
                }

                return _discoveredDomainsExpressionProperty.PropertyValue;
            }
            set
            {
                if (_discoveredDomainsExpressionProperty == null)
                {
                    _discoveredDomainsExpressionProperty = _adapter.FindProperty("avastcfg://zalrivo/catalog/AdDiscovery/DiscoveredDomains");
                }

                _discoveredDomainsExpressionProperty.PropertyValue = value;
            }
        }

        /// <summary>
        /// Splits on commas without trimming, so "a, b" yields " b" with a leading space; empty
        /// entries are dropped, so an empty expression yields no domain.
        /// </summary>
        public IEnumerable<string> Domains
        {
            get
            {
                return DiscoveredDomainsExpression.Split(new[] { DomainSeparator }, StringSplitOptions.RemoveEmptyEntries);
            }
        }
    }
}
