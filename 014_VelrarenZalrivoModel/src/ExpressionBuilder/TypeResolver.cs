using System;
using System.Collections.Generic;
using System.Reflection;

namespace Velraren.ExpressionBuilder.Expressions
{
    /// <summary>
    /// Turns types into assembly-qualified names and back. The client and the server may hold
    /// different versions of an assembly (the console runs on Silverlight), so an assembly that
    /// does not load by its full name is looked up by its simple name.
    /// </summary>
    internal static class TypeResolver
    {
        private static readonly Dictionary<string, Type> _cache = new Dictionary<string, Type>();

        public static string GetName(Type type)
        {
            return type == null ? null : type.AssemblyQualifiedName;
        }

        public static List<string> GetNames(IEnumerable<Type> types)
        {
            var result = new List<string>();
            foreach (var type in types)
            {
                result.Add(GetName(type));
            }
            return result;
        }

        public static Type Resolve(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            Type type;
            lock (_cache)
            {
                if (_cache.TryGetValue(name, out type))
                {
                    return type;
                }
            }

            type = Type.GetType(name, ResolveAssembly, ResolveType, false);
            if (type == null)
            {
                throw new TypeLoadException(string.Format("Type '{0}' could not be resolved.", name));
            }

            lock (_cache)
            {
                _cache[name] = type;
            }
            return type;
        }

        private static Assembly ResolveAssembly(AssemblyName name)
        {
            try
            {
                return Assembly.Load(name);
            }
            catch (Exception)
            {
                // Falls through to a lookup by simple name.
            }

            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (string.Equals(assembly.GetName().Name, name.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return assembly;
                }
            }

            try
            {
                return Assembly.Load(new AssemblyName(name.Name));
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static Type ResolveType(Assembly assembly, string name, bool ignoreCase)
        {
            return assembly == null ? Type.GetType(name, false, ignoreCase) : assembly.GetType(name, false, ignoreCase);
        }
    }
}
