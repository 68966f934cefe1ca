using System;
using System.Collections.Generic;
using System.Linq;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Helpers;

namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
    /// <summary>
    /// Provides typed data adapter for Database size group of configuration properties.
    /// </summary>
    public class DatabaseSizeDataAdapter
    {
        private readonly NativePropertiesAdapter _adapter;

        /// <summary>
        /// Initialize a new instance of the <see cref="DatabaseSizeDataAdapter"/> class.
        /// </summary>
        /// <param name="nativeProperties">Collection of native properties to adapt.</param>
        public DatabaseSizeDataAdapter(IEnumerable<NativeProperty> nativeProperties)
        {
            // Rejecting null here keeps every later property lookup from failing on a missing
            // collection.
            if (nativeProperties == null)
            {
                throw new ArgumentNullException("nativeProperties");
            }

            this._adapter = new NativePropertiesAdapter(nativeProperties);
        }

        private NativeProperty _warningPercentProperty;
        /// <summary>
        /// Gets or sets the value of the WarningPercent properties.
        /// </summary>
        public int WarningPercent
        {
            get
            {
                if (this._warningPercentProperty == null)
                {
                    // The property is looked up once on first access and cached; getter and setter
                    // share the same field, so either one can perform the lookup.
                    this._warningPercentProperty = this._adapter.FindProperty("avastcfg://zalrivo/DbMaintainance/DbSize/WarningPercent");
                }
                // The stored value is text; the adapter converts it on every read, so edits made
                // to the same NativeProperty elsewhere are seen here.
                return this._adapter.ConvertToInt(this._warningPercentProperty.PropertyValue);
            }
            set
            {
                if (this._warningPercentProperty == null)
                {
                    this._warningPercentProperty = this._adapter.FindProperty("avastcfg://zalrivo/DbMaintainance/DbSize/WarningPercent");
                }
                // Writing updates the cached NativeProperty in place; no range check is applied,
                // so any int, including values outside 0 to 100, is stored.
                this._warningPercentProperty.PropertyValue = this._adapter.ConvertToString(value);
            }
        }

        private NativeProperty _emailProperty;

        private NativeProperty _recipientsExpressionProperty;
        /// <summary>
        /// Gets or sets the email addresses which notifications should be send to. Addresses are separated by the semicolon.
        /// </summary>
        public string RecipientsExpression
        {
            get
            {
                if (this._recipientsExpressionProperty == null)
                {
                    this._recipientsExpressionProperty = this._adapter.FindProperty("avastcfg://zalrivo/DbMaintainance/DbSize/Recipients");
                }
                return this._recipientsExpressionProperty.PropertyValue;
            }
            set
            {
                if (this._recipientsExpressionProperty == null)
                {
                    this._recipientsExpressionProperty = this._adapter.FindProperty("avastcfg://zalrivo/DbMaintainance/DbSize/Recipients");
                }
                // The value is stored as given, without validation or normalisation of the
                // semicolon-separated addresses.
                this._recipientsExpressionProperty.PropertyValue = value;
            }
        }

        /// <summary>
        /// Gets the email addresses which notifications should be send to. Addresses are separated by semicolon.
        /// </summary>
        public IEnumerable<string> Recipients
        {
            get
            {
                // String.Split always yields at least one element, so an empty expression gives a
                // single empty entry rather than an empty sequence, and entries are not trimmed. A
                // null expression throws here.
                return this.RecipientsExpression.Split(';').ToList();
            }            
        }


        private NativeProperty _warnInConsoleProperty;

        /// <summary>
        /// Gets or sets the value indicating whether the database size should be examined and warnings should be issued.
        /// </summary>
        public bool WarnInConsole
        {
            get
            {
                if (this._warnInConsoleProperty == null)
                {
                    this._warnInConsoleProperty = this._adapter.FindProperty("avastcfg://zalrivo/DbMaintainance/DbSize/WarnInConsole");
                }
                return this._adapter.ConvertToBool(this._warnInConsoleProperty.PropertyValue);
            }
            set
            {
                if (this._warnInConsoleProperty == null)
                {
                    this._warnInConsoleProperty = this._adapter.FindProperty("avastcfg://zalrivo/DbMaintainance/DbSize/WarnInConsole");
                }
                // Booleans are persisted through the adapter's string conversion so that
                // ConvertToBool can read them back.
                this._warnInConsoleProperty.PropertyValue = this._adapter.ConvertToString(value);
            }
        }
    }
}
