/*
 * Holds a filter's text pattern and match-case setting. IsDirty says whether the filter applies,
 * and the generic subclass turns the trimmed pattern into a condition on T through a delegate that
 * the caller must set first. JobsViewModel instead reads TextPattern and MatchCase itself in its
 * DoFilter.
 */
using System;
using System.Linq.Expressions;

namespace Velraren.Net.Console.Common
{
    /// <summary>
    /// A filter on a text: it applies while the text pattern holds more than blanks.
    /// </summary>
    public class TextFilter : FilterViewModel
    {
        private string _textPattern = string.Empty;
        private bool _matchCase;

        public TextFilter(string displayName) : base(displayName)
        {
        }

        public string TextPattern
        {
            get { return _textPattern; }
            set
            {
                // null becomes empty, so the Trim calls below never meet null.
                _textPattern = value ?? string.Empty;
                RaisePropertyChanged("TextPattern");
                // IsDirty is derived from the pattern, so its change is raised here; MatchCase
                // does not affect it.
                RaisePropertyChanged("IsDirty");
            }
        }

        public bool MatchCase
        {
            get { return _matchCase; }
            set
            {
                _matchCase = value;
                RaisePropertyChanged("MatchCase");
            }
        }

        public override bool IsDirty
        {
            // A pattern of "  " trims to length 0, so the filter does not apply.
            get { return TextPattern.Trim().Length > 0; }
        }

        public override void Clear()
        {
            TextPattern = string.Empty;
        }
    }

    /// <summary>
    /// A text filter whose condition on T is built from the trimmed pattern.
    /// </summary>
    public class TextFilter<T> : TextFilter, IExpressionFilter<T>
    {
        public TextFilter(string displayName) : base(displayName)
        {
        }

        public Func<string, Expression<Func<T, bool>>> TextFilterExpression { get; set; }

        public Expression<Func<T, bool>> GetFilterExpression()
        {
            if (TextFilterExpression == null)
            {
                throw new InvalidOperationException("You have to define TextFilterExpression");
            }

            // A pattern " abc " reaches the delegate as "abc"; MatchCase is not passed on.
            return TextFilterExpression(TextPattern.Trim());
        }
    }
}
