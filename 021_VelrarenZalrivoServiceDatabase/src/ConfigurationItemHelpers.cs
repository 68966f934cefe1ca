/*
 * Reflection helpers for a single configuration field. Name and ConfigurationAttribute read the
 * field's ConfigurationItemAttribute, Value renders the field's current value on an instance as
 * text, and RawValue returns it cast to a type the caller chooses. Name, Value and RawValue report
 * failures as NotSupportedException, with the original exception as inner exception when one was
 * caught.
 */
using System;
using System.Linq;
using System.Reflection;
using Velraren.Zalrivo.Management.Iface;
using log4net;

namespace Velraren.Zalrivo.Service.Database
{
    /// <summary>
    /// Extensions helping to convert configuration items into a translated format.
    /// </summary>
    public static class ConfigurationItemHelpers
    {
        private static readonly ILog _log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Get the name of the field.
        /// </summary>
        /// <returns></returns>
        public static string Name(this FieldInfo field)
        {
            try
            {
                // First throws when the field has no ConfigurationItemAttribute. That, or a null
                // left by the as cast, lands in the catch below and becomes NotSupportedException.
                var item = field.GetCustomAttributes(typeof (ConfigurationItemAttribute), false).Select(a => a).First() as
                           ConfigurationItemAttribute;

                return item.Name;
            }
            catch (Exception e)
            {
                throw new NotSupportedException("Unable to process this field.", e);
            }
        }

        /// <summary>
        /// Get the value of the field.
        /// </summary>
        /// <returns></returns>
        public static string Value(this FieldInfo field, IConfigurationClass instance)
        {
            // Only string, int, short, long, bool, enum and string[] fields are supported. These
            // are the same types that LoadConfiguration parses back.
            try
            {
                if (field.FieldType == typeof (string))
                {
                    // A null string field yields null text, not an empty string.
                    return (string) field.GetValue(instance);
                }
                if (field.FieldType == typeof (int))
                {
                    return ((int) field.GetValue(instance)).ToString();
                }
                if (field.FieldType == typeof (short))
                {
                    return ((short) field.GetValue(instance)).ToString();
                }
                if (field.FieldType == typeof (long))
                {
                    return ((long) field.GetValue(instance)).ToString();
                }
                if (field.FieldType == typeof (bool))
                {
                    return ((bool) field.GetValue(instance)).ToString();
                }
                // Enum.ToString gives the member name for a defined value and plain digits for a
                // number with no defined member.
                if (field.FieldType.IsEnum)
                {
                    return field.GetValue(instance).ToString();
                }
                // An array is turned into a single string by StringArrConverter.
                if (field.FieldType == typeof (string[]))
                {
                    return (string) new Velraren.Zalrivo.Util.Converters.StringArrConverter().ConvertTo(field.GetValue(instance), typeof (string));
                }
                throw new NotSupportedException("This type is not supported: " + field.FieldType);
            }
            catch (NotSupportedException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new NotSupportedException("Error while getting field value.", e);
            }
        }

        /// <summary>
        /// Get the value of the field.
        /// </summary>
        /// <returns></returns>
        public static T RawValue<T>(this FieldInfo field, IConfigurationClass instance)
        {
            try
            {
                // A boxed value unboxes only to its exact type. Example: RawValue<long> on an int
                // field throws InvalidCastException, which comes out as NotSupportedException.
                return (T) field.GetValue(instance);
            }
            catch (NotSupportedException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new NotSupportedException("Error while getting field value.", e);
            }
        }


        /// <summary>
        /// Unlike Name, this returns null instead of throwing when the attribute is missing. When
        /// several are present, the first one reflection returns is used.
        /// </summary>
        public static ConfigurationItemAttribute ConfigurationAttribute(this FieldInfo field)
        {
            var items = field.GetCustomAttributes(typeof(ConfigurationItemAttribute), false).Select(a => a);
            if (items.Count() > 0)
            {
                return items.First() as ConfigurationItemAttribute;
            }
            return null;
        }

    }
}
