/*
 * Reads and writes the list of discovered Active Directory domains, kept as one comma-separated
 * string in a native property that is looked up by its path.
 */
namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
  using System.Collections.Generic;
  using System;

  using Velraren.Zalrivo.Model;
  using Velraren.Zalrivo.Model.Helpers;

  public class ActiveDirectoryDataAdapter
    {
        public const char DomainSeparator = ',';

        private readonly NativePropertiesAdapter _adapter;
        private NativeProperty _discoveredDomainsExpressionProperty;

        /// <summary>
        /// Throws ArgumentNullException for a null list; the property itself is found only when
        /// DiscoveredDomainsExpression is first used.
        /// </summary>
        public ActiveDirectoryDataAdapter(IEnumerable<NativeProperty> nativeProperties)
        {
            if (nativeProperties == null)
            {
                throw new ArgumentNullException("nativeProperties");
            }

            _adapter = new NativePropertiesAdapter(nativeProperties);
        }

        public string DiscoveredDomainsExpression
        {
            get
            {
                if (_discoveredDomainsExpressionProperty == null)
                {
                    // The property is looked up lazily on the first access.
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
                // Writes the raw text with no separator handling, so callers join domains with
                // DomainSeparator themselves.
                _discoveredDomainsExpressionProperty.PropertyValue = value;
            }
        }

        public IEnumerable<string> Domains
        {
            // Example: "a,b" gives "a" and "b"; an empty string gives one empty entry.
            get { return DiscoveredDomainsExpression.Split(DomainSeparator); }
        }
    }
}
