using Velraren.Zalrivo.Util;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Admin.ViewModels
{
    /// <summary>
    /// Kontajner pre filtrovanie login audit trail zaznamov
    /// </summary>
    public class LoginAuditTrailFilter : Filter<LoginAuditTrail>
    {
        /// <summary>
        /// Filtrovanie noveho zoznamu podla zadaneho mena
        /// </summary>
        /// <param name="auditTrail">Položka nad ktorou sa robí filter</param>
        /// <param name="name">Meno</param>
        /// <param name="caseSensitive">Príznak case sensitive</param>
        /// <returns>True, ak daná položka vyhovuje filtru</returns>
        public bool ByName(LoginAuditTrail auditTrail, string name, bool caseSensitive)
        {
            // Matching is delegated to the inherited pattern search on the user name.
            return BySearchPattern(auditTrail, name, caseSensitive, target => target.UserName);
        }

        public bool BySuccess(LoginAuditTrail auditTrail, bool? success)
        {
            // A null flag means no success criterion, so every record passes.
            if (success == null)
            {
                return true;
            }

            return auditTrail.Success == success.Value;
        }
    }
}
