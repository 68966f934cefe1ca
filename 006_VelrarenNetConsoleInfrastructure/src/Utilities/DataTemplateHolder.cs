using System.Windows;

namespace Velraren.Net.Console.Infrastructure.Utilities
{
    /// <summary>
    /// Holds a pair of templates, declared in XAML, for a converter parameter: the template of an
    /// item's content and the template of its header.
    /// </summary>
    public class DataTemplateHolder
    {
        public DataTemplate ItemTemplate { get; set; }

        public DataTemplate HeaderTemplate { get; set; }
    }
}
