/*
 * Contract for fetching the ordered help steps of a named help class.
 */
using System.Collections.Generic;
using Velraren.Zalrivo.Model;

namespace Velraren.Zalrivo.Management.Iface
{
    public interface IHelpRepository
    {
        IEnumerable<HelpStep> GetHelpSteps(string helpClass);
    }
}
