/*
 * Value converter that turns a collection of all nodes into a new collection holding only the
 * nodes whose OwnerGroupId equals the NodeGroupId of the bound NodeGroup. It derives from
 * FrameworkElement so that NodeGroup can be a dependency property set by binding.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Velraren.Zalrivo.Util;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Network.Views
{
	public class NodesGrouperConverter : FrameworkElement, IValueConverter
	{

		public static readonly DependencyProperty NodeGroupProperty = DependencyProperty.Register("NodeGroup", typeof(NodeGroup), typeof(NodesGrouperConverter), null);
		public NodeGroup NodeGroup
		{
			get { return (NodeGroup)GetValue(NodeGroupProperty); }
			set { SetValue(NodeGroupProperty, value); }
		}
		
		public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var allNodes = value as ObservableCollection<Node>;
			// Returns null rather than an empty collection when the value is not an
			// ObservableCollection<Node> or no group is set.
			if (allNodes != null && NodeGroup != null)
				return allNodes.Where(node => node.OwnerGroupId == NodeGroup.NodeGroupId).ToObservableCollection();
			return null;
		}

		public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Conversion runs one way only.
			throw new System.NotSupportedException();
		}
	}
}
