/*
 * Captures a new-array expression and rebuilds it, choosing the initializer form or the bounds
 * form by the stored NodeType; both forms share one Expressions list.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Velraren.ExpressionBuilder.Expressions
{
    /// <summary>
    /// new T[] { a, b } (NewArrayInit) or new T[n] (NewArrayBounds).
    /// </summary>
    [DataContract]
    public class EditableNewArrayExpression : EditableExpression
    {
        public EditableNewArrayExpression()
        {
        }

        public EditableNewArrayExpression(NewArrayExpression expression)
            : base(expression)
        {
            Expressions = CreateList(expression.Expressions);
        }

        [DataMember]
        public List<EditableExpression> Expressions { get; set; }

        internal override Expression ToExpression(ParameterScope scope)
        {
            // Type is the array type, so int[] gives int as the element type.
            var elementType = Type.GetElementType();
            var expressions = ToExpressions(Expressions, scope);
            // For the bounds form the expressions are dimension lengths, so new int[3] keeps one
            // expression, 3. Otherwise they are the elements, so new[] { 1, 2 } keeps two.
            if (NodeType == ExpressionType.NewArrayBounds)
            {
                return Expression.NewArrayBounds(elementType, expressions);
            }
            return Expression.NewArrayInit(elementType, expressions);
        }

        internal override IEnumerable<EditableExpression> GetChildren()
        {
            return Expressions;
        }
    }
}
