/*
 * Shows one menu entry, with an icon and header text, and builds its sub-entries recursively from
 * a MenuItemModel. Every instance subscribes to the static IsSelected event and broadcasts through
 * it when clicked or when collapsed from outside, so all other entries react together: selecting
 * an ordinary entry clears the others' highlight, and a header entry's collapsed state is copied
 * to all of them. Enabled state and colors follow CanExecute of the model's command. Because the
 * event is static, each instance stays subscribed until Dispose is called.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using At.Application.Manager;
using At.Application.Model;
using At.Application.Settings;

namespace At.Application.Controls
{
    /// <summary>
    /// Interaction logic for MenuItemControl.xaml
    /// </summary>
    public partial class MenuItemControl : Grid, IDisposable
    {
        public delegate void SelectedChangeDelegate(MenuItemControl frameEditControl);

        /// <summary>
        /// Static, so one click notifies every live instance, including those in other menus.
        /// </summary>
        public static event SelectedChangeDelegate IsSelected;

        private MenuItemModel _menuItemModel;

        public bool IsHeaderMenu { get; set; }

        public event VoidEventHandler CollapsedChanged;

        /// <summary>
        /// Collapsed means the header text is hidden; the setter raises CollapsedChanged even when
        /// the value does not change.
        /// </summary>
        public bool Collapsed
        {
            get { return TextBlockHeader.Visibility == Visibility.Collapsed; }
            set
            {
                TextBlockHeader.Visibility = value ? Visibility.Collapsed : Visibility.Visible;

                CollapsedChanged?.Invoke();
            }
        }

        /// <summary>
        /// Chains to the header-and-image constructor first, so the null check below runs only
        /// after that constructor has finished; the icon string is used as a relative URI as given.
        /// </summary>
        public MenuItemControl(MenuItemModel menuItemModel, bool collapsed) :
            this(
                menuItemModel?.Name,
                menuItemModel?.IconUri == null ? null : new BitmapImage(new Uri(menuItemModel.IconUri, UriKind.Relative)),
                collapsed
            )
        {
            if (menuItemModel == null)
                throw new ArgumentNullException(nameof(menuItemModel));

            _menuItemModel = menuItemModel;
            // A preselected model is handled like a click. IsHeaderMenu is still false inside the
            // constructor, so the entry is highlighted, its command is executed and the selection
            // is broadcast.
            if (_menuItemModel.IsSelected)
            {
                MenuItemControl_OnMouseLeftButtonDown(this, null);
            }

            if (_menuItemModel.Command != null)
            {
                _menuItemModel.Command.CanExecuteChanged += Command_CanExecuteChanged;

                // Syncs the enabled state and colors once, before any CanExecuteChanged arrives.
                Command_CanExecuteChanged(null, null);
            }

            if (_menuItemModel.SubItems != null)
            {
                // Sub-entries are built with the same collapsed flag, and each one subscribes to
                // IsSelected on its own.
                foreach (var item in _menuItemModel.SubItems)
                {
                    SubItemPlace.Children.Add(
                        new MenuItemControl(item, collapsed)
                    );
                }
            }
        }

        public MenuItemControl(string header, ImageSource imageSource, bool collapsed)
        {
            this.InitializeComponent();
            this.ImagePlace.Source = imageSource;
            this.TextBlockHeader.Text = header;
            this.TextBlockHeader.Visibility = collapsed == true ? Visibility.Collapsed : Visibility.Visible;

            IsSelected += MenuItemControl_IsSelected;
        }

        /// <summary>
        /// Only header entries accept this; the broadcast then copies the new collapsed state to
        /// every other entry.
        /// </summary>
        public void SetCollapsed(bool val)
        {
            if (!IsHeaderMenu)
                return;

            this.Collapsed = val;

            OnIsSelected(this);
        }

        public void Dispose()
        {
            IsSelected -= MenuItemControl_IsSelected;

            if (_menuItemModel?.Command != null)
            {
                _menuItemModel.Command.CanExecuteChanged -= Command_CanExecuteChanged;
            }
        }

        private static void OnIsSelected(MenuItemControl frameeditcontrol)
        {
            IsSelected?.Invoke(frameeditcontrol);
        }

        private void Command_CanExecuteChanged(object sender, EventArgs e)
        {
            this.IsEnabled = _menuItemModel.Command.CanExecute(null);

            SetBecground();
        }

        private void MenuItemControl_IsSelected(MenuItemControl frameEditControl)
        {
            // An entry ignores its own broadcast.
            if (Equals(frameEditControl, this))
                return;

            if (frameEditControl.IsHeaderMenu)
            {
                this.Collapsed = frameEditControl.Collapsed;
            }
            else
            {
                HederBackground.Background = new SolidColorBrush(Colors.Transparent);
            }
        }

        private void MenuItemControl_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (IsHeaderMenu)
            {
                this.Collapsed = !this.Collapsed;
            }
            else
            {
                HederBackground.Background = System.Windows.Application.Current.Resources["ActivColorBrush"] as SolidColorBrush;

                _menuItemModel.IsSelected = true;

                _menuItemModel.Command?.Execute(null);
            }

            OnIsSelected(this);
        }

        /// <summary>
        /// Recolors only a background that is a SolidColorBrush and not transparent, that is, the
        /// highlighted entry. A disabled entry gets DisabledBrush, and its text is greyed unless
        /// the model is selected; an enabled entry returns to ActivColorBrush with white text.
        /// </summary>
        private void SetBecground()
        {
            var background = this.HederBackground.Background as SolidColorBrush;

            if (!this.IsEnabled)
            {
                if (background != null)
                {
                    var color = background.Color;
                    if (!Colors.Transparent.Equals(color))
                    {
                        this.HederBackground.Background = System.Windows.Application.Current.Resources["DisabledBrush"] as SolidColorBrush;
                    }
                }

                if (!_menuItemModel.IsSelected)
                {
                    this.TextBlockHeader.Foreground = System.Windows.Application.Current.Resources["DisabledBrush"] as SolidColorBrush;
                }
            }
            else
            {
                if (background != null)
                {
                    var color = background.Color;
                    if (!Colors.Transparent.Equals(color))
                    {
                        this.HederBackground.Background = System.Windows.Application.Current.Resources["ActivColorBrush"] as SolidColorBrush;
                    }
                }

                this.TextBlockHeader.Foreground = new SolidColorBrush(Colors.White);
            }
        }
    }
}
