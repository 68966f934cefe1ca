using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Velraren.ExpressionBuilder.Expressions
{
    /// <summary>
    /// Data-contract copy of a LINQ expression tree. Types and members are kept as names, so the
    /// tree can be sent over WCF and rebuilt on the other side with ToExpression.
    /// </summary>
    [DataContract]
    [KnownType(typeof(EditableBinaryExpression))]
    [KnownType(typeof(EditableConditionalExpression))]
    [KnownType(typeof(EditableConstantExpression))]
    [KnownType(typeof(EditableInvocationExpression))]
    [KnownType(typeof(EditableLambdaExpression))]
    [KnownType(typeof(EditableListInitExpression))]
    [KnownType(typeof(EditableMemberExpression))]
    [KnownType(typeof(EditableMemberInitExpression))]
    [KnownType(typeof(EditableMethodCallExpression))]
    [KnownType(typeof(EditableNewArrayExpression))]
    [KnownType(typeof(EditableNewExpression))]
    [KnownType(typeof(EditableParameterExpression))]
    [KnownType(typeof(EditableTypeBinaryExpression))]
    [KnownType(typeof(EditableUnaryExpression))]
    public abstract class EditableExpression
    {
        protected EditableExpression()
        {
        }

        protected EditableExpression(Expression expression)
        {
            NodeType = expression.NodeType;
            TypeName = TypeResolver.GetName(expression.Type);
        }

        [DataMember]
        public ExpressionType NodeType { get; set; }

        /// <summary>
        /// Assembly-qualified name of the expression's type.
        /// </summary>
        [DataMember]
        public string TypeName { get; set; }

        public Type Type
        {
            get { return TypeResolver.Resolve(TypeName); }
        }

        /// <summary>
        /// Builds the editable copy of an expression. A member read on a constant, such as a
        /// variable captured by a lambda, is read now and sent as a constant, because the closure
        /// object it belongs to cannot be serialized.
        /// </summary>
        public static EditableExpression CreateEditableExpression(Expression expression)
        {
            if (expression == null)
            {
                return null;
            }

            object value;
            if (expression.NodeType == ExpressionType.MemberAccess && TryEvaluate(expression, out value))
            {
                return new EditableConstantExpression(Expression.Constant(value, expression.Type));
            }

            if (expression is BinaryExpression)
            {
                return new EditableBinaryExpression((BinaryExpression)expression);
            }
            if (expression is ConditionalExpression)
            {
                return new EditableConditionalExpression((ConditionalExpression)expression);
            }
            if (expression is ConstantExpression)
            {
                return new EditableConstantExpression((ConstantExpression)expression);
            }
            if (expression is InvocationExpression)
            {
                return new EditableInvocationExpression((InvocationExpression)expression);
            }
            if (expression is LambdaExpression)
            {
                return new EditableLambdaExpression((LambdaExpression)expression);
            }
            if (expression is ListInitExpression)
            {
                return new EditableListInitExpression((ListInitExpression)expression);
            }
            if (expression is MemberExpression)
            {
                return new EditableMemberExpression((MemberExpression)expression);
            }
            if (expression is MemberInitExpression)
            {
                return new EditableMemberInitExpression((MemberInitExpression)expression);
            }
            if (expression is MethodCallExpression)
            {
                return new EditableMethodCallExpression((MethodCallExpression)expression);
            }
            if (expression is NewArrayExpression)
            {
                return new EditableNewArrayExpression((NewArrayExpression)expression);
            }
            if (expression is NewExpression)
            {
                return new EditableNewExpression((NewExpression)expression);
            }
            if (expression is ParameterExpression)
            {
                return new EditableParameterExpression((ParameterExpression)expression);
            }
            if (expression is TypeBinaryExpression)
            {
                return new EditableTypeBinaryExpression((TypeBinaryExpression)expression);
            }
            if (expression is UnaryExpression)
            {
                return new EditableUnaryExpression((UnaryExpression)expression);
            }

            throw new NotSupportedException(string.Format("Expression node '{0}' ({1}) is not supported.", expression.NodeType, expression.GetType().Name));
        }

        /// <summary>
        /// Rebuilds the LINQ expression. Parameters are matched by name to the innermost lambda
        /// that declares them, so every use refers to the same ParameterExpression.
        /// </summary>
        public Expression ToExpression()
        {
            return ToExpression(new ParameterScope(null));
        }

        internal abstract Expression ToExpression(ParameterScope scope);

        /// <summary>
        /// The direct child nodes, in the order they appear in the tree.
        /// </summary>
        internal abstract IEnumerable<EditableExpression> GetChildren();

        internal static List<EditableExpression> CreateList(IEnumerable<Expression> expressions)
        {
            var result = new List<EditableExpression>();
            foreach (var expression in expressions)
            {
                result.Add(CreateEditableExpression(expression));
            }
            return result;
        }

        internal static List<Expression> ToExpressions(IEnumerable<EditableExpression> expressions, ParameterScope scope)
        {
            var result = new List<Expression>();
            if (expressions != null)
            {
                foreach (var expression in expressions)
                {
                    result.Add(expression.ToExpression(scope));
                }
            }
            return result;
        }

        internal static Expression ToExpression(EditableExpression expression, ParameterScope scope)
        {
            return expression == null ? null : expression.ToExpression(scope);
        }

        internal static string GetParameterName(ParameterExpression parameter)
        {
            // Unnamed parameters get a name of their own, as they are matched by name on rebuild.
            return parameter.Name ?? "<p" + RuntimeHelpers.GetHashCode(parameter) + ">";
        }

        /// <summary>
        /// Reads a chain of field or property accesses that starts at a non-null constant or at a
        /// static field.
        /// </summary>
        private static bool TryEvaluate(Expression expression, out object value)
        {
            value = null;
            if (expression.NodeType == ExpressionType.Constant)
            {
                value = ((ConstantExpression)expression).Value;
                return true;
            }

            var member = expression as MemberExpression;
            if (member == null)
            {
                return false;
            }

            object target = null;
            if (member.Expression == null)
            {
                // Static properties such as DateTime.Now stay as they are, to be read on the side
                // that runs the query.
                if (!(member.Member is FieldInfo))
                {
                    return false;
                }
            }
            else if (!TryEvaluate(member.Expression, out target) || target == null)
            {
                return false;
            }

            var field = member.Member as FieldInfo;
            if (field != null)
            {
                value = field.GetValue(target);
                return true;
            }

            var property = member.Member as PropertyInfo;
            if (property != null && property.GetIndexParameters().Length == 0)
            {
                value = property.GetValue(target, null);
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// The parameters of the lambdas being rebuilt, innermost first.
    /// </summary>
    internal class ParameterScope
    {
        private readonly ParameterScope _parent;
        private readonly Dictionary<string, ParameterExpression> _parameters = new Dictionary<string, ParameterExpression>();

        public ParameterScope(ParameterScope parent)
        {
            _parent = parent;
        }

        public void Add(ParameterExpression parameter, string name)
        {
            _parameters[name] = parameter;
        }

        /// <summary>
        /// A parameter that no enclosing lambda declares is created once, in the outermost scope,
        /// and reused for every later use of its name.
        /// </summary>
        public ParameterExpression Find(string name, Type type)
        {
            ParameterExpression parameter;
            for (var scope = this; scope != null; scope = scope._parent)
            {
                if (scope._parameters.TryGetValue(name, out parameter))
                {
                    return parameter;
                }
            }

            var root = this;
            while (root._parent != null)
            {
                root = root._parent;
            }
            parameter = Expression.Parameter(type, name);
            root._parameters[name] = parameter;
            return parameter;
        }
    }
}
