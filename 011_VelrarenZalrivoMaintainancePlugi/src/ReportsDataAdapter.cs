/*
 * Exposes a report job's settings, stored as strings in its native properties, as typed
 * properties. The constructor looks up all seven properties by config path at once. Each accessor
 * then reads or writes its cached property, converting enums, flags and numbers through the
 * NativePropertiesAdapter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Helpers;

namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
    public class ReportsDataAdapter
    {
        readonly NativePropertiesAdapter _adapter;
        NativeProperty _reportNameProperty;
        NativeProperty _reportFormatProperty;
        NativeProperty _fileNameTypeProperty;
        NativeProperty _generateToWebProperty;
        NativeProperty _emailsExpressionProperty;
        NativeProperty _sequenceProperty;
        NativeProperty _languageProperty;


        public ReportsDataAdapter(IEnumerable<NativeProperty> nativeProperties)
        {
            if (nativeProperties == null)
            {
                throw new ArgumentNullException("nativeProperties");
            }

            _adapter = new NativePropertiesAdapter(nativeProperties);

            // Because every property is looked up here, no accessor ever searches later, unlike
            // the adapters that look up on first use.
            _reportNameProperty = _adapter.FindProperty("avastcfg://zalrivo/maintainance/reports/ReportName");
            _reportFormatProperty = _adapter.FindProperty("avastcfg://zalrivo/maintainance/reports/ReportFormat");
            _fileNameTypeProperty = _adapter.FindProperty("avastcfg://zalrivo/maintainance/reports/FileNameType");
            _generateToWebProperty = _adapter.FindProperty("avastcfg://zalrivo/maintainance/reports/PublishOnWeb");
            _emailsExpressionProperty = _adapter.FindProperty("avastcfg://zalrivo/maintainance/reports/EmailsExpression");
            _sequenceProperty = _adapter.FindProperty("avastcfg://zalrivo/maintainance/reports/Sequence");
            _languageProperty = _adapter.FindProperty("avastcfg://zalrivo/maintainance/reports/LanguageCode");
        }

        public string ReportName
        {
            get { return _reportNameProperty.PropertyValue; }
            set { _reportNameProperty.PropertyValue = value; }
        }

        /// <summary>
        /// Enums are stored as their numbers: the getter casts the parsed int without checking it,
        /// and the setter writes the number back as text.
        /// </summary>
        public ReportFormat ReportFormat
        {
            get { return (ReportFormat)_adapter.ConvertToInt(_reportFormatProperty.PropertyValue); }
            set { _reportFormatProperty.PropertyValue = _adapter.ConvertToString((int)value); }
        }

        public FileNameType FileNameType
        {
            get { return (FileNameType)_adapter.ConvertToInt(_fileNameTypeProperty.PropertyValue); }
            set { _fileNameTypeProperty.PropertyValue = _adapter.ConvertToString((int)value); }
        }

        /// <summary>
        /// Backed by the property at the PublishOnWeb path, which is held in the field named
        /// _generateToWebProperty.
        /// </summary>
        public bool PublishOnWeb
        {
            get { return _adapter.ConvertToBool(_generateToWebProperty.PropertyValue); }
            set { _generateToWebProperty.PropertyValue = _adapter.ConvertToString(value); }
        }

        public string EmailsExpression
        {
            get { return _emailsExpressionProperty.PropertyValue; }
            set { _emailsExpressionProperty.PropertyValue = value; }
        }

        /// <summary>
        /// Each read splits the stored expression on semicolons into a new list without trimming:
        /// "a;b;" gives "a", "b" and an empty entry.
        /// </summary>
        public IEnumerable<string> Emails
        {
            get {
                var parts = EmailsExpression.Split(';');
                return (from x in parts
                        select x).ToList();
            }
        }

        /// <summary>
        /// An int parsed from the stored text on each read; the setter writes the number back as
        /// text.
        /// </summary>
        public int Sequence
        {
            get { return _adapter.ConvertToInt(_sequenceProperty.PropertyValue); }
            set { _sequenceProperty.PropertyValue = _adapter.ConvertToString(value); }
        }

        /// <summary>
        /// Stored under the LanguageCode path and passed through unchanged.
        /// </summary>
        public string Language
        {
            get { return _languageProperty.PropertyValue; }
            set { _languageProperty.PropertyValue = value; }
        }
    }
}
