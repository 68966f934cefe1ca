/*
 * Value converter that turns any sequence into a new list of TabItems, one per element, so a tab
 * control can be bound to a plain collection. Each tab uses the element as its data context,
 * content and header, with templates taken from a DataTemplateHolder passed as the converter
 * parameter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Data;
using Velraren.Net.Console.Infrastructure.Utilities;

namespace Velraren.Net.Console.Resources.Converters
{
    /// <summary>
    /// Converts an Enumerable into a list of tabsitems
    /// </summary>
    public class EnumerableToTabItemsCollectionConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            IEnumerable items = value as IEnumerable;
            // A parameter that is null or is not a DataTemplateHolder gives a new default holder.
            DataTemplateHolder holder = parameter as DataTemplateHolder ?? new DataTemplateHolder();
            List<TabItem> res = new List<TabItem>();

            // A null or non-enumerable value yields an empty list rather than null.
            if (items != null)
            {
                foreach (object obj in items)
                {
                    res.Add(new TabItem { DataContext = obj, Content = obj, Header = obj, ContentTemplate = holder.ItemTemplate, HeaderTemplate = holder.HeaderTemplate });
                }
            }

            return res;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
