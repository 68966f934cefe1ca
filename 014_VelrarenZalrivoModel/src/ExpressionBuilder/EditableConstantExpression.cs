using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Velraren.ExpressionBuilder.Expressions
{
    /// <summary>
    /// A constant. Value may be replaced before ToExpression, for example with the queryable the
    /// query runs against; the declared type is kept and used for the rebuilt constant, so a
    /// query root typed as IQueryable&lt;T&gt; stays typed so.
    /// </summary>
    [DataContract]
    [KnownType("GetKnownTypes")]
    public class EditableConstantExpression : EditableExpression
    {
        private static readonly Type[] _knownTypes = CreateKnownTypes();

        public EditableConstantExpression()
        {
        }

        public EditableConstantExpression(ConstantExpression expression)
            : base(expression)
        {
            Value = expression.Value;
        }

        /// <summary>
        /// Must be a type the serializer knows: a primitive, string, Guid, DateTime, an array or
        /// list of those, or a type given as a known type. An enum needs its type given as a known type.
        /// </summary>
        [DataMember]
        public object Value { get; set; }

        internal override Expression ToExpression(ParameterScope scope)
        {
            var type = Type;
            var value = Value;
            if (value is Array && !type.IsInstanceOfType(value))
            {
                // A list sent as a constant arrives as an array; List<T> is built back from it.
                value = Activator.CreateInstance(type, value);
            }
            return Expression.Constant(value, type);
        }

        internal override IEnumerable<EditableExpression> GetChildren()
        {
            yield break;
        }

        /// <summary>
        /// Arrays of the common value types, for constants such as the list in ids.Contains(x.Id).
        /// A list has the same data contract as an array, so it is received as one.
        /// </summary>
        private static IEnumerable<Type> GetKnownTypes()
        {
            return _knownTypes;
        }

        private static Type[] CreateKnownTypes()
        {
            var elementTypes = new[] { typeof(bool), typeof(byte), typeof(short), typeof(int), typeof(long), typeof(double), typeof(decimal), typeof(Guid), typeof(DateTime) };
            var result = new List<Type>();
            result.Add(typeof(string[]));
            foreach (var elementType in elementTypes)
            {
                result.Add(elementType.MakeArrayType());
                result.Add(typeof(Nullable<>).MakeGenericType(elementType).MakeArrayType());
            }
            return result.ToArray();
        }
    }
}
