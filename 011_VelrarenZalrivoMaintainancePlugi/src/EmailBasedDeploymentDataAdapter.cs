using System;
using System.Collections.Generic;
using System.Linq;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Helpers;

namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
    /// <summary>
    /// Typed view over e-mail deployment settings; recipients are stored as one semicolon-separated
    /// string.
    /// </summary>
    public class EmailBasedDeploymentDataAdapter
    {
        private readonly NativePropertiesAdapter _adapter;

        /// <summary>
        /// Construct adapter.
        /// </summary>
        /// <param name="nativeProperties">Source list of native properties.</param>
        public EmailBasedDeploymentDataAdapter(IEnumerable<NativeProperty> nativeProperties)
        {
            if (nativeProperties == null)
            {
                throw new ArgumentNullException("nativeProperties");
            }

            _adapter = new NativePropertiesAdapter(nativeProperties);
        }

        NativeProperty _recipientsExpressionProperty;
        /// <summary>
        /// The property is looked up on first use, by the getter or the setter.
        /// </summary>
        public string RecipientsExpression
        {
            get
            {
                return RecipientsExpressionProperty.PropertyValue;
            }
            set
            {
                RecipientsExpressionProperty.PropertyValue = value;
            }
        }

        NativeProperty RecipientsExpressionProperty
        {
            get
            {
                // Only find the property if we do not have it yet
                if (_recipientsExpressionProperty == null)
                {
                    _recipientsExpressionProperty = _adapter.FindProperty("avastcfg://zalrivo/deployment/email/Recipients");
                }

                return _recipientsExpressionProperty;
            }
        }

        public IEnumerable<string> Recipients
        {
            get
            {
                // Entries are not trimmed and empty ones are kept, so "a;;b;" yields four items.
                return RecipientsExpression.Split(';').ToList();
            }
            set
            {
                RecipientsExpression = string.Join(";", value);
            }
        }

        NativeProperty _languageProperty;
        /// <summary>
        /// Language of the deployment e-mail; looked up on first use like the recipients.
        /// </summary>
        public string Language
        {
            get
            {
                return LanguageProperty.PropertyValue;
            }
            set
            {
                LanguageProperty.PropertyValue = value;
            }
        }

        NativeProperty LanguageProperty
        {
            get
            {
                if (_languageProperty == null)
                {
                    _languageProperty = _adapter.FindProperty("avastcfg://zalrivo/deployment/email/Language");
                }

                return _languageProperty;
            }
        }
    }
}
