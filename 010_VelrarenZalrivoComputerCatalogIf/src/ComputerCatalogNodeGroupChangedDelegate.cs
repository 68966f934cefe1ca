/*
 * Defines a void callback type taking one ComputerCatalogNodeGroupChangedEventArgs value, shaped
 * like the node delegate but with the group argument type.
 */
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.ComputerCatalog.Iface
{
    public delegate void ComputerCatalogNodeGroupChangedDelegate(ComputerCatalogNodeGroupChangedEventArgs computerCatalogChanged);
}
