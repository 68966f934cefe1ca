using System;
using System.Linq;
using System.Reflection;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util.Converters;

namespace Velraren.Zalrivo.Management.Iface {
	/// <summary>
	/// Per-field counterparts of ConfigurationClassHelpers, for fields carrying
	/// ConfigurationItemAttribute.
	/// </summary>
	public static class ConfigurationItemHelpers {
		/// <summary>
		/// Returns the name of this ConfigurationItem.
		/// </summary>
		/// <param name="field">Field info that have ConfigurationItemAttribute</param>
		/// <returns>The name of the ConfigurationItem</returns>
		public static string Name(this FieldInfo field) {
			try {
				// Throws if the field has no ConfigurationItem attribute, because First finds
				// nothing; that is rewrapped below.
				return
					((ConfigurationItemAttribute)
					 field.GetCustomAttributes(typeof(ConfigurationItemAttribute), false).Select(a => a).First()).Name;
			}
			catch (Exception e) {
				throw new NotSupportedException("Unable to process this field.", e);
			}
		}

		/// <summary>
		/// Returns the configuration class value of the specified instance.
		/// </summary>
		/// <returns>converted value</returns>
		public static string Value(this FieldInfo field, IConfigurationClass instance) {
			try {
				if (field.FieldType == typeof (string)) {
					// A null string field yields null, which Save then writes through the
					// dictionary stream.
					return (string) field.GetValue(instance);
				}
				if (field.FieldType == typeof (int)) {
					return ((int) field.GetValue(instance)).ToString();
				}
				if (field.FieldType == typeof (short)) {
					return ((short) field.GetValue(instance)).ToString();
				}
				if (field.FieldType == typeof (long)) {
					return ((long) field.GetValue(instance)).ToString();
				}
				if (field.FieldType == typeof (bool)) {
					// Produces "True" or "False", which Merge's bool.Parse reads back.
					return ((bool) field.GetValue(instance)).ToString();
				}
				if (field.FieldType.IsEnum) {
					// An enum yields its member name, or a number when the value matches no
					// member. Enum.Parse in Merge accepts either.
					return field.GetValue(instance).ToString();
				}
				if (field.FieldType == typeof (string[])) {
					// The array is serialized with the same converter Merge uses, so the format
					// round-trips.
					StringArrConverter c = new StringArrConverter();
					var value = c.ConvertTo(field.GetValue(instance), typeof (string));
					return value as string;
				}
				// This is thrown inside the try block, then passes through the catch below
				// unwrapped.
				throw new NotSupportedException("This type is not supported: " + field.FieldType);
			}
			catch (NotSupportedException) {
				// Keeps the NotSupportedException from above rather than nesting it.
				throw;
			}
			catch (Exception e) {
				throw new NotSupportedException("Error while getting field value.", e);
			}
		}

	    /// <summary>
	    /// Returns the raw value of the field without the encoding and conversions.
	    /// </summary>
	    /// <typeparam name="T">The type of the item.</typeparam>
	    /// <param name="field">The field.</param>
	    /// <param name="instance">The instance.</param>
	    /// <returns>The value of the configuration item.</returns>
	    public static T RawValue<T>(this FieldInfo field, IConfigurationClass instance)
        {
	        try {
	            // There is no conversion. A wrong T raises InvalidCastException, which is wrapped
	            // below.
	            return (T) field.GetValue(instance);
	        }
	        catch (NotSupportedException) {
	            throw;
	        }
	        catch (Exception e) {
	            throw new NotSupportedException("Error while getting field value.", e);
	        }
	    }


	    /// <summary>
		/// Returns the attribute of the configuration item.
		/// </summary>
		/// <returns>The attribute.</returns>
		public static ConfigurationItemAttribute ConfigurationAttribute(this FieldInfo field) {
			var attrs =
				(from a in field.GetCustomAttributes(typeof (ConfigurationItemAttribute), false) select a);
			// Returns null instead of throwing when the attribute is absent, unlike Name.
			return attrs.Count() > 0 ? attrs.First() as ConfigurationItemAttribute : null;
		}
	}
}
