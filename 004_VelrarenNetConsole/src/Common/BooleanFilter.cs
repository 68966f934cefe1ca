/*
 * Filters with a three-state value: null means the filter is off, and true or false chooses which
 * items match. BooleanFilter keeps that value and a display text and reports itself dirty whenever
 * a value is chosen. The generic subclass turns the chosen value into an expression over T through
 * a factory the caller supplies.
 */
using System;
using System.Linq.Expressions;

namespace Velraren.Net.Console.Common
{
    public class BooleanFilter : FilterViewModel
    {
        #region private fields
        private bool? _enabled;
        private string _text; 
        #endregion

        #region constructor
        public BooleanFilter(string displayName, string text) : base(displayName)
        {
            Text = text;
        }

        public BooleanFilter(string displayName) : this(displayName, string.Empty)
        {}
        #endregion

        #region public properties
        public bool? Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                RaisePropertyChanged("Enabled");
                // IsDirty is derived from Enabled, so its change notice must be raised here, or
                // bindings to IsDirty would go stale.
                RaisePropertyChanged("IsDirty");
            }
        }

        public override bool IsDirty
        {
            get
            {
                // This replaces the stored flag of FilterViewModel, so setting IsDirty on this
                // class does not change what is read back.
                return Enabled.HasValue;
            }
        }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                RaisePropertyChanged("Text");
            }
        } 
        #endregion

        #region public methdos
        public override void Clear()
        {
            // Setting Enabled to null makes IsDirty false and raises both notices; the base Clear
            // is not called.
            Enabled = null;
        }
        #endregion
    }

    /// <summary>
    /// A boolean filter whose condition on T is built from the chosen value.
    /// </summary>
    public class BooleanFilter<T> : BooleanFilter, IExpressionFilter<T>
    {
        public BooleanFilter(string displayName, string text) : base(displayName, text)
        {
        }

        /// <summary>
        /// Receives the chosen value, for example true, and returns the predicate to apply. It must
        /// be set before GetFilterExpression is called.
        /// </summary>
        public Func<bool, Expression<Func<T, bool>>> IsCheckedFilterExpression { get; set; }

        /// <summary>
        /// Asked only while the filter applies, that is while Enabled has a value.
        /// </summary>
        public Expression<Func<T, bool>> GetFilterExpression()
        {
            if (IsCheckedFilterExpression == null)
            {
                throw new InvalidOperationException("You have to define IsCheckedFilterExpression");
            }

            // If Enabled is null, reading Value throws InvalidOperationException.
            return IsCheckedFilterExpression(Enabled.Value);
        }
    }
}
