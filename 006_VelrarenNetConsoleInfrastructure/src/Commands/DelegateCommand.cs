using System;

namespace Velraren.Net.Console.Infrastructure.Commands
{
    /// <summary>
    /// A command made of delegates. Without a canExecute delegate the command can always run.
    /// </summary>
    public class DelegateCommand<T> : Command<T>
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public DelegateCommand(Action<T> execute)
            : this(execute, null)
        {
        }

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            // A null action fails here, when the command is built, instead of on first use.
            if (execute == null)
                throw new ArgumentNullException("execute");

            _execute = execute;
            _canExecute = canExecute;
        }

        public override bool CanExecute(T parameter)
        {
            // Without a predicate the command is enabled for every parameter, including null.
            return _canExecute == null || _canExecute(parameter);
        }

        public override void Execute(T parameter)
        {
            _execute(parameter);
        }
    }
}
