/*
 * Wraps a job's native properties so the log-cleanup aggression level can be read and written as a
 * CleanupAgressionLevel instead of a string. A NativePropertiesAdapter holds the properties and
 * does the string conversions. The single property is found by its config path the first time
 * either accessor runs and is reused after that.
 */
using System;
using System.Collections.Generic;

using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Helpers;
using Velraren.Zalrivo.Util;
using Velraren.Net.Console.Iface;

namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
    // Agression level related stuff
    [Serializable]
    public enum CleanupAgressionLevel
    {
        /// <summary>
        /// Kepp 'em all (for month back)
        /// </summary>
        [Localization( "L0757" )]
        Low,

        /// <summary>
        /// Keep 1 week back
        /// </summary>
        [Localization("L0758")]
        Normal,

        /// <summary>
        /// Delete all old logs
        /// </summary>
        [Localization("L0759")]
        High
    }

    public class LogCleanerDataAdapter
    {
        readonly NativePropertiesAdapter _adapter;

        /// <summary>
        /// Null until the first get or set of AgressionLevel; afterwards both accessors reuse it.
        /// </summary>
        NativeProperty _agressionLevelProperty;

        public LogCleanerDataAdapter( IEnumerable<NativeProperty> nativeProperties )
        {
            if ( nativeProperties == null )
            {
                throw new ArgumentNullException( "nativeProperties" );
            }

            _adapter = new NativePropertiesAdapter( nativeProperties );
        }

        public CleanupAgressionLevel AgressionLevel
        {
            get
            {
                if (_agressionLevelProperty == null)
                {
                    _agressionLevelProperty = _adapter.FindProperty("avastcfg://zalrivo/maintainance/logCleanup/AgressionLevel");
                }
                // The cast does not check the number, so a stored 7 yields an undefined level,
                // which LogCleanerPlugin.Execute rejects in its default case.
                return (CleanupAgressionLevel)_adapter.ConvertToInt(_agressionLevelProperty.PropertyValue);
            }

            set
            {
                // Looks the property up as the getter does when no read came first.
                if (_agressionLevelProperty == null)
                {
                    _agressionLevelProperty = _adapter.FindProperty("avastcfg://zalrivo/maintainance/logCleanup/AgressionLevel");
                }
                // Writes the enum's number through ConvertToString; for example, Normal passes 1.
                _agressionLevelProperty.PropertyValue = _adapter.ConvertToString((int)value);
            }
        }
    }
}
