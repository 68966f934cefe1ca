/*
 * Turns an object's public properties marked with QueryParameterAttribute into "key=value" pairs
 * joined by "&".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Velraren.Zalrivo.Util
{
    public class QueryStringBuilder
    {
        /// <summary>
        /// See http://msdn.microsoft.com/en-us/library/hh556233.aspx
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string BuildQueryString(object obj)
        {
            if (obj == null) throw new ArgumentNullException("obj");

            var queryParameters = new List<KeyValuePair<string, object>>();

            var props = obj.GetType().GetProperties();
            foreach (var prop in props)
            {
                var attribs = prop.GetCustomAttributes(typeof (QueryParameterAttribute), false).OfType<QueryParameterAttribute>();
                var attrib = attribs.FirstOrDefault();
                if (attrib != null)
                {
                    var value = prop.GetValue(obj, null);
                    // Enums are written as their integer value, so the third member of a
                    // default-numbered enum gives 2.
                    if (prop.PropertyType.IsEnum)
                    {
                        value = Convert.ToInt32(value);
                    }
                    // Null values are left out rather than written as an empty pair.
                    if(value != null)
                        queryParameters.Add(new KeyValuePair<string, object>(attrib.Key, value));
                }
            }

            // Throws when no marked property had a value, so an empty string is never returned.
            if (queryParameters.Count == 0)
            {
                throw new InvalidOperationException("No query parameters found");
            }

            // Keys and values are written with ToString and without URL encoding.
            return string.Join("&", queryParameters.Select(x => x.Key + "=" + x.Value));
        }
    }
}
