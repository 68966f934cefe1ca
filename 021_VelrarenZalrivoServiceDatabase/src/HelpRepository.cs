/*
 * Reads and installs help steps stored in the entity model. GetHelpSteps returns the steps of one
 * help class sorted by Order, and on any query failure it logs the error and returns null instead
 * of throwing. InstallHelpStep adds a step only when its key is not yet present, using a context
 * from DataContextWrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velraren.Zalrivo.Model;
using log4net;

namespace Velraren.Zalrivo.Service.Database
{
    public class HelpRepository : IHelpRepository
    {
        private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private readonly string _connectionString;
        
        public HelpRepository(string connectionString)
        {
            _connectionString = connectionString;
        }

        public System.Collections.Generic.IEnumerable<HelpStep> GetHelpSteps(string helpClass)
        {
            if (string.IsNullOrEmpty(helpClass))
            {
                // An empty string is rejected the same way as null.
                throw new ArgumentNullException("helpClass");
            }

            try {
                using (var ctx = new ZalrivoEntities(_connectionString)) {
                    var helpSteps = from h in ctx.HelpSteps where h.Class == helpClass orderby h.Order select h;

                    // ToList runs the query while the context is still open; an unevaluated query
                    // would fail once the using block disposes the context.
                    return helpSteps.ToList();
                }
            } catch (Exception e) {
                _log.Error("Error while returning help steps from class " + helpClass, e);
                return null;
            }
        }

        public void InstallHelpStep(Guid helpStepKey, string helpText, short order, string helpClass, string control, IContextTransaction txn)
        {
            using (var db = new DataContextWrapper(_connectionString, txn)) {
                var exists = from s in db.DataContext.HelpSteps where s.HelpStepId == helpStepKey select s;

                // An existing key leaves the stored step as it is, even when the text, order or
                // control differ.
                if (exists.Count() == 0) {
                    db.DataContext.HelpSteps.AddObject(new HelpStep()
                        {
                            HelpStepId = helpStepKey,
                            Class = helpClass,
                            ControlName = control,
                            Message = helpText,
                            Order = order
                        });
                }
            }
        }
    }
}
