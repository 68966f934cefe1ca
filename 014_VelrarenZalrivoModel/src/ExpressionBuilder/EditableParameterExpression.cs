using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Velraren.ExpressionBuilder.Expressions
{
    /// <summary>
    /// A lambda parameter, or a use of one. Uses are tied to their lambda by Name on rebuild.
    /// </summary>
    [DataContract]
    public class EditableParameterExpression : EditableExpression
    {
        public EditableParameterExpression()
        {
        }

        public EditableParameterExpression(ParameterExpression expression)
            : base(expression)
        {
            Name = GetParameterName(expression);
        }

        [DataMember]
        public string Name { get; set; }

        internal override Expression ToExpression(ParameterScope scope)
        {
            return scope.Find(Name, Type);
        }

        internal override IEnumerable<EditableExpression> GetChildren()
        {
            yield break;
        }
    }
}
