/*
 * Captures a unary operation and rebuilds it with Expression.MakeUnary from the stored node type,
 * operand, result type and optional operator method, so one class covers every unary node kind.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Serialization;

namespace Velraren.ExpressionBuilder.Expressions
{
    /// <summary>
    /// Convert, Not, Negate, Quote, TypeAs, ArrayLength and the like. Quote wraps the lambdas
    /// passed to Queryable methods.
    /// </summary>
    [DataContract]
    public class EditableUnaryExpression : EditableExpression
    {
        public EditableUnaryExpression()
        {
        }

        public EditableUnaryExpression(UnaryExpression expression)
            : base(expression)
        {
            Operand = CreateEditableExpression(expression.Operand);
            Method = EditableMemberInfo.Create(expression.Method);
        }

        [DataMember]
        public EditableExpression Operand { get; set; }

        [DataMember]
        public EditableMemberInfo Method { get; set; }

        internal override Expression ToExpression(ParameterScope scope)
        {
            // Method is null when no user-defined operator method is involved, and MakeUnary then
            // uses the built-in operation.
            var method = Method == null ? null : (MethodInfo)Method.ToMemberInfo();
            // Type is passed because for Convert and TypeAs it is the target type of the result.
            return Expression.MakeUnary(NodeType, ToExpression(Operand, scope), Type, method);
        }

        internal override IEnumerable<EditableExpression> GetChildren()
        {
            if (Operand != null)
            {
                yield return Operand;
            }
        }
    }
}
