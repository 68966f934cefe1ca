using System;
using System.Windows.Input;

namespace Velraren.Net.Console.Infrastructure.Commands
{
    /// <summary>
    /// Base of the typed commands: the command parameter reaches CanExecute and Execute as T.
    /// </summary>
    public abstract class Command<T> : ICommand
    {
        public event EventHandler CanExecuteChanged;

        public abstract bool CanExecute(T parameter);

        public abstract void Execute(T parameter);

        /// <summary>
        /// Tells the bound controls to ask CanExecute again.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            var handler = CanExecuteChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute(ToParameter(parameter));
        }

        void ICommand.Execute(object parameter)
        {
            Execute(ToParameter(parameter));
        }

        private static T ToParameter(object parameter)
        {
            // A missing parameter becomes default(T), so value types get their zero rather than
            // failing the cast.
            return parameter == null ? default(T) : (T)parameter;
        }
    }
}
