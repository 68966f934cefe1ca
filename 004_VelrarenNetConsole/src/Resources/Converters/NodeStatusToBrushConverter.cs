/*
 * Maps a NodeStatusEnum to one of four shared solid-colour brushes for one-way bindings: red,
 * green, amber and gray. Input that is not that enum yields DependencyProperty.UnsetValue, so the
 * binding uses its fallback, while an enum value outside the four cases throws.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Resources.Converters
{
    /// <summary>
    /// Convert NodeStatusEnum to Brush
    /// </summary>
    public class NodeStatusToBrushConverter : IValueConverter
    {        
        /// <summary>
        /// The brushes are static, so every binding to the same status receives the same brush
        /// instance.
        /// </summary>
        private static readonly Brush RED = new SolidColorBrush(Color.FromArgb(0xFF,0xCC,0x07,0x0C));
        private static readonly Brush GREEN = new SolidColorBrush(Color.FromArgb(0xFF,0x31,0xA4,0x00));
        private static readonly Brush AMBER = new SolidColorBrush(Color.FromArgb(0xFF,0xF8,0x9F,0x00));
        private static readonly Brush GRAY = new SolidColorBrush(Colors.Gray);

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The as-cast gives null for null input and for any boxed value that is not a
            // NodeStatusEnum.
            NodeStatusEnum? nodeStatus = value as NodeStatusEnum?;

            if (nodeStatus != null)
            {
                switch (nodeStatus.Value)
                {
                    case NodeStatusEnum.NodeRed:
                        return RED;

                    case NodeStatusEnum.NodeGreen:
                        return GREEN;

                    case NodeStatusEnum.NodeAmber:
                        return AMBER;

                    case NodeStatusEnum.Unknown:
                        return GRAY;

                    default:
                        // Reached for any value outside the four cases above, such as an integer
                        // cast to the enum.
                        throw new ArgumentOutOfRangeException("unknown NodeStatusEnum: " + nodeStatus.Value);
                }
            }

            // UnsetValue makes the binding use its FallbackValue or the property's default.
            return DependencyProperty.UnsetValue;
        }


        /// <summary>
        /// Two-way binding is not supported.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("TwoWay binding is now supported with NodeStatusToBrushConverter.");
        }
    }
}
