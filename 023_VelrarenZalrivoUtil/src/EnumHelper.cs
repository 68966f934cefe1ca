/*
 * Reads an enum's values through reflection over its public fields, keeping only literal fields so
 * the instance field holding the underlying value is skipped. The localization helpers look for
 * LocalizationAttribute on those fields and map each value to a string from a ResourceManager.
 * They check for null and non-enum arguments first, then swallow any later exception and return
 * false or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using Velraren.Net.Console.Iface;


namespace Velraren.Zalrivo.Util
{
    public static class EnumHelper
    {
        public static T[] GetValues<T>(params T[] excluded)
            where T: struct, IConvertible
        {
            var enumType = typeof(T);

            if (!enumType.IsEnum)
            {
                throw new ArgumentException("Type '" + enumType.Name + "' is not an enum");
            }

            // GetValue ignores its argument for these static constants. Any value listed in
            // excluded is dropped, so excluding Red from { Red, Green, Blue } yields { Green, Blue
            // }.
            var enumValues = enumType.GetFields()
                                .Where(field => field.IsLiteral && !excluded.Contains((T)field.GetValue(enumType)))
                                .Select(field => (T)field.GetValue(enumType));

            return enumValues.ToArray();
        }

        public static T[] GetValues<T>()
            where T : struct, IConvertible
        {
			Type enumType = typeof(T);

			if (!enumType.IsEnum)
			{
				throw new ArgumentException("Type '" + enumType.Name + "' is not an enum");
			}

			var assembly = enumType.GetFields().AsQueryable();
			var assemblyFields = assembly.Where(x => x.IsLiteral);
			return
				assemblyFields.Select
					(x => x.GetValue(enumType))
					.Cast<T>().ToArray();
		}

        public static bool IsLocalizedEnum(Type enumType)
        {
	        if (enumType == null)
	        {
		        throw new ArgumentNullException();
	        }

			if (!enumType.IsEnum)
			{
				throw new ArgumentException("Type '" + enumType.Name + "' is not an enum");
			}

	        try
	        {
		        var assembly = enumType.GetFields();
		        var localizedFields = assembly.Where(field => field.GetCustomAttributes(
			        typeof (LocalizationAttribute), false).Length > 0);
		        // True when at least one field carries LocalizationAttribute, even if the others
		        // lack it.
		        return localizedFields.Count() > 0;
	        }
	        catch (Exception)
	        {
		        // Exceptions should be handled internally.
		        return false;
	        }
        }

        public static Dictionary<int, string> GetLocalizedDictionary(Type enumType, ResourceManager manager, System.Globalization.CultureInfo culture)
		{
			if (enumType == null || culture == null || manager == null)
			{
				throw new ArgumentNullException();
			}

			if (!enumType.IsEnum)
			{
				throw new ArgumentException("Type '" + enumType.Name + "' is not an enum");
			}

			try
			{
				var assembly = enumType.GetFields().Where(f => f.IsLiteral);
				var assemblyCount = assembly.Count();
				var dict = new Dictionary<int, string>(assemblyCount);

				foreach (var field in assembly)
				{
					// This unboxing succeeds only for enums whose underlying type is int. Any
					// other type throws here, and the catch turns that into a null result.
					var value = (int) field.GetValue(enumType);

                    // When several names share one value, the first field seen wins and later
                    // aliases are skipped.
                    if (!dict.ContainsKey(value))
                    {
                        var attributes = field.GetCustomAttributes(typeof(LocalizationAttribute), false);

                        // A field without exactly one LocalizationAttribute, or a key the manager
                        // returns null for, maps to an empty string.
                        dict.Add(value, attributes.Length == 1
                                       ? manager.GetString(((LocalizationAttribute)attributes[0]).Key, culture) ?? string.Empty
                                       : string.Empty);
                    }
                }

				return dict;
			}
			catch (Exception)
			{
				// Exceptions should be handled internally.
				return null;
			}
        }
    }
}
