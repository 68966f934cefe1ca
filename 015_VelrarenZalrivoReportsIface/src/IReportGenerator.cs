/*
 * Contract for turning a stored report definition into a rendered file for a given format and
 * culture.
 */
using System.Globalization;

using Velraren.Zalrivo.Model;


namespace Velraren.Zalrivo.Reports.Iface
{
    public interface IReportGenerator
    {
        ReportFile GenerateReport(Report report, ReportFormat reportFormat, ReportsConfiguration reportsConfiguration, CultureInfo culture);
    }
}
