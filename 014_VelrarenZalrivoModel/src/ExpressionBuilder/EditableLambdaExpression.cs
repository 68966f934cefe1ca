/*
 * Serializable copy of a lambda. The constructor stores the body and one editable parameter per
 * lambda parameter. ToExpression opens a child ParameterScope, creates a fresh ParameterExpression
 * for each stored parameter and registers it by name. It then rebuilds the body inside that scope,
 * so that name lookups through ParameterScope.Find return these same objects.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Velraren.ExpressionBuilder.Expressions
{
    /// <summary>
    /// A lambda; TypeName holds its delegate type.
    /// </summary>
    [DataContract]
    public class EditableLambdaExpression : EditableExpression
    {
        public EditableLambdaExpression()
        {
        }

        public EditableLambdaExpression(LambdaExpression expression)
            : base(expression)
        {
            Body = CreateEditableExpression(expression.Body);
            Parameters = new List<EditableParameterExpression>();
            foreach (var parameter in expression.Parameters)
            {
                Parameters.Add(new EditableParameterExpression(parameter));
            }
        }

        [DataMember]
        public EditableExpression Body { get; set; }

        [DataMember]
        public List<EditableParameterExpression> Parameters { get; set; }

        internal override Expression ToExpression(ParameterScope scope)
        {
            // The lambda's parameters hide same-named ones of enclosing lambdas.
            var lambdaScope = new ParameterScope(scope);
            var parameters = new List<ParameterExpression>();
            foreach (var parameter in Parameters)
            {
                // A new parameter object is made here. In x => x.Id > 5, a lookup of "x" in
                // lambdaScope returns this object, so the body and the parameter list share it.
                var result = Expression.Parameter(parameter.Type, parameter.Name);
                lambdaScope.Add(result, parameter.Name);
                parameters.Add(result);
            }
            // Type is the delegate type, for example Func<T, bool>, so the rebuilt lambda keeps
            // the copied type instead of an inferred one. The body is rebuilt only after every
            // parameter has been added.
            return Expression.Lambda(Type, Body.ToExpression(lambdaScope), parameters);
        }

        internal override IEnumerable<EditableExpression> GetChildren()
        {
            // Parameters are yielded before the body, matching their order in the source.
            foreach (var parameter in Parameters)
            {
                yield return parameter;
            }
            yield return Body;
        }
    }
}
