using System;
using System.Windows.Input;
using At.Application.Controls.Authorization.ViewModels;

namespace At.Application.Controls.Authorization.Commands
{
    /// <summary>Registration of a first supervisor: shows the licence key form of the LogInControlViewModel given as parameter.</summary>
    internal class RegisterCommand : ICommand
    {
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter)
        {
            if (parameter is LogInControlViewModel viewModel)
                viewModel.CurrentControl = AuthorizationControls.Licence;
        }
    }
}
