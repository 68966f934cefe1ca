/*
 * Reads and writes four database size settings stored as string-valued native properties, located
 * through NativePropertiesAdapter by fixed configuration paths. Each setting's NativeProperty is
 * looked up on first access, from the getter or the setter, and cached in its field so later calls
 * reuse it. Values are converted between strings and int or bool by the adapter on every access.
 * Writes change PropertyValue on the cached property object itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Model.Helpers;

namespace Velraren.Zalrivo.MaintainancePlugin.Iface
{
	public class DatabaseSizeDataAdapter
	{
		/// <summary>
		/// Wraps the supplied collection and does the lookups and string conversions.
		/// </summary>
		private readonly NativePropertiesAdapter _adapter;

		private NativeProperty _warningPercentProperty;
		private NativeProperty _emailProperty;
		private NativeProperty _recipientsExpressionProperty;
		private NativeProperty _warnInConsoleProperty;

		public DatabaseSizeDataAdapter(IEnumerable<NativeProperty> nativeProperties)
		{
			// Fails at construction so no property access can run against a missing collection.
			if (nativeProperties == null)
			{
				throw new ArgumentNullException("nativeProperties");
			}

			_adapter = new NativePropertiesAdapter(nativeProperties);
		}

		public int WarningPercent
		{
			get
			{
				if (_warningPercentProperty == null)
				{
					_warningPercentProperty = _adapter.FindProperty("avastcfg://zalrivo/DbMaintainance/DbSize/WarningPercent");
				}

				// Converted on every read, so a value changed in the property after caching is
				// still picked up.
				return _adapter.ConvertToInt(_warningPercentProperty.PropertyValue);
			}

			// The setter looks the property up itself when the getter has not cached it yet.
			set
			{
				if (_warningPercentProperty == null)
				{
					_warningPercentProperty = _adapter.FindProperty("avastcfg://zalrivo/DbMaintainance/DbSize/WarningPercent");
				}

				_warningPercentProperty.PropertyValue = _adapter.ConvertToString(value);
			}
		}

		public string RecipientsExpression
		{
			get
			{
				if (_recipientsExpressionProperty == null)
				{
					_recipientsExpressionProperty = _adapter.FindProperty("avastcfg://zalrivo/DbMaintainance/DbSize/Recipients");
				}

				return _recipientsExpressionProperty.PropertyValue;
			}

			set
			{
				if (_recipientsExpressionProperty == null)
				{
					_recipientsExpressionProperty = _adapter.FindProperty("avastcfg://zalrivo/DbMaintainance/DbSize/Recipients");
				}

				// Stored as given, with no conversion, since the setting is already a string.
				_recipientsExpressionProperty.PropertyValue = value;
			}
		}

		public bool WarnInConsole
		{
			get
			{
				if (_warnInConsoleProperty == null)
				{
					_warnInConsoleProperty = _adapter.FindProperty("avastcfg://zalrivo/DbMaintainance/DbSize/WarnInConsole");
				}

				return _adapter.ConvertToBool(_warnInConsoleProperty.PropertyValue);
			}

			set
			{
				if (_warnInConsoleProperty == null)
				{
					_warnInConsoleProperty = _adapter.FindProperty("avastcfg://zalrivo/DbMaintainance/DbSize/WarnInConsole");
				}

				_warnInConsoleProperty.PropertyValue = _adapter.ConvertToString(value);
			}
		}

		public IEnumerable<string> Recipients
		{
			// Split on each read. For example, "a@x;b@y" gives two entries, and an empty
			// expression gives one empty string.
			get { return RecipientsExpression.Split(';').ToList(); }
		}
	}
}
