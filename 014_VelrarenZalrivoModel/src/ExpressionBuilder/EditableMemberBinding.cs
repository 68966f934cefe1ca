/*
 * Serializable forms of initializer bindings. EditableMemberBinding stores the bound member as an
 * EditableMemberInfo and creates the matching subclass from a LINQ MemberBinding. Only assignment
 * bindings (Member = value) have a subclass: EditableMemberAssignment rebuilds its value in the
 * caller's scope and binds it with Expression.Bind. EditableElementInit holds one Add call of a
 * collection initializer, namely the Add method as a member reference plus its argument nodes. The
 * static list helpers convert whole collections in either direction and keep their order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Serialization;

namespace Velraren.ExpressionBuilder.Expressions
{
    /// <summary>
    /// One member binding of an object initializer.
    /// </summary>
    [DataContract]
    [KnownType(typeof(EditableMemberAssignment))]
    public abstract class EditableMemberBinding
    {
        protected EditableMemberBinding()
        {
        }

        protected EditableMemberBinding(MemberBinding binding)
        {
            Member = new EditableMemberInfo(binding.Member);
        }

        [DataMember]
        public EditableMemberInfo Member { get; set; }

        public static EditableMemberBinding CreateEditableMemberBinding(MemberBinding binding)
        {
            // Only Assignment is mapped. List bindings such as Items = { a } and nested bindings
            // such as Inner = { X = 1 } throw NotSupportedException during copying, so a tree that
            // uses them cannot be sent.
            switch (binding.BindingType)
            {
                case MemberBindingType.Assignment:
                    return new EditableMemberAssignment((MemberAssignment)binding);
                default:
                    throw new NotSupportedException(string.Format("Member binding '{0}' is not supported.", binding.BindingType));
            }
        }

        /// <summary>
        /// Each binding kind overrides this to rebuild its LINQ binding in the given scope, so
        /// parameters in the bound value resolve the same way as anywhere else in the tree.
        /// </summary>
        internal abstract MemberBinding ToMemberBinding(ParameterScope scope);

        /// <summary>
        /// The expressions the binding holds.
        /// </summary>
        internal abstract IEnumerable<EditableExpression> GetExpressions();

        internal static List<EditableMemberBinding> CreateList(ReadOnlyCollection<MemberBinding> bindings)
        {
            var result = new List<EditableMemberBinding>();
            // Bindings are kept in source order, the order in which the initializer assigns them.
            foreach (var binding in bindings)
            {
                result.Add(CreateEditableMemberBinding(binding));
            }
            return result;
        }

        internal static List<MemberBinding> ToMemberBindings(IEnumerable<EditableMemberBinding> bindings, ParameterScope scope)
        {
            var result = new List<MemberBinding>();
            foreach (var binding in bindings)
            {
                result.Add(binding.ToMemberBinding(scope));
            }
            return result;
        }
    }

    /// <summary>
    /// Member = expression.
    /// </summary>
    [DataContract]
    public class EditableMemberAssignment : EditableMemberBinding
    {
        public EditableMemberAssignment()
        {
        }

        public EditableMemberAssignment(MemberAssignment binding)
            : base(binding)
        {
            Expression = EditableExpression.CreateEditableExpression(binding.Expression);
        }

        [DataMember]
        public EditableExpression Expression { get; set; }

        internal override MemberBinding ToMemberBinding(ParameterScope scope)
        {
            // The member resolves by name from its declaring type. Bind accepts a field or a
            // property, which is what an assignment binding stores.
            return System.Linq.Expressions.Expression.Bind(Member.ToMemberInfo(), Expression.ToExpression(scope));
        }

        internal override IEnumerable<EditableExpression> GetExpressions()
        {
            yield return Expression;
        }
    }

    /// <summary>
    /// One item of a collection initializer: the Add method and its arguments.
    /// </summary>
    [DataContract]
    public class EditableElementInit
    {
        public EditableElementInit()
        {
        }

        public EditableElementInit(ElementInit initializer)
        {
            AddMethod = new EditableMemberInfo(initializer.AddMethod);
            // Each argument goes through CreateEditableExpression, so a captured variable used in
            // an initializer is sent as its current value.
            Arguments = EditableExpression.CreateList(initializer.Arguments);
        }

        [DataMember]
        public EditableMemberInfo AddMethod { get; set; }

        [DataMember]
        public List<EditableExpression> Arguments { get; set; }

        internal ElementInit ToElementInit(ParameterScope scope)
        {
            // The Add method is found again by name, parameter types and any generic arguments, so
            // the same overload is selected as the one that was copied.
            return Expression.ElementInit((MethodInfo)AddMethod.ToMemberInfo(), EditableExpression.ToExpressions(Arguments, scope));
        }

        internal static List<EditableElementInit> CreateList(IEnumerable<ElementInit> initializers)
        {
            var result = new List<EditableElementInit>();
            foreach (var initializer in initializers)
            {
                result.Add(new EditableElementInit(initializer));
            }
            return result;
        }

        internal static List<ElementInit> ToElementInits(IEnumerable<EditableElementInit> initializers, ParameterScope scope)
        {
            var result = new List<ElementInit>();
            // The list must be non-null; each item is rebuilt in the shared scope, in order.
            foreach (var initializer in initializers)
            {
                result.Add(initializer.ToElementInit(scope));
            }
            return result;
        }
    }
}
