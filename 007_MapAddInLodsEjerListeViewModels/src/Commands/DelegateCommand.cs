/*
 * Lets a view bind to a view-model action through ICommand; the parameter is ignored, and the
 * command can always run.
 */
using System;
using System.Windows.Input;

namespace Map.AddIn.LodsEjerListe.Commands
{
    /// <summary>
    /// A command that runs the given action; it can always execute.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action execute;

        public DelegateCommand(Action execute)
        {
            this.execute = execute;
        }

        /// <summary>
        /// The handlers are attached to CommandManager.RequerySuggested, which WPF raises itself;
        /// since CanExecute never changes, the re-query has no effect.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            execute();
        }
    }
}
