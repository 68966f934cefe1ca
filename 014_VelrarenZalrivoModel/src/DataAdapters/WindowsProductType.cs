/*
 * Named integer codes for workstation, domain controller and server product types.
 */
namespace Velraren.Zalrivo.Model.DataAdapters
{
    public class WindowsProductType
    {
        public const int Workstation = 1;

        public const int DomainController = 2;

        public const int Server = 3;
    }
}
