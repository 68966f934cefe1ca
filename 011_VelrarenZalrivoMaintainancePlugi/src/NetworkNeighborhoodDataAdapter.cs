/*
 * Exposes the comma-separated network group names stored in a job's native properties, both as the
 * raw string and split into single names. The property is found by its config path the first time
 * either accessor runs and is cached in _networkGroupNamesProperty.
 */
using System;
using System.Collections.Generic;

using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Helpers;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
    public class NetworkNeighborhoodDataAdapter
    {
        public static class PropertyNames
        {
            public const string NETWORK_GROUP_NAMES = "avastcfg://zalrivo/catalog/NetDiscovery/NetworkGroups";
        }

        public const char SEPARATOR = ',';
        private readonly NativePropertiesAdapter _adapter;
        private NativeProperty _networkGroupNamesProperty;

        public NetworkNeighborhoodDataAdapter(IEnumerable<NativeProperty> nativeProperties)
        {
            if (nativeProperties == null)
            {
                throw new ArgumentNullException("Native properties must not be null!");
            }

            _adapter = new NativePropertiesAdapter(nativeProperties);
        }

        public string NetworkGroupNamesPropertyValue
        {
            get 
            {
                if (_networkGroupNamesProperty == null)
                {
                    _networkGroupNamesProperty = _adapter.FindProperty(PropertyNames.NETWORK_GROUP_NAMES);
                }
                return _networkGroupNamesProperty.PropertyValue; 
            }
            set
            {
                // Looks up the property on first use if the getter has not cached it yet.
                if (_networkGroupNamesProperty == null)
                {
                    _networkGroupNamesProperty = _adapter.FindProperty(PropertyNames.NETWORK_GROUP_NAMES);
                }
                _networkGroupNamesProperty.PropertyValue = value;
            }
        }

        /// <summary>
        /// Splits on commas without trimming or dropping empty entries: "A,B" gives A and B, "A, B"
        /// gives A and " B", and an empty value gives one empty name. The result is an array, so
        /// adding to the list throws.
        /// </summary>
        public IList<string> NetworkGroupNames
        {
            get
            {
                return NetworkGroupNamesPropertyValue.Split(SEPARATOR);
            }
        }
    }
}
