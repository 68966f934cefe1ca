/*
 * Code-behind for a user control that exposes filter commands, a collection of filter view models,
 * filtered and total counts and a filtering flag as dependency properties, so that a parent view
 * can bind them. Each CLR property only reads or writes its registered dependency property through
 * GetValue and SetValue. The control adds no behavior of its own beyond loading its markup.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Velraren.Net.Console.Iface;
using Velraren.Net.Console.Common;

namespace Velraren.Net.Console.Controls
{
    public partial class FilterControl : UserControl
    {
        /// <summary>
        /// Registered with null metadata, so there is no explicit default or change callback. The
        /// name string must match the FilterCommand wrapper so that bindings resolve to this
        /// property.
        /// </summary>
        public static readonly DependencyProperty FilterCommandProperty =
            DependencyProperty.Register("FilterCommand", typeof(ICommand), typeof(FilterControl), null);

        public static readonly DependencyProperty ClearFilterCommandProperty =
            DependencyProperty.Register("ClearFilterCommand", typeof(ICommand), typeof(FilterControl), null);

        public static readonly DependencyProperty FiltersProperty =
            DependencyProperty.Register("Filters", typeof(ObservableCollection<FilterViewModel>), typeof(FilterControl), null);

        public static readonly DependencyProperty FilteredCountProperty =
            DependencyProperty.Register("FilteredCount", typeof(Int32), typeof(FilterControl), null);

        public static readonly DependencyProperty TotalCountProperty =
            DependencyProperty.Register("TotalCount", typeof(Int32), typeof(FilterControl), null);

        public static readonly DependencyProperty IsFilteringProperty =
            DependencyProperty.Register("IsFiltering", typeof(Boolean), typeof(FilterControl), null);

        public FilterControl()
        {
            this.InitializeComponent();
        }

        public ICommand FilterCommand
        {
            // Wrappers like this one must do nothing but call GetValue and SetValue, because
            // bindings and styles set the dependency property directly and never run the CLR
            // setter.
            get { return (ICommand)this.GetValue(FilterCommandProperty); }
            set { this.SetValue(FilterCommandProperty, value); }
        }

        public ICommand ClearFilterCommand
        {
            get { return (ICommand)this.GetValue(ClearFilterCommandProperty); }
            set { this.SetValue(ClearFilterCommandProperty, value); }
        }

        /// <summary>
        /// As an ObservableCollection, this lets items be added or removed and bound views be
        /// notified without the property value itself being replaced.
        /// </summary>
        public ObservableCollection<FilterViewModel> Filters
        {
            get { return (ObservableCollection<FilterViewModel>)this.GetValue(FiltersProperty); }
            set { this.SetValue(FiltersProperty, value); }
        }

        public Int32 FilteredCount
        {
            get { return (Int32)this.GetValue(FilteredCountProperty); }
            set { this.SetValue(FilteredCountProperty, value); }
        }

        public Int32 TotalCount
        {
            get { return (Int32)this.GetValue(TotalCountProperty); }
            set { this.SetValue(TotalCountProperty, value); }
        }

        public Boolean IsFiltering
        {
            get { return (Boolean)this.GetValue(IsFilteringProperty); }
            set { this.SetValue(IsFilteringProperty, value); }
        }
    }
}
