/*
 * Reads and writes, through reflection, the public fields of a configuration object that carry
 * ConfigurationItemAttribute. Class returns the name from the ConfigurationClassAttribute on the
 * object's type. Items turns each marked field into a name-to-text pair through the Name and Value
 * field helpers. Merge goes the other way: it parses text values back into the fields whose
 * attribute name matches a key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Velraren.Zalrivo.Management.Iface;
using log4net;

namespace Velraren.Zalrivo.Service.Database
{
    /// <summary>
    /// Extensions helping to convert configuration items into a translated format.
    /// </summary>
    public static class ConfigurationClassHelpers
    {
        private static readonly ILog _log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Get the class name.
        /// </summary>
        /// <returns></returns>
        public static string Class(this IConfigurationClass configurationClass)
        {
            if (configurationClass == null) throw new ArgumentNullException();
            try
            {
                Type t = configurationClass.GetType();
                // With inherit set to false, only an attribute on the concrete runtime type
                // counts, not one on a base class. A type without the attribute gives null.
                object[] cats = t.GetCustomAttributes(typeof (ConfigurationClassAttribute), false);
                if (cats.Length == 0) return null;

                return ((ConfigurationClassAttribute) cats[0]).Name;
            }
            catch (Exception e)
            {
                throw new NotSupportedException("The configuration class passed does not support this operation.", e);
            }
        }

        /// <summary>
        /// Get the items.
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> Items(this IConfigurationClass configurationClass)
        {
            var items = new Dictionary<string, string>();
            // Type.GetFields returns public fields, static and instance alike. Only the ones
            // marked with ConfigurationItemAttribute become entries.
            var fields = configurationClass.GetType().GetFields().Where(field => field.GetCustomAttributes(typeof(ConfigurationItemAttribute), false).Length > 0);
            foreach (var field in fields)
            {
                try
                {
                    // A field whose type Value cannot render is logged and left out. So is a
                    // second field with a name already used, because Dictionary.Add throws on a
                    // duplicate key and the first one is kept.
                    items.Add(field.Name(), field.Value(configurationClass));
                }
                catch (Exception e)
                {
                    _log.Error("Error while translating field.", e);
                }
            }
            return items;
        }

        /// <summary>
        /// Returns how many keys matched a marked field, not how many fields were set. Example:
        /// {"Port":"abc","Other":"1"} with only an int field named Port gives 1. Other has no field
        /// and is skipped, and the FormatException for Port is swallowed, so that field keeps its
        /// old value.
        /// </summary>
        public static int Merge(this IConfigurationClass configurationClass, Dictionary<string, string> mergeData)
        {
            int matches = 0;
            foreach (var pair in mergeData)
            {
                // The key is compared with the attribute Name by exact, case-sensitive equality.
                // The field search runs again for every pair.
                var fields = configurationClass.GetType().GetFields().Where(f => f.GetCustomAttributes(typeof(ConfigurationItemAttribute), false).Length > 0 && ((ConfigurationItemAttribute)f.GetCustomAttributes(typeof(ConfigurationItemAttribute), false)[0]).Name == pair.Key);
                if(fields.Count() == 0) continue;

                var field = fields.First();
                try
                {
                    if (field.FieldType == typeof(string))
                    {
                        field.SetValue(configurationClass, pair.Value);
                    }
                    else if (field.FieldType == typeof(int))
                    {
                        // An out-of-range number raises OverflowException, which is not caught
                        // here. It ends the merge, and fields set by earlier pairs stay changed.
                        field.SetValue(configurationClass, Int32.Parse(pair.Value));
                    }
                    else if (field.FieldType == typeof(short))
                    {
                        field.SetValue(configurationClass, Int16.Parse(pair.Value));
                    }
                    else if (field.FieldType == typeof(long))
                    {
                        field.SetValue(configurationClass, Int64.Parse(pair.Value));
                    }
                    else if (field.FieldType == typeof(Boolean))
                    {
                        // Boolean.Parse accepts True or False in any case, which covers the text
                        // Value writes for bool fields.
                        field.SetValue(configurationClass, Boolean.Parse(pair.Value));
                    }
                    else
                    {
                        // Any other field type, enums and string[] included, ends the whole merge
                        // here, with earlier pairs already applied.
                        throw new NotImplementedException("Merge not implemented on type " + field.FieldType);
                    }
                }
                catch (FormatException)
                {
                    // ignore if format could not be parsed - stale data etc.
                }
                matches++;
            }
            return matches;
        }
    }
}
