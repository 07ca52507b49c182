/*
 * Shares one edit mode across all frame controls. When a FrameEditViewModel reports an IsEditMode
 * change, the control that holds it stores the mode in a static property and raises a static
 * event. Every other loaded control then disables itself while edit mode is on. Controls listen to
 * that event only between Loaded and Unloaded, and they move their PropertyChanged subscription
 * when their DataContext changes.
 */
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace At.Application.Elf2Serwis.Controls.EditControls
{
    public delegate void EditModeChangeDelegate(FrameEditControl frameEditControl, bool isEditMode);
    public abstract class FrameEditControl : UserControl
    {
        /// <summary>
        /// Static, so one raise reaches the handlers of every loaded instance and of any other
        /// class that subscribes.
        /// </summary>
        public static event EditModeChangeDelegate IsEditModeChange;
        public static bool IsEditMode { get; private set; }

        public FrameViewModel ViewModel
        {
            get
            {
                return this.DataContext as FrameViewModel;
            }
            set
            {
                this.DataContext = value;
            }
        }
        public FrameEditControl()
        {
            this.Style = (Style)System.Windows.Application.Current.FindResource("FrameEditControlStyle");

            // If a FrameViewModel is already present, it is hooked at once; otherwise the control
            // waits for DataContextChanged to hook it.
            if (ViewModel != null)
            {
                ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                ViewModel.PropertyChanged += ViewModel_PropertyChanged;

                if (ViewModel is FrameEditViewModel)
                {
                    IsEditMode = (ViewModel as FrameEditViewModel).IsEditMode;
                }
            }
            else
            {
                this.DataContextChanged -= FrameEditControl_DataContextChanged;
                this.DataContextChanged += FrameEditControl_DataContextChanged;
            }

            this.Loaded += FrameEditControl_Loaded;
            this.Unloaded += FrameEditControl_Unloaded;

        }

        private void FrameEditControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing the handler before adding it keeps a single subscription when Loaded fires
            // more than once.
            FrameEditControl.IsEditModeChange -= FrameEditControl_IsEditModeChange;
            FrameEditControl.IsEditModeChange += FrameEditControl_IsEditModeChange;
        }

        private void FrameEditControl_Unloaded(object sender, RoutedEventArgs e)
        {
            FrameEditControl.IsEditModeChange -= FrameEditControl_IsEditModeChange;
        }

        #region Events
        private static void OnIsEditModeChange(FrameEditControl frameeditcontrol, bool isEditMode)
        {
            // The mode is stored before raising the event, so handlers that read IsEditMode see
            // the new value.
            FrameEditControl.IsEditMode = isEditMode;
            FrameEditControl.IsEditModeChange?.Invoke(frameeditcontrol, isEditMode);
        }
        #endregion


        private void FrameEditControl_IsEditModeChange(FrameEditControl frameEditControl, bool isEditMode)
        {
            // The control whose view model changed mode stays enabled. Every other control follows
            // the mode: true sets IsEnabled to false, and false enables it again.
            if (object.Equals(frameEditControl, this))
            {
                return;
            }

            this.IsEnabled = !isEditMode;
        }


        private void FrameEditControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Detaching from the old view model stops its later changes from reaching this
            // control.
            var oldViewModel = e.OldValue as FrameViewModel;
            if (oldViewModel != null)
            {
                oldViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            }

            if (ViewModel == null)
            {
                return;
            }

            ViewModel.PropertyChanged -= ViewModel_PropertyChanged;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;

            if (ViewModel is FrameEditViewModel)
            {
                // Only the static value changes here. No event is raised, so the IsEnabled state
                // of other controls stays the same until a view model reports a change.
                FrameEditControl.IsEditMode = (ViewModel as FrameEditViewModel).IsEditMode;
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            // Only IsEditMode changes sent by a FrameEditViewModel are forwarded; other properties
            // and other view model types are ignored.
            if (e.PropertyName == nameof(FrameEditViewModel.IsEditMode))
            {
                if (sender is FrameEditViewModel)
                {
                    OnIsEditModeChange(this, (sender as FrameEditViewModel).IsEditMode);
                }
            }
        }
    }
}
