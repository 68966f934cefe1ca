/*
 * Serializable copy of an InvocationExpression: the invoked expression and each argument become
 * editable nodes, and ToExpression rebuilds them all in one scope before calling
 * Expression.Invoke.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Velraren.ExpressionBuilder.Expressions
{
    /// <summary>
    /// A call of a delegate or lambda expression with arguments, as made when predicates are
    /// combined.
    /// </summary>
    [DataContract]
    public class EditableInvocationExpression : EditableExpression
    {
        public EditableInvocationExpression()
        {
        }

        public EditableInvocationExpression(InvocationExpression expression)
            : base(expression)
        {
            Expression = CreateEditableExpression(expression.Expression);
            Arguments = CreateList(expression.Arguments);
        }

        [DataMember]
        public EditableExpression Expression { get; set; }

        [DataMember]
        public List<EditableExpression> Arguments { get; set; }

        internal override Expression ToExpression(ParameterScope scope)
        {
            // The fully qualified class name is needed because this type's Expression property
            // hides System.Linq.Expressions.Expression.
            return System.Linq.Expressions.Expression.Invoke(Expression.ToExpression(scope), ToExpressions(Arguments, scope));
        }

        internal override IEnumerable<EditableExpression> GetChildren()
        {
            yield return Expression;
            // ToExpressions treats a null argument list as empty, but this loop needs Arguments to
            // be set.
            foreach (var argument in Arguments)
            {
                yield return argument;
            }
        }
    }
}
