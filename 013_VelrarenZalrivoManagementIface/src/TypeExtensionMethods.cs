/*
 * Reflection helpers that test types and methods for the Velraren contract attributes and
 * TaskDescriptionAttribute, or fetch those attributes. Every lookup passes inherit false, so only
 * attributes declared directly on the given type or method count.
 */
using System;
using System.Linq;
using System.Reflection;

#pragma warning disable 1591
namespace Velraren.Zalrivo.Management.Iface
{
    public static class TypeExtensionMethods
    {
        public static bool IsDataContract(this Type type)
        {
            // True only when exactly one attribute is present; none or several give false.
            return type.GetCustomAttributes(typeof(VelrarenDataContractAttribute), false).Select(a => a).Count() == 1;
        }

        public static bool IsOperationContract(this MethodInfo method)
        {
            var attribs = method.GetCustomAttributes(typeof(VelrarenOperationContractAttribute), false);
            return attribs.Length > 0;
        }

        public static bool IsForcedOperation(this MethodInfo method)
        {
            if (!IsOperationContract(method))
                return false;

            var attribs = method.GetCustomAttributes(typeof(VelrarenOperationContractAttribute), false);
            // Indexing the first element holds because IsOperationContract has just confirmed one
            // attribute exists; its ForceProcessing flag is the result.
            return ((VelrarenOperationContractAttribute)attribs[0]).ForceProcessing;
        }

        public static VelrarenServiceContractAttribute VelrarenServiceContract(this Type type)
        {
            var attribute = type.GetCustomAttributes(typeof(VelrarenServiceContractAttribute), false).Select(a => a).FirstOrDefault();
            // The as cast yields null when the type carries no such attribute.
            return attribute as VelrarenServiceContractAttribute;
        }

        public static VelrarenOperationContractAttribute VelrarenOperationContract(this MethodInfo method)
        {
            var attribute = method.GetCustomAttributes(typeof(VelrarenOperationContractAttribute), false).Select(a => a).FirstOrDefault();
            return attribute as VelrarenOperationContractAttribute;
        }

        public static bool IsTaskDescription(this Type type)
        {
            return type.GetCustomAttributes(typeof(TaskDescriptionAttribute), false).Select(a => a).Count() == 1;
        }
    }
}
