/*
 * Reads and writes Report and ReportFile entities through the ZalrivoEntities context, built from
 * the entity connection string that AbstractDatabase holds. Most methods create a context per call
 * and dispose it before returning, so their results are fully loaded first. The two methods that
 * take an IContextTransaction go through DataContextWrapper instead, and DeleteReport saves only
 * when the wrapper created its own context.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using Velraren.Zalrivo.Model;
using Velraren.Zalrivo.Util;
using log4net;
using TransactionScope = System.Transactions.TransactionScope;
using Velraren.Zalrivo.Reports.Iface;
using Velraren.LinqExtensions;

namespace Velraren.Zalrivo.Service.Database
{
    public class ReportsRepository : AbstractDatabase, IReportsRepository
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public ReportsRepository(string entityConnectionString,
                                 string rawConnectionString, 
                                 ISpecificDatabase specificDatabase)
            : base(entityConnectionString, rawConnectionString, specificDatabase)
        { 
        }

        public IEnumerable<Report> GetReports()
        {
            // ToList runs the query before the context is disposed; a deferred query returned here
            // would fail when enumerated.
            using (var db = new ZalrivoEntities( _entityConnectionString ))
                return db.Reports.ToList();
        }

        public Report GetReportById(Guid reportId)
        {
            // An empty id is only logged, and the query still runs.
            if( reportId == Guid.Empty )
                _log.Warn( "Attempt to retrieve report with emtpy Id" );
            // The try/finally disposes the context the way a using block would. SingleOrDefault
            // returns null when no report matches and throws when more than one does.
            ZalrivoEntities db = new ZalrivoEntities(_entityConnectionString);
            {
                try
                {
                    return db.Reports.SingleOrDefault( x => x.ReportId == reportId );
                }
                finally
                {
                    if( db != null ) db.Dispose();
                }
            }
        }

        public Report GetReportByName( string reportName )
        {
            // A null or empty name is only logged, and the query still runs.
            if    ( String.IsNullOrEmpty( reportName ) )
                _log.Warn( "Attempt to retrieve report with emtpy name" );
            ZalrivoEntities db = new ZalrivoEntities(_entityConnectionString);
            {
                try
                {
                    return db.Reports.SingleOrDefault(x => x.Name == reportName);
                }
                finally
                {
                    if( db != null ) db.Dispose();
                }
            }
        }

        public IEnumerable<ReportFile> GetReportFiles()
        {
            // Job and Report are loaded eagerly because the context is gone before callers touch
            // them.
            using (var db = new ZalrivoEntities( _entityConnectionString ))
                return db.ReportFiles.Include("Job").Include("Report").ToList();
        }

        /// <summary>
        /// Accepts only entities marked Added and replaces an empty ReportFileId with a new Guid
        /// before saving. A failure while applying or saving is logged and returns false instead of
        /// throwing, but the argument checks above still throw.
        /// </summary>
        public bool AddReportFile( ReportFile reportFile )
        {
            if( reportFile == null )
                throw new ArgumentNullException( "reportFile" );
            if( reportFile.ChangeTracker.State != ObjectState.Added )
                throw new ArgumentException( "reportFile is not in Added state");
            if (reportFile.ReportFileId == Guid.Empty)
            {
                reportFile.ReportFileId = Guid.NewGuid();
            }
            try
            {
                using( var db = new ZalrivoEntities( _entityConnectionString ) )
                {
                    db.ReportFiles.ApplyChanges(reportFile);
                    db.SaveChanges();
                }
                return true;
            }
            catch( Exception ex )
            {
                _log.Error( "Error while adding new report file", ex );
                return false;
            }
        }

        /// <summary>
        /// Updates the report with reportId, or inserts a new one with that id, copying every given
        /// field onto it before saving.
        /// </summary>
        public void SaveReportType(Guid reportId, string displayName, string name, string description, string template, TimeSpan lifetime, string dataSourceKey)
        {
            ZalrivoEntities db = new ZalrivoEntities(_entityConnectionString);
            {
                try
                {
                    Report report = db.Reports.SingleOrDefault(x => x.ReportId == reportId);
                    if (report == null)
                    {
                        report = new Report { ReportId = reportId };
                        db.Reports.AddObject(report);

                    }
                    report.DisplayName = displayName;
                    report.Name = name;
                    report.Description = description;
                    report.TemplatePath = template;
                    report.Lifetime = lifetime;
                    report.DataSourceKey = dataSourceKey;

                    db.Reports.ApplyChanges(report);
                    db.SaveChanges();
                }
                finally
                {
                    if (db != null) db.Dispose(); 
                }
            }
        }

        /// <summary>
        /// Loads the report together with its ReportFiles through a DataContextWrapper built from
        /// tx, which may be null.
        /// </summary>
        public Report GetReportByIdWithFiles(Guid reportId, IContextTransaction tx = null)
        {
            var dcw = new DataContextWrapper(_entityConnectionString, tx);
            {
                try
                {
                    return dcw.DataContext.Reports.Include("ReportFiles").Where(x => x.ReportId == reportId).SingleOrDefault();
                }
                finally
                {
                    if (dcw != null) dcw.Dispose();
                }
            }
        }

        public void DeleteReport(Report report, IContextTransaction tx = null)
        {
            // report.Name is read here, so report must not be null.
            _log.DebugFormat("Deleting report {0}.", report.Name);
            using (var dcw = new DataContextWrapper(_entityConnectionString, tx))
            {
                ObjectStateEntry entry;
                // A report the context doesn't track yet is attached first, because LoadProperty
                // and DeleteObject need a tracked entity.
                if (!dcw.DataContext.ObjectStateManager.TryGetObjectStateEntry(report, out entry))
                    dcw.DataContext.Reports.Attach(report);
                dcw.DataContext.LoadProperty(report, x => x.ReportFiles);
                // ToArray takes a copy because deleting a file also removes it from
                // report.ReportFiles during the loop.
                foreach (var file in report.ReportFiles.ToArray())
                {
                    dcw.DataContext.DeleteObject(file);
                }
                dcw.DataContext.DeleteObject(report);
                // Changes are saved here only when the wrapper created its own context; otherwise
                // the deletions stay pending in that context unsaved.
                if (dcw.CreatedNew)
                {
                    dcw.DataContext.SaveChanges();
                }
            }
        }
    }
}
