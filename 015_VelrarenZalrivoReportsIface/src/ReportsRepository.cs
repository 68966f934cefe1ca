/*
 * Entity Framework repository for reports and report files. Every call opens a fresh
 * ZalrivoEntities context from the stored connection string and disposes it before returning.
 * Queries materialize their results before disposal, so callers get objects that no longer depend
 * on the context. AddReportFile persists an entity whose change tracker marks it Added by applying
 * those recorded changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Velraren.Zalrivo.Model;

using log4net;


namespace Velraren.Zalrivo.Reports.Iface
{
    public class ReportsRepository : IReportsRepository
    {
        #region Private Fields

        private readonly string _databaseConnection;
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Constructors

        public ReportsRepository(string databaseConnection)
        {
            _databaseConnection = databaseConnection;
        }

        #endregion

        #region IReportsRepository Implementation

        public IEnumerable<Report> GetReports()
        {
            using (var db = new ZalrivoEntities(_databaseConnection))
            {
                // ToList runs the query while the context is still open, because a deferred query
                // would fail once the context is disposed.
                return db.Reports.ToList();
            }
        }

        public Report GetReportById(Guid reportId)
        {
            // An empty id is only logged, and the query still runs.
            if (reportId == Guid.Empty)
            {
                _log.Warn("Attempt to retrieve report with emtpy Id");
            }

            var db = new ZalrivoEntities(_databaseConnection);
            try
            {
                // SingleOrDefault returns null when no report matches and throws if more than one
                // does.
                return db.Reports.SingleOrDefault(x => x.ReportId == reportId);
            }
            finally
            {
                if (db != null)
                {
                    ((IDisposable)db).Dispose();
                }
            }
        }

        public Report GetReportByName(string reportName)
        {
            // A null or empty name is only logged, and the lookup still runs with it.
            if (String.IsNullOrEmpty(reportName))
            {
                _log.Warn("Attempt to retrieve report with emtpy name");
            }

            var db = new ZalrivoEntities(_databaseConnection);
            try
            {
                return db.Reports.SingleOrDefault(x => x.Name == reportName);
            }
            finally
            {
                if (db != null)
                {
                    ((IDisposable)db).Dispose();
                }
            }
        }

        public IEnumerable<ReportFile> GetReportFiles()
        {
            using (var db = new ZalrivoEntities(_databaseConnection))
            {
                // Job and Report are eagerly loaded because the context is disposed before callers
                // read these navigation properties.
                return db.ReportFiles
                    .Include("Job")
                    .Include("Report")
                    .ToList();
            }
        }

        public bool AddReportFile(ReportFile reportFile)
        {
            if (reportFile == null)
            {
                throw new ArgumentNullException("reportFile");
            }

            // Only new entities are accepted, since ApplyChanges uses the tracked state to decide
            // to insert.
            if (reportFile.ChangeTracker.State != ObjectState.Added)
            {
                throw new ArgumentException("reportFile is not in Added state");
            }

            // An empty id is replaced so the inserted row gets a unique key.
            if (reportFile.ReportFileId == Guid.Empty)
            {
                reportFile.ReportFileId = Guid.NewGuid();
            }
            // The argument errors above reach the caller, but any failure while saving is logged
            // and returned as false.
            try
            {
                using (var db = new ZalrivoEntities(_databaseConnection))
                {
                    db.ReportFiles.ApplyChanges(reportFile);
                    db.SaveChanges();
                }
                return true;
            }
            catch (Exception e)
            {
                _log.Error("Error while adding new report file", e);
                return false;
            }
        }

        #endregion
    }
}
