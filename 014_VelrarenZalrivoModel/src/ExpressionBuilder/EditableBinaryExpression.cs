/*
 * Copies a LINQ BinaryExpression into a serializable form and rebuilds it. The constructor turns
 * both operands, and any Coalesce conversion lambda, into editable nodes through
 * CreateEditableExpression, and keeps the operator method as a member reference. ToExpression
 * resolves all of these again and hands them, with the stored NodeType, to Expression.MakeBinary.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Serialization;

namespace Velraren.ExpressionBuilder.Expressions
{
    /// <summary>
    /// Comparisons, arithmetic, AndAlso/OrElse, Coalesce and ArrayIndex. The operator method is
    /// kept too, as the compiler uses one for string, DateTime and Guid comparisons.
    /// </summary>
    [DataContract]
    public class EditableBinaryExpression : EditableExpression
    {
        public EditableBinaryExpression()
        {
        }

        public EditableBinaryExpression(BinaryExpression expression)
            : base(expression)
        {
            Left = CreateEditableExpression(expression.Left);
            Right = CreateEditableExpression(expression.Right);
            // For a built-in operator such as int addition the node has no method, so Create
            // returns null; ToExpression then passes null back to MakeBinary.
            Method = EditableMemberInfo.Create(expression.Method);
            IsLiftedToNull = expression.IsLiftedToNull;
            if (expression.Conversion != null)
            {
                Conversion = new EditableLambdaExpression(expression.Conversion);
            }
        }

        [DataMember]
        public EditableExpression Left { get; set; }

        [DataMember]
        public EditableExpression Right { get; set; }

        [DataMember]
        public EditableMemberInfo Method { get; set; }

        [DataMember]
        public bool IsLiftedToNull { get; set; }

        /// <summary>
        /// The conversion lambda of a Coalesce; usually null.
        /// </summary>
        [DataMember]
        public EditableLambdaExpression Conversion { get; set; }

        internal override Expression ToExpression(ParameterScope scope)
        {
            var method = Method == null ? null : (MethodInfo)Method.ToMemberInfo();
            var conversion = Conversion == null ? null : (LambdaExpression)Conversion.ToExpression(scope);
            // Both operands are rebuilt in the same scope, so a parameter used on both sides
            // resolves to one ParameterExpression; Left and Right must both be set.
            return Expression.MakeBinary(NodeType, Left.ToExpression(scope), Right.ToExpression(scope), IsLiftedToNull, method, conversion);
        }

        internal override IEnumerable<EditableExpression> GetChildren()
        {
            yield return Left;
            yield return Right;
            // Conversion is yielded only when present, so no null child is produced.
            if (Conversion != null)
            {
                yield return Conversion;
            }
        }
    }
}
