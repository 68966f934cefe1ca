/*
 * Captures a method call as a serializable node and rebuilds it. On capture the target, the method
 * and the argument list are converted. ToExpression rebuilds the target and every argument under
 * one ParameterScope, then passes them to Expression.Call.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Serialization;

namespace Velraren.ExpressionBuilder.Expressions
{
    /// <summary>
    /// A method call, such as Queryable.Where or string.Contains. Object is null for a static
    /// method.
    /// </summary>
    [DataContract]
    public class EditableMethodCallExpression : EditableExpression
    {
        public EditableMethodCallExpression()
        {
        }

        public EditableMethodCallExpression(MethodCallExpression expression)
            : base(expression)
        {
            Object = CreateEditableExpression(expression.Object);
            Method = new EditableMemberInfo(expression.Method);
            Arguments = CreateList(expression.Arguments);
        }

        [DataMember]
        public EditableExpression Object { get; set; }

        [DataMember]
        public EditableMemberInfo Method { get; set; }

        [DataMember]
        public List<EditableExpression> Arguments { get; set; }

        internal override Expression ToExpression(ParameterScope scope)
        {
            // Object goes through the helper rather than Object.ToExpression because it is null
            // for a static method, and Expression.Call reads a null instance as a static call. The
            // cast means Method must name a method, not a constructor or property.
            return Expression.Call(ToExpression(Object, scope), (MethodInfo)Method.ToMemberInfo(), ToExpressions(Arguments, scope));
        }

        internal override IEnumerable<EditableExpression> GetChildren()
        {
            if (Object != null)
            {
                yield return Object;
            }
            foreach (var argument in Arguments)
            {
                yield return argument;
            }
        }
    }
}
