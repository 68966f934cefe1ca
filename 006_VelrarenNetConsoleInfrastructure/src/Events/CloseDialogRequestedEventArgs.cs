using System;

namespace Velraren.Net.Console.Infrastructure.Events
{
    /// <summary>
    /// Carries the result that the dialog closes with; null closes it without a result.
    /// </summary>
    public class CloseDialogRequestedEventArgs : EventArgs
    {
        public bool? DialogResult { get; private set; }

        public CloseDialogRequestedEventArgs(bool? dialogResult)
        {
            DialogResult = dialogResult;
        }
    }
}
