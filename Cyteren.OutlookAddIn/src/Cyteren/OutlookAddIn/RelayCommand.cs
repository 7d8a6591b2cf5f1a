using System;
using System.Windows.Input;

namespace Cyteren.OutlookAddIn
{
    /// <summary>
    /// A command that hands Execute and CanExecute to delegates; without a canExecute it can always run.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> m_execute;
        private readonly Predicate<object> m_canExecute;

        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            m_execute = execute;
            m_canExecute = canExecute;
        }

        /// <summary>
        /// Handed to WPF's CommandManager, which asks again on input and on InvalidateRequerySuggested.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return m_canExecute == null || m_canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            m_execute(parameter);
        }
    }
}
