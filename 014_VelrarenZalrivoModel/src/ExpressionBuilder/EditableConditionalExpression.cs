/*
 * Serializable copy of the conditional operator: the constructor converts the test and both
 * branches into editable nodes, and ToExpression rebuilds each in the same parameter scope and
 * joins them with Expression.Condition.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Velraren.ExpressionBuilder.Expressions
{
    /// <summary>
    /// The conditional operator: test ? ifTrue : ifFalse.
    /// </summary>
    [DataContract]
    public class EditableConditionalExpression : EditableExpression
    {
        public EditableConditionalExpression()
        {
        }

        public EditableConditionalExpression(ConditionalExpression expression)
            : base(expression)
        {
            Test = CreateEditableExpression(expression.Test);
            IfTrue = CreateEditableExpression(expression.IfTrue);
            IfFalse = CreateEditableExpression(expression.IfFalse);
        }

        [DataMember]
        public EditableExpression Test { get; set; }

        [DataMember]
        public EditableExpression IfTrue { get; set; }

        [DataMember]
        public EditableExpression IfFalse { get; set; }

        internal override Expression ToExpression(ParameterScope scope)
        {
            // The stored type is passed on rather than inferred from the branches, so the rebuilt
            // node has the same Type as the one that was copied.
            return Expression.Condition(Test.ToExpression(scope), IfTrue.ToExpression(scope), IfFalse.ToExpression(scope), Type);
        }

        internal override IEnumerable<EditableExpression> GetChildren()
        {
            // Children come in source order: test, if-true branch, if-false branch.
            yield return Test;
            yield return IfTrue;
            yield return IfFalse;
        }
    }
}
