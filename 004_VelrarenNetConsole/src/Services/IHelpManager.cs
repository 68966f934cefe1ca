/*
 * Defines the contract for conditionally showing, showing, and hiding help built from help steps.
 */
namespace Velraren.Net.Console.Services {
    using System.Collections.Generic;

    public interface IHelpManager {
        void TryShowHelp(IEnumerable<Velraren.Zalrivo.Model.HelpStep> helpSteps);
        void ShowHelp();
        void HideHelp();
    }
}
