/*
 * Serializable copy of a collection initializer. The constructor stores the constructor call as an
 * EditableNewExpression and each Add call as an EditableElementInit. ToExpression rebuilds the
 * constructor call and the element inits in the same scope and joins them with
 * Expression.ListInit.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Velraren.ExpressionBuilder.Expressions
{
    /// <summary>
    /// A collection initializer: new List&lt;T&gt; { a, b }.
    /// </summary>
    [DataContract]
    public class EditableListInitExpression : EditableExpression
    {
        public EditableListInitExpression()
        {
        }

        public EditableListInitExpression(ListInitExpression expression)
            : base(expression)
        {
            NewExpression = new EditableNewExpression(expression.NewExpression);
            Initializers = EditableElementInit.CreateList(expression.Initializers);
        }

        [DataMember]
        public EditableNewExpression NewExpression { get; set; }

        [DataMember]
        public List<EditableElementInit> Initializers { get; set; }

        internal override Expression ToExpression(ParameterScope scope)
        {
            // The cast expects the stored node to rebuild a constructor call, as the node it was
            // copied from was.
            return Expression.ListInit((NewExpression)NewExpression.ToExpression(scope), EditableElementInit.ToElementInits(Initializers, scope));
        }

        internal override IEnumerable<EditableExpression> GetChildren()
        {
            yield return NewExpression;
            // The Add methods are member references rather than nodes, so only the new-expression
            // and then every initializer argument, in order, are yielded.
            foreach (var initializer in Initializers)
            {
                foreach (var argument in initializer.Arguments)
                {
                    yield return argument;
                }
            }
        }
    }
}
