using System;
using System.Collections.Generic;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Helpers;

namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
    /// <summary>
    /// Typed view over the database cleanup settings, with the property looked up lazily.
    /// </summary>
    public class DatabaseCleanupDataAdapter
    {
        public static class PropertyNames
        {
            public const string CLEANUP_AGRESSION = "avastcfg://zalrivo/DbMaintainance/DbCleanup/CleanupAgression";
        }

        private readonly NativePropertiesAdapter _adapter;

        /// <summary>
        /// Construct adapter.
        /// </summary>
        /// <param name="nativeProperties">Source list of native properties.</param>
        public DatabaseCleanupDataAdapter(IEnumerable<NativeProperty> nativeProperties)
        {
            if (nativeProperties == null)
            {
                throw new ArgumentNullException("nativeProperties");
            }

            _adapter = new NativePropertiesAdapter(nativeProperties);
        }

        NativeProperty _cleanupAgressionProperty;
        /// <summary>
        /// Both accessors look up and cache the property on first use. The cast does not
        /// check the range, so any stored integer becomes an enum value.
        /// </summary>
        public DatabaseCleanupAgression CleanupAgression
        {
            get
            {
                // Only find the property if we do not have it yet
                if (_cleanupAgressionProperty == null)
                {
                    _cleanupAgressionProperty = _adapter.FindProperty(PropertyNames.CLEANUP_AGRESSION);
                }

                return (DatabaseCleanupAgression)_adapter.ConvertToInt(_cleanupAgressionProperty.PropertyValue);
            }
            set
            {
                if (_cleanupAgressionProperty == null)
                {
                    _cleanupAgressionProperty = _adapter.FindProperty(PropertyNames.CLEANUP_AGRESSION);
                }

                _cleanupAgressionProperty.PropertyValue = _adapter.ConvertToString((int)value);
            }
        }
    }
}
