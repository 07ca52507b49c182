using System.Windows;
using At.Application.Controls.Authorization.ViewModels;
using GalaSoft.MvvmLight.Command;

namespace At.Application.Controls.Authorization
{
    /// <summary>Adds a user of the users administration (one with no id) or edits one (with an id); closes its window when saved or cancelled.</summary>
    public partial class EditUserControl
    {
        public EditUserControl(EmployeeMyView user)
        {
            InitializeComponent();
            DataContext = new EditUserWindowViewModel
            {
                User = user,
                CloseCommand = new RelayCommand(() => Window.GetWindow(this)?.Close())
            };
        }
    }
}
