/*
 * Serializable copy of a field or property read. The constructor stores the target expression and
 * the member. ToExpression rebuilds the target, which is null for a static member, and passes it
 * with the resolved member to MakeMemberAccess.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Velraren.ExpressionBuilder.Expressions
{
    /// <summary>
    /// A field or property read, such as x.Name. Expression is null for a static member.
    /// </summary>
    [DataContract]
    public class EditableMemberExpression : EditableExpression
    {
        public EditableMemberExpression()
        {
        }

        public EditableMemberExpression(MemberExpression expression)
            : base(expression)
        {
            Expression = CreateEditableExpression(expression.Expression);
            Member = new EditableMemberInfo(expression.Member);
        }

        [DataMember]
        public EditableExpression Expression { get; set; }

        [DataMember]
        public EditableMemberInfo Member { get; set; }

        internal override Expression ToExpression(ParameterScope scope)
        {
            // The static ToExpression helper returns null when Expression is null, and
            // MakeMemberAccess then builds a static access such as DateTime.Now.
            return System.Linq.Expressions.Expression.MakeMemberAccess(ToExpression(Expression, scope), Member.ToMemberInfo());
        }

        internal override IEnumerable<EditableExpression> GetChildren()
        {
            // A static member has no target, so it yields no child.
            if (Expression != null)
            {
                yield return Expression;
            }
        }
    }
}
