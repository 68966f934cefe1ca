/*
 * Holds string constants for a vendor name and task families; most are "@L" codes, while the
 * system internal family is plain text.
 */
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Management.Iface
{
    public sealed class TaskStaticData
    {
        public const string VelrarenSoftware = "@L0987";
        public const string ScanFamily = "@L1010";
        public const string MaintainanceFamily = "@L1007";
        public const string ComputerCatalogFamily = "@L1006";
        public const string DeploymentFamily = "@L1012";
        public const string ReportsFamily = "@L1100";
        public const string SystemInternalFamily = "System internal";
    }
}
