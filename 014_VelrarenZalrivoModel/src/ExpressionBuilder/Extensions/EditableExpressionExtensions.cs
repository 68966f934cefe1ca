/*
 * Walks an editable expression tree depth-first without recursion, asking each node's GetChildren
 * for the next nodes, so deep trees do not grow the call stack.
 */
using System.Collections.Generic;
using Velraren.ExpressionBuilder.Expressions;

namespace Velraren.ExpressionBuilder.Extensions
{
    public static class EditableExpressionExtensions
    {
        /// <summary>
        /// The expression and all its descendants, parents before children. Nodes may be changed
        /// while enumerating, but not replaced.
        /// </summary>
        public static IEnumerable<EditableExpression> Nodes(this EditableExpression expression)
        {
            if (expression == null)
            {
                yield break;
            }

            var pending = new Stack<EditableExpression>();
            pending.Push(expression);
            while (pending.Count > 0)
            {
                var current = pending.Pop();
                yield return current;

                // Children are read only after the parent has been yielded, so the caller's edits
                // to that parent decide what is visited next. They are pushed in reverse so the
                // first child pops first: for A with children B and C, the walk visits A, B, B's
                // descendants, then C.
                var children = new List<EditableExpression>(current.GetChildren());
                for (int i = children.Count - 1; i >= 0; i--)
                {
                    if (children[i] != null)
                    {
                        pending.Push(children[i]);
                    }
                }
            }
        }
    }
}
