/*
 * Command that can always run and only raises Cancelled; CanExecuteChanged drops subscribers since
 * the answer never changes.
 */
using System;
using System.Windows.Input;

namespace At.Application.Controls.Authorization.Commands
{
    internal class CancelCommand : ICommand
    {
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public event EventHandler Cancelled;

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => Cancelled?.Invoke(this, EventArgs.Empty);
    }
}
