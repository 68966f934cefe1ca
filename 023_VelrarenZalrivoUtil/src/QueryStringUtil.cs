/*
 * Joins each key of a NameValueCollection with its value, both URL-encoded, into "key=value" pairs
 * separated by "&".
 */
using System;
using System.Collections.Specialized;
using System.Web;

namespace Velraren.Zalrivo.Util
{
    public static class QueryStringUtil
    {
        public static string ToQueryString(NameValueCollection nvc)
        {
            return string.Join("&", Array.ConvertAll(nvc.AllKeys, key => string.Format("{0}={1}", HttpUtility.UrlEncode(key), HttpUtility.UrlEncode(nvc[key]))));
        }
    }
}
