using System.Windows;
using At.Application.Controls.Authorization.ViewModels;
using GalaSoft.MvvmLight.Command;

namespace At.Application.Controls.Authorization
{
    /// <summary>Adds (no user given) or edits a user of the users administration; closes its window when saved or cancelled.</summary>
    public partial class EditUserControl
    {
        public EditUserControl(EmployeeMyView user)
        {
            InitializeComponent();
            DataContext = new EditUserWindowViewModel
            {
                User = user ?? new EmployeeMyView(),
                CloseCommand = new RelayCommand(() => Window.GetWindow(this)?.Close())
            };
        }
    }
}
