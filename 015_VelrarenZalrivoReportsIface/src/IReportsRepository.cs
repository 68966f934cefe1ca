/*
 * Read access to report definitions and generated report files, plus adding a file record, where
 * AddReportFile signals failure through its bool.
 */
using System;
using System.Collections.Generic;

using Velraren.Zalrivo.Model;


namespace Velraren.Zalrivo.Reports.Iface
{
    public interface IReportsRepository
    {
        IEnumerable<Report> GetReports();

        Report GetReportById(Guid reportId);
        
        Report GetReportByName(string reportName);
        
        IEnumerable<ReportFile> GetReportFiles();

        bool AddReportFile(ReportFile reportFile);

    }
}
