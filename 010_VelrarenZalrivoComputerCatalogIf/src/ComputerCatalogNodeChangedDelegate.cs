/*
 * Defines a void callback type whose handlers receive one ComputerCatalogNodeChangedArgs value and
 * return nothing.
 */
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.ComputerCatalog.Iface
{
    public delegate void ComputerCatalogNodeChangedDelegate(ComputerCatalogNodeChangedArgs computerCatalogChanged);
}
