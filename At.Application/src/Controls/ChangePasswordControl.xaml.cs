/*
 * Hosts the change-password view, applies the dark theme to it on construction, and exposes the
 * close command of the view model held in the view's DataContext.
 */
using System;
using System.Windows;
using At.Application.Controls.Authorization.ViewModels;
using GalaSoft.MvvmLight.Command;

namespace At.Application.Controls
{
    /// <summary>
    /// Interaction logic for ChangePasswordControl.xaml
    /// </summary>
    public partial class ChangePasswordControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Both accessors cast the view's DataContext, so it must already be a
        /// ChangePasswordWindowViewModel; any other type throws InvalidCastException.
        /// </summary>
        public RelayCommand CloseCommand
        {
            get { return ((ChangePasswordWindowViewModel)ChangePasswordView.DataContext).CloseCommand; }
            set { ((ChangePasswordWindowViewModel)ChangePasswordView.DataContext).CloseCommand = value; }
        }

        public ChangePasswordControl()
        {
            this.InitializeComponent();

            Manager.ThemesManager.ApplyTheme(ChangePasswordView, new Model.Themes.Theme(Model.Themes.ThemesTypes.Dark, Core.Languages.LanguageManager.Current.GetString("DarkTheme", false), new Uri("/At.Application;component/Assets/DarkTheme.xaml", UriKind.Relative)));
        }
    }
}
