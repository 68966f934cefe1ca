/*
 * Reports section of the configuration with two settable directories. The templates directory is
 * relative, and StiReportGenerator resolves it against the process's current directory.
 */
using Velraren.Zalrivo.Management.Iface;
using Velraren.Zalrivo.Util;


namespace Velraren.Zalrivo.Reports.Iface
{
    [ConfigurationClass("Reports")]
    public class ReportsConfiguration : AbstractConfiguration
    {
        [ConfigurationItem("Reports directory")]
        public string ReportsDirectory = Velraren.Net.Util.ProductPaths.Instance.ProgramData + @"Reports\";

        [ConfigurationItem("Reports templates directory")]
        public string ReportsTemplatesDirectory = @"templates\";
    }
}
