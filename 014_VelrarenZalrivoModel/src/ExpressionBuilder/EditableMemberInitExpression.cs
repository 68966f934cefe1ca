/*
 * Wraps an object initializer in a serializable form and rebuilds it. On capture the constructor
 * call and the member bindings are turned into editable forms. ToExpression rebuilds both under
 * one ParameterScope, so parameters used inside the bindings resolve to the enclosing lambda's own
 * parameters.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Velraren.ExpressionBuilder.Expressions
{
    /// <summary>
    /// An object initializer: new Item { Name = x.Name }.
    /// </summary>
    [DataContract]
    public class EditableMemberInitExpression : EditableExpression
    {
        public EditableMemberInitExpression()
        {
        }

        public EditableMemberInitExpression(MemberInitExpression expression)
            : base(expression)
        {
            NewExpression = new EditableNewExpression(expression.NewExpression);
            Bindings = EditableMemberBinding.CreateList(expression.Bindings);
        }

        [DataMember]
        public EditableNewExpression NewExpression { get; set; }

        [DataMember]
        public List<EditableMemberBinding> Bindings { get; set; }

        internal override Expression ToExpression(ParameterScope scope)
        {
            // The cast holds because EditableNewExpression.ToExpression only returns results of
            // Expression.New.
            return Expression.MemberInit((NewExpression)NewExpression.ToExpression(scope), EditableMemberBinding.ToMemberBindings(Bindings, scope));
        }

        internal override IEnumerable<EditableExpression> GetChildren()
        {
            // The constructor call comes first, then each binding's expressions in binding order;
            // Nodes skips any null among them.
            yield return NewExpression;
            foreach (var binding in Bindings)
            {
                foreach (var expression in binding.GetExpressions())
                {
                    yield return expression;
                }
            }
        }
    }
}
