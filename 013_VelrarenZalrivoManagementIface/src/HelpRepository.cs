/*
 * Loads the help steps for one help class from the Zalrivo database, sorted by their Order value.
 * Each call opens and disposes its own context from the stored connection string. A database
 * failure is logged and returned as null rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velraren.Zalrivo.Model;
using System.Data.Entity.SqlServer;
using log4net;
using System.Reflection;
using Velraren.Zalrivo.Util;

namespace Velraren.Zalrivo.Management.Iface
{
    public class HelpRepository : IHelpRepository
    {
        private readonly string _connectionString;

        public HelpRepository(string connectionString)
        {
            _connectionString = connectionString;
        }

        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// A null or empty class name throws before any database work; callers must also handle a
        /// null result, which means a load error and is not the same as an empty list.
        /// </summary>
        public IEnumerable<HelpStep> GetHelpSteps(string helpClass)
        {
            if (string.IsNullOrEmpty(helpClass))
                throw new ArgumentNullException("helpClass");

            try
            {
                using (var context = new ZalrivoEntities(_connectionString))
                {
                    var steps = from h in context.HelpSteps where h.Class == helpClass orderby h.Order select h;
                    // Materialised before the using block ends, because deferred enumeration would
                    // run against a disposed context.
                    return steps.ToList();
                }
            }
            catch(Exception ex)
            {
                _log.Error("Error while returning help steps from class " + helpClass, ex);
                return null;
            }
        }
    }
}
