/*
 * Records a field, property, method or constructor as names so that reflection can find it again
 * after serialization. The constructor stores the member kind, the declaring type name and the
 * name. For methods and constructors it also stores the parameter type names and any generic type
 * arguments. ToMemberInfo resolves the declaring type and searches only the members that type
 * declares: fields by name, properties by name among non-indexed ones, and methods and
 * constructors by name, generic arity and exact parameter types. A generic definition is closed
 * with the stored type arguments before its parameters are compared.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace Velraren.ExpressionBuilder.Expressions
{
    /// <summary>
    /// Serializable reference to a field, property, method or constructor. A generic method keeps
    /// its type arguments, and methods and constructors keep their parameter types, so an overload
    /// such as Queryable.Where(source, predicate) is found again on rebuild.
    /// </summary>
    [DataContract]
    public class EditableMemberInfo
    {
        /// <summary>
        /// DeclaredOnly is enough because DeclaringTypeName names the type that declares the
        /// member, so even an inherited member is looked up on the type that declares it.
        /// </summary>
        private const BindingFlags AllDeclared = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

        public EditableMemberInfo()
        {
        }

        public EditableMemberInfo(MemberInfo member)
        {
            MemberType = member.MemberType;
            DeclaringTypeName = TypeResolver.GetName(member.DeclaringType);
            Name = member.Name;

            var method = member as MethodBase;
            if (method != null)
            {
                var parameterTypes = new List<Type>();
                foreach (var parameter in method.GetParameters())
                {
                    parameterTypes.Add(parameter.ParameterType);
                }
                // The types come from the closed method. For Queryable.Where<int>, this stores
                // IQueryable<int> and Expression<Func<int, bool>>, not the TSource forms, and
                // FindMethod compares against closed candidates to match.
                ParameterTypeNames = TypeResolver.GetNames(parameterTypes);

                // Non-generic methods and constructors leave GenericArgumentTypeNames null, which
                // ResolveAll turns into an empty array.
                if (method.IsGenericMethod)
                {
                    GenericArgumentTypeNames = TypeResolver.GetNames(method.GetGenericArguments());
                }
            }
        }

        [DataMember]
        public MemberTypes MemberType { get; set; }

        [DataMember]
        public string DeclaringTypeName { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Type arguments of a generic method; null for other members.
        /// </summary>
        [DataMember]
        public List<string> GenericArgumentTypeNames { get; set; }

        /// <summary>
        /// Parameter types of a method or constructor, after its type arguments are applied.
        /// </summary>
        [DataMember]
        public List<string> ParameterTypeNames { get; set; }

        public static EditableMemberInfo Create(MemberInfo member)
        {
            return member == null ? null : new EditableMemberInfo(member);
        }

        public MemberInfo ToMemberInfo()
        {
            var declaringType = TypeResolver.Resolve(DeclaringTypeName);
            switch (MemberType)
            {
                case MemberTypes.Field:
                    // A missing field yields null here, whereas the property and method lookups
                    // throw.
                    return declaringType.GetField(Name, AllDeclared);
                case MemberTypes.Property:
                    return FindProperty(declaringType);
                case MemberTypes.Constructor:
                    // Constructors are never generic method definitions, so they pass the
                    // genericness check only when no type arguments are stored.
                    return FindMethod(declaringType.GetConstructors(AllDeclared));
                case MemberTypes.Method:
                    return FindMethod(declaringType.GetMethods(AllDeclared));
                default:
                    throw new NotSupportedException(string.Format("Member type '{0}' is not supported.", MemberType));
            }
        }

        private PropertyInfo FindProperty(Type declaringType)
        {
            foreach (var property in declaringType.GetProperties(AllDeclared))
            {
                // Indexers are skipped; the first declared property with this name and no index
                // parameters is returned.
                if (property.Name == Name && property.GetIndexParameters().Length == 0)
                {
                    return property;
                }
            }
            throw new MissingMemberException(declaringType.FullName, Name);
        }

        private MethodBase FindMethod(IEnumerable<MethodBase> candidates)
        {
            var parameterTypes = ResolveAll(ParameterTypeNames);
            var genericArguments = ResolveAll(GenericArgumentTypeNames);

            foreach (var candidate in candidates)
            {
                // A stored entry with type arguments matches only a generic definition, and one
                // without them matches only a non-generic method. For example,
                // Enumerable.Contains<int> is compared only with Contains<TSource>.
                if (candidate.Name != Name || candidate.IsGenericMethodDefinition != (genericArguments.Length > 0))
                {
                    continue;
                }

                var method = candidate;
                if (genericArguments.Length > 0)
                {
                    // Overloads with a different count of type parameters are skipped before
                    // MakeGenericMethod is tried.
                    if (candidate.GetGenericArguments().Length != genericArguments.Length)
                    {
                        continue;
                    }
                    try
                    {
                        // The cast holds because only a MethodInfo can be a generic method
                        // definition, so constructors never reach this branch.
                        method = ((MethodInfo)candidate).MakeGenericMethod(genericArguments);
                    }
                    catch (ArgumentException)
                    {
                        // The type arguments break this overload's constraints.
                        continue;
                    }
                }

                // After closing, each parameter type must be equal, not just assignable. This
                // picks Where(IQueryable<int>, Expression<Func<int, bool>>) over the overload
                // whose predicate takes an index as well.
                if (HasParameterTypes(method, parameterTypes))
                {
                    return method;
                }
            }

            // Reached when no candidate has the stored name, arity and parameter types.
            throw new MissingMethodException(DeclaringTypeName, Name);
        }

        private static bool HasParameterTypes(MethodBase method, Type[] parameterTypes)
        {
            var parameters = method.GetParameters();
            // A count mismatch rejects the candidate before any types are compared.
            if (parameters.Length != parameterTypes.Length)
            {
                return false;
            }
            for (int i = 0; i < parameters.Length; i++)
            {
                if (parameters[i].ParameterType != parameterTypes[i])
                {
                    return false;
                }
            }
            return true;
        }

        private static Type[] ResolveAll(List<string> names)
        {
            if (names == null)
            {
                // A null list, as stored for non-generic members, resolves to no types.
                return Type.EmptyTypes;
            }
            var result = new Type[names.Count];
            for (int i = 0; i < names.Count; i++)
            {
                result[i] = TypeResolver.Resolve(names[i]);
            }
            return result;
        }
    }
}
