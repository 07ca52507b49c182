/*
 * Log viewer whose grid is bound to a LogsViewModel it creates itself. It adds Ctrl+C copying of
 * the selected log entries to the clipboard.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using At.Application.ViewModel.Logs;

namespace At.Application.Controls
{
    // ReSharper disable once RedundantExtendsListEntry
    public partial class LogsViewControl : UserControl
    {
        public object UiHelper { get; private set; }

        /// <summary>
        /// The view model lives in GridLayout's DataContext, so the XAML bindings under that grid
        /// see it.
        /// </summary>
        internal LogsViewModel ViewModel
        {
            get { return GridLayout.DataContext as LogsViewModel; }
            private set { GridLayout.DataContext = value; }
        }

        public LogsViewControl()
        {
            InitializeComponent();
            ViewModel = new LogsViewModel();
        }

        private void AutoScrollingListView_KeyDown(object sender, KeyEventArgs e)
        {
            AutoScrollingListView list = sender as AutoScrollingListView;
            if (list == null)
            {
                return;
            }

            // Requires Control alone: with Shift or Alt also held, Modifiers differs and nothing
            // is copied.
            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key == Key.C)
            {
                string text = "";

                foreach (var item in list.SelectedItems)
                {
                    // Each selected item's ToString is written on its own line, leaving a trailing
                    // newline.
                    text += item.ToString() + Environment.NewLine;
                }
                Clipboard.Clear();
                Clipboard.SetText(text);
            }
        }
    }
}
