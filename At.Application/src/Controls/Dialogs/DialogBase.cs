/*
 * Hosts a caller-supplied user control in a modal window owned by the main window, and records
 * which button closed it. A fixed OK, Yes, No or Cancel handler records a MessageBoxResult, and a
 * button generated from text records a zero-based ResultIndex. Subclasses pass their content
 * control to the internal constructor and then set which fixed buttons are visible. The public
 * constructor instead fills the button panel with generated buttons. The static DialogIsOpen event
 * is raised with true when a dialog is constructed and with false when one of these button
 * handlers closes it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace At.Application.Controls.Dialogs
{
    public partial class DialogBase
    {
        /// <summary>
        /// Static, so one subscriber hears about every dialog instance; the true notification comes
        /// from construction, before ShowDialog is called, not from the window appearing.
        /// </summary>
        public static event Action<bool> DialogIsOpen;

        public UIElement Control { get; }
        public MessageBoxResult Result { get; protected set; }
        /// <summary>
        /// Stays -1 unless a generated button is clicked; buttons built from {"Save", "Discard"}
        /// get tags 0 and 1, so clicking Discard yields 1.
        /// </summary>
        public int ResultIndex { get; protected set; } = -1;

        public DialogBase(UserControl control, IEnumerable<string> buttonsText)
            : this(control)
        {
            // Removes everything the initialized panel held, then adds one button per text in
            // enumeration order.
            ButtonsPanel.Children.Clear();
            CreateButtons(buttonsText);
        }

        public void SetTitle(string title)
        {
            // A null or empty title collapses both the title text and its border instead of
            // showing an empty header.
            if (string.IsNullOrEmpty(title))
            {
                TitleText.Visibility = Visibility.Collapsed;
                TitleBorder.Visibility = Visibility.Collapsed;
                return;
            }

            Title = TitleText.Text = title;
        }

        internal DialogBase(UserControl control)
        {
            // The content control is required because it is stored in Control and added to the
            // content grid below.
            if (control == null)
                throw new ArgumentNullException("control");

            // Setting Owner keeps the dialog above the main window.
            Owner = System.Windows.Application.Current.MainWindow;
            control.Background = new SolidColorBrush(Colors.Transparent);

            Control = control;

            // ContentGrid exists only after InitializeComponent, so the control is added after
            // this call.
            InitializeComponent();

            ContentGrid.Children.Add(control);

            OnDialogOpen(true);
        }

        private void CreateButtons(IEnumerable<string> buttonsText)
        {
            int i = 0;
            foreach (string text in buttonsText)
            {
                RadButton button = new RadButton
                                    {
                                        Content = text,
                                        Name = $"Button{i}",
                                        Tag = i,
                                        FontSize = 12,
                                        MinWidth = 120
                                    };
                button.SetResourceReference(StyleProperty, "OrangeButton");
                button.Click += delegate(object sender, RoutedEventArgs args)
                                    {
                                        Button senderButton = sender as Button;
                                        if (senderButton != null)
                                        {
                                            // Tag holds the loop index set at creation, so each
                                            // handler reads its own button's index rather than the
                                            // shared counter.
                                            ResultIndex = (int)senderButton.Tag;
                                            DialogResult = true;
                                        }

                                        OnDialogOpen(false);
                                        Close();
                                    };
                ButtonsPanel.Children.Add(button);
                ++i;
            }
        }

        private void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.Cancel;
            DialogResult = false;
            OnDialogOpen(false);
            Close();
        }

        // ReSharper disable once UnusedParameter.Local
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Marking every key press handled stops it from routing further, so no later handler
            // receives it.
            e.Handled = true;
        }

        private void OnNoButtonClick(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.No;
            DialogResult = false;
            OnDialogOpen(false);
            Close();
        }

        // ReSharper disable once UnusedParameter.Local
        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            // OK and Yes set DialogResult to true and No and Cancel set it to false, which is what
            // ShowDialog returns to the caller.
            Result = MessageBoxResult.OK;
            DialogResult = true;
            OnDialogOpen(false);
            Close();
        }

        // ReSharper disable once UnusedParameter.Local
        private void OnYesClick(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.Yes;
            DialogResult = true;
            OnDialogOpen(false);
            Close();
        }

        private void OnDialogOpen(bool isOpen)
        {
            DialogIsOpen?.Invoke(isOpen);
        }
    }
}
