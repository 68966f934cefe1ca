/*
 * Marks a property with the key under which QueryStringBuilder writes its value; it is allowed
 * once per property, on properties only.
 */
#pragma warning disable 1591
using System;

namespace Velraren.Zalrivo.Util
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class QueryParameterAttribute : Attribute
    {
        public string Key { get; set; }

        public QueryParameterAttribute(string key)
        {
            Key = key;
        }
    }
}
#pragma warning restore 1591
