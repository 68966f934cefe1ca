/*
 * Adapts the email deployment recipients, a semicolon-separated string held in one native property
 * that is found on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Helpers;

namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
    public class EmailBasedDeploymentDataAdapter
    {
        #region Constants and Fields

        private readonly NativePropertiesAdapter _adapter;
        private NativeProperty _recipientsExpressionProperty;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Only null is rejected; the recipients property is not looked up until
        /// RecipientsExpression is first read or written.
        /// </summary>
        public EmailBasedDeploymentDataAdapter(IEnumerable<NativeProperty> nativeProperties)
        {
            if (nativeProperties == null)
            {
                throw new ArgumentNullException("nativeProperties");
            }

            _adapter = new NativePropertiesAdapter(nativeProperties);
        }

        #endregion

        #region Public Properties

        public string RecipientsExpression
        {
            get
            {
                if (_recipientsExpressionProperty == null)
                {
                    // Lazy lookup; the setter resolves this property the same way if no read came
                    // first.
                    _recipientsExpressionProperty = _adapter.FindProperty("avastcfg://zalrivo/deployment/email/Recipients");
                }

                return _recipientsExpressionProperty.PropertyValue;
            }
            set
            {
                if (_recipientsExpressionProperty == null)
                {
                    _recipientsExpressionProperty = _adapter.FindProperty("avastcfg://zalrivo/deployment/email/Recipients");
                }

                // The text is stored unchanged; callers supply it already joined with semicolons.
                _recipientsExpressionProperty.PropertyValue = value;
            }
        }

        public IEnumerable<string> Recipients
        {
            // Splits into a new list on each read. Example: "a@x;b@x" gives two entries, and an
            // empty string gives one empty entry.
            get { return RecipientsExpression.Split(';').ToList(); }
        }

        #endregion
    }
}
