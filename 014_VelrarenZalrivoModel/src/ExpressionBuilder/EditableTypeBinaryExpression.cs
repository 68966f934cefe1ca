/*
 * Captures a type test and rebuilds it as either an exact type match or an is-test. The tested
 * type is stored as an assembly-qualified name, and TypeResolver turns it back into a Type.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Velraren.ExpressionBuilder.Expressions
{
    /// <summary>
    /// A type test: x is T.
    /// </summary>
    [DataContract]
    public class EditableTypeBinaryExpression : EditableExpression
    {
        public EditableTypeBinaryExpression()
        {
        }

        public EditableTypeBinaryExpression(TypeBinaryExpression expression)
            : base(expression)
        {
            Expression = CreateEditableExpression(expression.Expression);
            TypeOperandName = TypeResolver.GetName(expression.TypeOperand);
        }

        [DataMember]
        public EditableExpression Expression { get; set; }

        [DataMember]
        public string TypeOperandName { get; set; }

        internal override Expression ToExpression(ParameterScope scope)
        {
            var expression = Expression.ToExpression(scope);
            // Resolve throws TypeLoadException when the name does not resolve.
            var typeOperand = TypeResolver.Resolve(TypeOperandName);
            // The Expression property hides the Expression class inside this type, so the factory
            // methods are fully qualified. TypeEqual matches only the exact type, while TypeIs
            // also accepts derived types.
            if (NodeType == ExpressionType.TypeEqual)
            {
                return System.Linq.Expressions.Expression.TypeEqual(expression, typeOperand);
            }
            return System.Linq.Expressions.Expression.TypeIs(expression, typeOperand);
        }

        internal override IEnumerable<EditableExpression> GetChildren()
        {
            yield return Expression;
        }
    }
}
