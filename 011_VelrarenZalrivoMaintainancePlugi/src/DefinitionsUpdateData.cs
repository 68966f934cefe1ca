/*
 * Holds the update-mirror job settings: two integer settings read from native properties, plus a
 * server name and port kept only as plain fields. The constructor looks up both native properties
 * at once, so the accessors never search again. OperationRefreshTimeout throws on text that is not
 * a number. RescheduleInterval falls back to 0 when the text is not a number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Helpers;

namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
    public class DefinitionsUpdateData
    {
        public static class PropertyNames
        {
            public const string RescheduleInterval = "avastcfg://zalrivo/mirror/RescheduleInterval";
            public const string RefreshTimeout = "avastcfg://zalrivo/mirror/OperationRefreshTimeout";
        }

        /// <summary>
        /// ServerPort and ServerName are not backed by native properties, so their values live only
        /// on this object.
        /// </summary>
        public int ServerPort;
        /// <summary>
        /// Gets or sets server from which to download updates.
        /// </summary>
        public string ServerName;

        private readonly NativePropertiesAdapter _adapter;
        private readonly NativeProperty _operationRefreshProperty;

        /// <summary>
        /// Construct adapter.
        /// </summary>
        /// <param name="nativeProperties">Source list of native properties.</param>
        public DefinitionsUpdateData(IEnumerable<NativeProperty> nativeProperties)
        {
            if (nativeProperties == null)
            {
                throw new ArgumentNullException("nativeProperties");
            }

            _adapter = new NativePropertiesAdapter(nativeProperties);
            // The literal paths match the PropertyNames constants; both lookups run once, here,
            // before any accessor is used.
            _operationRefreshProperty = _adapter.FindProperty("avastcfg://zalrivo/mirror/OperationRefreshTimeout");

            _rescheduleInterval = _adapter.FindProperty("avastcfg://zalrivo/mirror/RescheduleInterval");
        }

        public int OperationRefreshTimeout
        {
            get { return int.Parse(_operationRefreshProperty.PropertyValue); }
            set 
            {
                _operationRefreshProperty.PropertyValue = value.ToString();
            }
        }



        NativeProperty _rescheduleInterval;
        public int RescheduleInterval
        {
            get
            {
                try
                {
                    // Only FormatException becomes 0. A null value or a number out of the Int32
                    // range still throws, because int.Parse raises other exception types for
                    // those.
                    return int.Parse(_rescheduleInterval.PropertyValue);
                }
                catch (FormatException)
                {
                    // default value
                    return 0;
                }
            }
            set
            {
                _rescheduleInterval.PropertyValue = value.ToString();
            }
        }
    }
}
