/*
 * Captures a constructor call and rebuilds it, including the anonymous-type form in which each
 * argument is tied to a named member. ToExpression chooses among three Expression.New overloads by
 * which parts are present: no constructor, a constructor without members, or a constructor with
 * members.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Serialization;

namespace Velraren.ExpressionBuilder.Expressions
{
    /// <summary>
    /// A constructor call. For an anonymous type, Members names the property each argument sets.
    /// Constructor is null for a value type created without one.
    /// </summary>
    [DataContract]
    public class EditableNewExpression : EditableExpression
    {
        public EditableNewExpression()
        {
        }

        public EditableNewExpression(NewExpression expression)
            : base(expression)
        {
            Constructor = EditableMemberInfo.Create(expression.Constructor);
            Arguments = CreateList(expression.Arguments);
            // Members stays null, not empty, when the source has none, and ToExpression relies on
            // that null to choose the overload without members.
            if (expression.Members != null)
            {
                Members = new List<EditableMemberInfo>();
                foreach (var member in expression.Members)
                {
                    Members.Add(new EditableMemberInfo(member));
                }
            }
        }

        [DataMember]
        public EditableMemberInfo Constructor { get; set; }

        [DataMember]
        public List<EditableExpression> Arguments { get; set; }

        [DataMember]
        public List<EditableMemberInfo> Members { get; set; }

        internal override Expression ToExpression(ParameterScope scope)
        {
            if (Constructor == null)
            {
                // A value type created without a constructor, such as new DateTime(), is rebuilt
                // from Type alone, and Arguments are not used.
                return Expression.New(Type);
            }

            var constructor = (ConstructorInfo)Constructor.ToMemberInfo();
            var arguments = ToExpressions(Arguments, scope);
            if (Members == null)
            {
                return Expression.New(constructor, arguments);
            }

            // Members pair with arguments by position, so for new { A = x, B = y } member A goes
            // with argument x; Expression.New rejects lists of different lengths.
            var members = new List<MemberInfo>();
            foreach (var member in Members)
            {
                members.Add(member.ToMemberInfo());
            }
            return Expression.New(constructor, arguments, members);
        }

        internal override IEnumerable<EditableExpression> GetChildren()
        {
            return Arguments;
        }
    }
}
