/*
 * Wraps an action and an optional predicate as a WPF ICommand, passing each the command parameter
 * unchanged.
 */
using System;
using System.Windows.Input;

namespace EvmeVik.Revit.WPFStyles.Base
{
    /// <summary>
    /// A command that runs a delegate. CanExecuteChanged is raised only when the owner calls
    /// OnCanExecuteChanged.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        public RelayCommand(Action<object> execute) : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // A null action throws here, so Execute needs no null check.
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // Without a predicate the command is always enabled.
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        public void OnCanExecuteChanged()
        {
            // Bound controls re-read CanExecute only on this event, so skipping the call leaves
            // them stale.
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
