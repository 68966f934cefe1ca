/*
 * Maps a NodeStatusEnum to an icon bitmap for one-way bindings, using four relative image paths
 * for the red, green, amber and unknown statuses. Input that is not that enum yields
 * DependencyProperty.UnsetValue, and an enum value outside those four throws.
 */
using Velraren.Zalrivo.Model;
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Velraren.Net.Console.Resources.Converters
{
    /// <summary>
    /// Convert NodeStatusEnum to BitmapImage
    /// </summary>
    public class NodeStatusToImageSourceConverter : IValueConverter
    {
        /// <summary>
        /// Only the Uris are cached, and each conversion builds a new BitmapImage from one of them.
        /// </summary>
        private static readonly Uri RED = new Uri("/Resources/Images/ikon72_unsecured.png", UriKind.RelativeOrAbsolute);
        private static readonly Uri GREEN = new Uri("/Resources/Images/ikon72_secured.png", UriKind.RelativeOrAbsolute);
        private static readonly Uri AMBER = new Uri("/Resources/Images/ikon72_risk.png", UriKind.RelativeOrAbsolute);
        private static readonly Uri GRAY = new Uri("/Resources/Images/ikon72_unknown.png", UriKind.RelativeOrAbsolute);

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or a value that is not a NodeStatusEnum fails the as-cast and falls through to
            // UnsetValue below.
            NodeStatusEnum? nodeStatus = value as NodeStatusEnum?;

            if (nodeStatus != null)
            {
                switch (nodeStatus.Value)
                {
                    case NodeStatusEnum.NodeRed:
                        // A new BitmapImage per call means two bindings to the same status get
                        // separate image objects.
                        return new BitmapImage(RED);

                    case NodeStatusEnum.NodeGreen:
                        return new BitmapImage(GREEN);

                    case NodeStatusEnum.NodeAmber:
                        return new BitmapImage(AMBER);

                    case NodeStatusEnum.Unknown:
                        return new BitmapImage(GRAY);

                    default:
                        // An integer cast to NodeStatusEnum that matches none of the four cases
                        // lands here.
                        throw new ArgumentOutOfRangeException("unknown NodeStatusEnum: " + nodeStatus.Value);
                }
            }

            // UnsetValue makes the binding use its FallbackValue if one is set.
            return DependencyProperty.UnsetValue;
        }

        /// <summary>
        /// Two-way binding is not supported.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("TwoWay binding is now supported with NodeStatusToImageSourceConverter.");
        }
    }
}
