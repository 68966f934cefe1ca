/*
 * Wraps the license check's one setting, the number of days before expiry to warn, stored as text
 * in a native property.
 */
using System;
using System.Collections.Generic;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Helpers;

namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
    public class LicenceCheckDataAdapter
    {
        private readonly NativePropertiesAdapter _adapter;

        public static class PropertyNames
        {
            /// <summary>
            /// The same path is used by the lookup here and by
            /// LicenseCheckPlugin.GetDefaultProperties, which seeds it with "30".
            /// </summary>
            public const string BeforeExpireWarning = "avastcfg://zalrivo/system/LicenseCheck/BeforeExpireWarning";
        }
        
        /// <summary>
        /// Construct adapter.
        /// </summary>
        /// <param name="nativeProperties">Source list of native properties.</param>
        public LicenceCheckDataAdapter(IEnumerable<NativeProperty> nativeProperties)
        {
            if (nativeProperties == null)
            {
                throw new ArgumentNullException("nativeProperties");
            }

            _adapter = new NativePropertiesAdapter(nativeProperties);
        }

        private NativeProperty _beforeExpireWarningProperty;
        /// <summary>
        /// Number of days before license expiration when we send a warning system message
        /// </summary>
        public int BeforeExpireWarning
        {
            get
            {
                if (_beforeExpireWarningProperty == null)
                {
                    _beforeExpireWarningProperty = _adapter.FindProperty(PropertyNames.BeforeExpireWarning);
                }

                // The property is looked up and cached on the first read. Int32.Parse throws on
                // empty or non-numeric text, so the whole license check fails on a bad value.
                return Int32.Parse(_beforeExpireWarningProperty.PropertyValue);
            }

            set
            {
                _beforeExpireWarningProperty.PropertyValue = value.ToString();
            }
        }
        
    }
}
