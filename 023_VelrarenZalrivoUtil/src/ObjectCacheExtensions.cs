/*
 * Adds a generic cache lookup that casts the stored object to T.
 */
using System.Runtime.Caching;

namespace Velraren.Zalrivo.Util
{
	public static class ObjectCacheExtensions
	{
		public static T Get<T>(this ObjectCache objectCache, string key)
		{
			return (T)objectCache.Get(key);
		}
	}
}
