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
        /// The setter relies on the getter having cached the property first.
        /// </summary>
        public string RecipientsExpression
        {
            get
            {
                // Only find the property if we do not have it yet
                if (_recipientsExpressionProperty == null)
                {
                    _recipientsExpressionProperty = _adapter.FindProperty("avastcfg://zalrivo/deployment/email/Recipients");
                }

                return _recipientsExpressionProperty.PropertyValue;
            }
            set
            {
                _recipientsExpressionProperty.PropertyValue = value;
            }
        }

        public IEnumerable<string> Recipients
        {
            get
            {
                // Entries are not trimmed and empty ones are kept, so "a;;b;" yields four items.
                return RecipientsExpression.Split(';').ToList();
            }
        }
    }
}
