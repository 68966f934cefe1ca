/*
 * Lists the values of an enum type by reflecting over its constant fields, leaving out any values
 * passed as exclusions.
 */
using System;
using System.Linq;

namespace Velraren.Net.Console.Iface
{
    public static class EnumHelper
    {        
        public static T[] GetValues<T>(params T[] excluded)
        {
            var enumType = typeof(T);

            if (!enumType.IsEnum)
                throw new ArgumentException("Type '" + enumType.Name + "' is not an enum");

            // Only literal fields are enum members; the enum's backing value field is an instance
            // field and so is skipped.
            var enums = enumType.GetFields()
                .Where(field => field.IsLiteral && !excluded.Contains((T)field.GetValue(enumType)))
                .Select(field => (T)field.GetValue(enumType));
            return enums.ToArray();
        }
    }
}
