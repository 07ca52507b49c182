/*
 * Builds a side menu from a MenuModel. It contains a header entry, whose collapsed state the
 * control exposes and forwards through MenuCollapsedChanged, one entry per model item, and a fixed
 * exit entry that logs out the current user and closes the main window. The control subscribes to
 * the model's visibility and enabled events and to each item command's CanExecuteChanged. Dispose
 * removes those handlers and disposes the menu item controls. A change in any item command's
 * executability re-evaluates whether the exit entry is enabled.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using At.Application.Core.Languages;
using At.Application.Core.Manager;
using At.Application.Model;
using At.Application.Model.Controls;
using GalaSoft.MvvmLight.Command;

namespace At.Application.Controls
{
    public partial class MenuControl : IDisposable
    {
        public MenuModel MenuModel { get; }

        public event VoidEventHandler MenuCollapsedChanged;

        private readonly MenuItemControl _headerMenu;

        public bool Collapsed
        {
            // Collapsed state lives only in the header entry; the setter goes through SetCollapsed
            // rather than the header's own property.
            get { return _headerMenu.Collapsed; }
            set { _headerMenu.SetCollapsed(value); }
        }

        public MenuControl(MenuModel menuModel, bool collapsed)
        {
            InitializeComponent();
            _headerMenu = new MenuItemControl(LanguageManager.Current.GetString("Menu_Header"), new BitmapImage(new Uri("/At.Application;component/Assets/Images/menu_24x24.png", UriKind.Relative)), collapsed) { IsHeaderMenu = true, Collapsed = collapsed };
            _headerMenu.CollapsedChanged += () => MenuCollapsedChanged?.Invoke();
            LayoutPlace.Children.Add(_headerMenu);

            MenuModel = menuModel;

            // With no model only the header is built: no items, no exit entry and no
            // subscriptions, which Dispose allows for by checking MenuModel for null.
            if (MenuModel == null)
                return;

            if (MenuModel.Items != null)
                foreach (MenuItemModel item in menuModel.Items)
                {
                    MenuItemControl menuItemControl = new MenuItemControl(item, collapsed);
                    // Spaces are stripped because an element Name must be a valid identifier;
                    // "User Settings" becomes "UserSettings".
                    string name = item.Name.Replace(" ", "");
                    menuItemControl.SetValue(NameProperty, name);
                    MenuPlace.Children.Add(menuItemControl);
                    if (item.Command != null)
                        item.Command.CanExecuteChanged += Command_CanExecuteChanged;
                }

            LayoutPlace.Visibility = MenuModel.IsVisibility ? Visibility.Visible : Visibility.Collapsed;
            LayoutPlace.IsEnabled = MenuModel.IsEnabled;

            MenuModel.VisibilityChange += MenuModel_VisibilityChange;
            MenuModel.EnabledChange += MenuModel_EnabledChange;

            // The exit entry goes in its own panel, which Command_CanExecuteChanged enables or
            // disables.
            MenuItemControl exitPlace = new MenuItemControl(new MenuItemModel(LanguageManager.Current.GetString("Button_Exit"), new RelayCommand(CloseApplication), "/At.Application;component/Assets/Images/new_exit_24x24 .png"), collapsed);
            exitPlace.ImagePlace.Width = 23;
            exitPlace.ImagePlace.Height = 23;
            ExitPanel.Children.Add(exitPlace);
        }

        public void Dispose()
        {
            if (MenuModel != null)
            {
                MenuModel.VisibilityChange -= MenuModel_VisibilityChange;
                MenuModel.EnabledChange -= MenuModel_EnabledChange;
                if (MenuModel.Items != null)
                    foreach (MenuItemModel item in MenuModel.Items)
                        if (item.Command != null)
                            item.Command.CanExecuteChanged -= Command_CanExecuteChanged;
            }

            foreach (object item in LayoutPlace.Children)
                (item as MenuItemControl)?.Dispose();

            foreach (object item in MenuPlace.Children)
                (item as MenuItemControl)?.Dispose();

            foreach (object item in ExitPanel.Children)
                (item as MenuItemControl)?.Dispose();

            // Only LayoutPlace is cleared; the item and exit panels keep their disposed children.
            LayoutPlace.Children.Clear();
        }

        // ReSharper disable once MemberCanBeMadeStatic.Local
        private void Command_CanExecuteChanged(object sender, EventArgs e)
        {
            // Work is posted to the synchronization context current on the thread raising the
            // event, and sender must be a RelayCommand. The exit panel's enabled state follows the
            // CanExecute result of whichever item command changed. Its text turns white when
            // enabled and uses DisabledBrush otherwise.
            SynchronizationContext.Current.Post(a =>
            {
                ExitPanel.IsEnabled = ((RelayCommand)sender).CanExecute(new object());
                int i = 0;
                foreach (object item in ExitPanel.Children)
                {
                    MenuItemControl exitPlace = item as MenuItemControl;
                    if (exitPlace != null)
                    {
                        i++;
                        exitPlace.TextBlockHeader.Foreground = ExitPanel.IsEnabled ? new SolidColorBrush(Colors.White) : System.Windows.Application.Current.Resources["DisabledBrush"] as SolidColorBrush;
                    }
                }
            }, null);
        }

        private void CloseApplication()
        {
            if (System.Windows.Application.Current.MainWindow != null)
            {
                // A logged-in user is logged out before the main window closes; with no main
                // window nothing happens.
                if (UserManager.Current.CurrentUser != null)
                    UserManager.Current.LogoutCurrentUser();
                System.Windows.Application.Current.MainWindow.Close();
            }
        }

        private void MenuModel_EnabledChange(MenuModel sender, bool isEnabled)
        {
            // Dispatcher.Invoke applies model changes raised from any thread on the control's
            // thread and waits for them to finish.
            Dispatcher.Invoke(new Action(() => LayoutPlace.IsEnabled = isEnabled));
        }

        private void MenuModel_VisibilityChange(MenuModel sender, bool isVisibility)
        {
            Dispatcher.Invoke(new Action(() => LayoutPlace.Visibility = isVisibility ? Visibility.Visible : Visibility.Collapsed));
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
        }
    }
}
