using System.Collections.Generic;
using System.Linq.Expressions;

namespace Velraren.LinqExtensions
{
    /// <summary>
    /// Inlines invocations whose target is a lambda expression, quoted or not, or a constant
    /// holding one. Other invocations are left as they are.
    /// </summary>
    internal class InvocationExpander : ExpressionVisitor
    {
        protected override Expression VisitInvocation(InvocationExpression node)
        {
            var target = node.Expression;
            while (target.NodeType == ExpressionType.Quote)
            {
                target = ((UnaryExpression)target).Operand;
            }
            if (target.NodeType == ExpressionType.Constant)
            {
                target = ((ConstantExpression)target).Value as Expression;
            }

            var lambda = target as LambdaExpression;
            if (lambda == null)
            {
                return base.VisitInvocation(node);
            }

            var replacements = new Dictionary<ParameterExpression, Expression>();
            for (int i = 0; i < lambda.Parameters.Count; i++)
            {
                replacements.Add(lambda.Parameters[i], Visit(node.Arguments[i]));
            }

            // The body may hold further invocations, so it is expanded in turn.
            return Visit(new ParameterReplacer(replacements).Visit(lambda.Body));
        }

        private class ParameterReplacer : ExpressionVisitor
        {
            private readonly Dictionary<ParameterExpression, Expression> _replacements;

            public ParameterReplacer(Dictionary<ParameterExpression, Expression> replacements)
            {
                _replacements = replacements;
            }

            protected override Expression VisitParameter(ParameterExpression node)
            {
                Expression replacement;
                return _replacements.TryGetValue(node, out replacement) ? replacement : node;
            }
        }
    }
}
