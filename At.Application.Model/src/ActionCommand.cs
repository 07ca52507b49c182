/*
 * Wraps a parameterless delegate as a WPF command that is always enabled, so views can bind
 * buttons or menu items straight to plain methods.
 */
using System;
using System.Windows.Input;

namespace At.Application.Model
{
    public class ActionCommand : ICommand
    {
        private readonly Action _action;

        /// <summary>
        /// The action is kept as given and runs once on every Execute call.
        /// </summary>
        public ActionCommand(Action action)
        {
            _action = action;
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Defines the method to be called when the command is invoked.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        public void Execute(object parameter)
        {
            // The command parameter is ignored.
            _action();
        }

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <returns>
        /// true if this command can be executed; otherwise, false.
        /// </returns>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        public bool CanExecute(object parameter)
        {
            // Always true, so bound controls are never disabled by this command.
            return true;
        }
    }
}
