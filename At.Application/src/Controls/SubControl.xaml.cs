/*
 * Wraps one SubContent under a header that can expand, collapse or close it. Visibility changes
 * and closing are reported through events, and those subscribers are dropped once the wrapped
 * content is disposed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using At.Application.Model;

namespace At.Application.Controls
{
    public partial class SubControl
    {
        public enum SubContentVisibility
        {
            Expanded,
            Colapsed,
            Closed,
        }

        /// <summary>
        /// Starts collapsed, so the first expand click raises ChengeVisibility with Expanded.
        /// </summary>
        private SubContentVisibility _contentVisibility = SubContentVisibility.Colapsed;
        public event CloseEventHandler Close;

        public event Action<SubControl, SubContentVisibility> ChengeVisibility;

        public event CloseEventHandler Disposed;

        private string _title;

        public SubControl(SubContent content)
        {
            InitializeComponent();
            if (content == null)
                throw new ArgumentNullException(nameof(content));

            HeaderSubControl.Text = content.Title;
            try
            {
                this.SubContentPlace.Children.Add(content);
            }
            catch (Exception)
            {
                throw;
            }

            content.Disposed += Conten_Disposed;

            // The element name is derived from the content's name with a "Sub_" prefix.
            this.Name = "Sub_" + content.Name;

            _title = content.Title;
        }

        public SubContentVisibility ContentVisibility
        {
            get { return _contentVisibility; }
            set
            {
                // Setting the same value again raises no ChengeVisibility event.
                if (_contentVisibility == value) return;
                _contentVisibility = value;
                ChengeVisibility?.Invoke(this, _contentVisibility);
            }
        }

        public string Title => _title;

        protected virtual void OnClose()
        {
            // Marking Closed first lets ChengeVisibility listeners see the closed state before
            // Close listeners run.
            ContentVisibility = SubContentVisibility.Closed;
            Close?.Invoke(this);
        }

        private void Conten_Disposed(SubContent subContent)
        {
            // Forwards the disposal, then clears both event lists so the wrapper keeps no
            // listeners after its content is gone.
            Disposed?.Invoke(this);
            Close = null;
            Disposed = null;
        }


        private void OnExpandChange(object sender, MouseButtonEventArgs e)
        {
            // Toggles the content area; the state reported afterwards is derived from the
            // resulting visibility.
            this.SubContentPlace.Visibility = SubContentPlace.Visibility == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;
            this.ContentVisibility = this.SubContentPlace.Visibility == Visibility.Visible ? SubContentVisibility.Expanded : SubContentVisibility.Colapsed;
        }

        private void OnCloseChange(object sender, MouseButtonEventArgs e)
        {
            OnClose();
        }
    }
}
