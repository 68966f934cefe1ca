using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util.Converters;

namespace Velraren.Zalrivo.Management.Iface {
	/// <summary>
	/// Reflection helpers that turn configuration objects into string maps and back, keyed by
	/// ConfigurationItem names.
	/// </summary>
	public static class ConfigurationClassHelpers {
		/// <summary>
		/// Returns human-readable name of this configuration class.
		/// </summary>
		/// <param name="configurationClass">an instance to evaluate</param>
		/// <returns>name parsed from "Class" attribute</returns>
		public static string Class(this IConfigurationClass configurationClass) {
			// The exception carries no parameter name.
			if (configurationClass == null) {
				throw new ArgumentNullException();
			}
			try {
				var type = configurationClass.GetType();

				var attributes = type.GetCustomAttributes(typeof (ConfigurationClassAttribute), false);

				// A class without ConfigurationClass gets null rather than an exception.
				if (attributes.Length == 0) {
					return null;
				}

				return ((ConfigurationClassAttribute) attributes[0]).Name;
			}
			catch (Exception e) {
				// Any reflection failure is rethrown as NotSupportedException, with the cause kept
				// as the inner exception.
				throw new NotSupportedException("The configuration class passed does not support this operation.", e);
			}
		}

		/// <summary>
		/// Maps all properties that are declared as "configuration items"
		/// Properties are also able to declare to be read-only or write-only.
		/// </summary>
		/// <param name="configurationClass">class instance to evaluate</param>
		/// <returns>dictionary containing property names as keys and appropriate properties as values</returns>
		public static Dictionary<string, string> Items(this IConfigurationClass configurationClass, bool includeObsoleteItems = true) {
			// Keys are ConfigurationItem names, not field names. Only public instance fields are
			// seen, because GetFields has no binding flags.
			Dictionary<string, string> result = new Dictionary<string, string>();

			Func<FieldInfo, bool> isField = field => field.GetCustomAttributes(typeof (ConfigurationItemAttribute), false).Length > 0;

			// When including, a field passes with zero or one Obsolete attribute. When excluding,
			// it must have none, so obsolete items are dropped.
			Func<FieldInfo, bool> includeField = field => field.GetCustomAttributes(typeof (ObsoleteAttribute), false).Length <= (includeObsoleteItems ? 1 : 0);

			var fields = from field in configurationClass.GetType().GetFields() where isField(field) where includeField(field) select field;

			foreach (var currField in fields) {
				try {
					// A duplicated item name makes Add throw. That error is logged and the field
					// skipped, so the first field wins.
					result.Add(currField.Name(), currField.Value(configurationClass));
				}
				catch (Exception e) {
					// Conversion failures are logged, and the remaining fields are still returned.
					_log.Error("Error while translating field.", e);
				}
			}

			return result;
		}

		/// <summary>
		/// Transmits all data from given object to itself. The conversion is automatic, the
		/// fields are processed according to their type! Conversion is limited, so if some conversion
		/// (implicit or manual) is required, it should be done first and then the data transmitted.
		/// </summary>
		/// <param name="configurationClass">the target configuration class instance</param>
		/// <param name="mergeData">the configuration data to be merged to this object</param>
		/// <returns>the number of fields that were written.</returns>
		public static int Merge(this IConfigurationClass configurationClass, IDictionary<string, string> mergeData) {
			// Counts only the keys that matched a field, not the keys in mergeData.
			var written = 0; // number of written fields

			foreach (var pair in mergeData) {
				// The field lookup runs once per key, so cost is keys × fields reflections.
				var fields = from f in configurationClass.GetType().GetFields()
				             where
				             	f.GetCustomAttributes(typeof (ConfigurationItemAttribute), false).Length > 0 &&
				             	((ConfigurationItemAttribute) f.GetCustomAttributes(typeof (ConfigurationItemAttribute), false)[0]).Name == pair.Key
				             select f;

				// Keys that match no ConfigurationItem name are silently ignored.
				if (fields.Count() != 0) {
					// If two fields share a name, only the first one declared is written.
					var field = fields.First();

					try {
						if (field.FieldType == typeof (string)) {
							field.SetValue(configurationClass, pair.Value);
						}
						else if (field.FieldType == typeof (int)) {
							// Parsing uses the current culture. A null value raises
							// ArgumentNullException, which is not caught below.
							field.SetValue(configurationClass, int.Parse(pair.Value));
						}
						else if (field.FieldType == typeof (short)) {
							// A value out of the Int16 range, such as "70000", throws
							// OverflowException, which propagates uncaught.
							field.SetValue(configurationClass, short.Parse(pair.Value));
						}
						else if (field.FieldType == typeof (long)) {
							field.SetValue(configurationClass, long.Parse(pair.Value));
						}
						else if (field.FieldType == typeof (bool)) {
							// Accepts only "True" or "False", in any letter case, matching
							// bool.ToString output from Value.
							field.SetValue(configurationClass, bool.Parse(pair.Value));
						}
						else if (field.FieldType == typeof (string[])) {
							StringArrConverter c = new StringArrConverter();
							field.SetValue(configurationClass, c.ConvertFrom(pair.Value));
						}
						else if (field.FieldType.IsEnum) {
							// Enum.Parse accepts names or numeric strings and is case-sensitive.
							field.SetValue(configurationClass, Enum.Parse(field.FieldType, pair.Value));
						}
						else {
							// Unsupported field types abort the whole merge. Fields already
							// written stay changed.
							throw new NotImplementedException("Merge not implemented on type " + field.FieldType);
						}
					}
					catch (FormatException fe) {
						// Only format errors are logged and wrapped. Other exceptions reach the
						// caller unchanged.
						string msg = String.Format(
							"Error when trying to set configuration class {0}, field {1} to value {2}. Reason: {3}", configurationClass, field.Name, pair.Value,
							fe.Message);
						_log.Error(msg, fe);
						// Stops the merge at the first badly formatted value, so later keys are
						// not applied.
						throw new InvalidOperationException(msg, fe);
					}

					written++;
				}
			}

			return written;
		}

		/// <summary>
		/// Returns a string containing all items, that can be processed by the Items method.
		/// </summary>
		public static string ToDebugString(this IConfigurationClass configurationClass) {
			StringBuilder result = new StringBuilder();

			// The first line is the CLR type name, followed by one "name: value" line per item.
			result.Append(configurationClass.GetType().Name);
			result.Append("\n");

			foreach (var item in configurationClass.Items(true)) {
				// Items listed in ServerConfiguration.SecureItems are left out of the debug text.
				if (ServerConfiguration.SecureItems.Contains(item.Key)) {
					continue;
				}

				result.AppendFormat("{0}: {1}", item.Key, item.Value);
				result.Append("\n");
			}

			return result.ToString();
		}

		#region Implementation

		/// <summary>
		/// The logger is shared by all helpers in this class.
		/// </summary>
		private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#endregion
	}
}
