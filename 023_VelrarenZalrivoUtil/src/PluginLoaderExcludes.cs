/*
 * Holds a shared, writable set of two names, compared by exact case-sensitive equality.
 */
using System.Collections.Generic;

namespace Velraren.Zalrivo.Util
{
    public class PluginLoaderExcludes
    {
        public static ISet<string> Excludes = new HashSet<string> {
            "Velraren.Zalrivo.Service.Core_Accessor",
            "Velraren.Zalrivo.Service.Database.Unittests"
        };
    }
}
