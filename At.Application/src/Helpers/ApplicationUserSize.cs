/*
 * Restores the main window's size and state from AtSetting and writes them back when the user
 * resizes or maximizes, debouncing each burst of events. A size change detaches the size handler
 * and waits 500 ms on a worker thread. It then reattaches the handler on the UI thread and saves
 * the actual size. A state change follows the same pattern for WindowState, recording the latest
 * state in the shared static _windowState, which stays non-null while a wait is pending.
 */
using System.Threading;
using System.Windows;
using At.Application.Settings;

namespace At.Application.Helpers
{
    public static class ApplicationUserSize
    {
        private static WindowState? _windowState = null;
        public static void InitializeSize(this Window window)
        {
            // Negative stored dimensions are skipped, leaving the window's own Height and Width in
            // place.
            if(AtSetting.Current.ApplicationActualHeight>=0)
                window.Height = AtSetting.Current.ApplicationActualHeight;
            if (AtSetting.Current.ApplicationActualWidth >= 0)
                window.Width = AtSetting.Current.ApplicationActualWidth;
            window.WindowState = (WindowState)AtSetting.Current.ApplicationWindowState;
            window.MaxHeight = System.Windows.SystemParameters.MaximizedPrimaryScreenHeight;
            
            // Removing before adding keeps a single subscription per handler even if
            // InitializeSize runs more than once.
            window.SizeChanged -= ApplicationContent_SizeChanged;
            window.SizeChanged += ApplicationContent_SizeChanged;

            window.StateChanged -= Window_StateChanged;
            window.StateChanged += Window_StateChanged;
        }

        private static void Window_StateChanged(object sender, System.EventArgs e)
        {
            Window window = sender as Window;
            if (window == null)
                return;
            // A wait is already pending, so only the latest state is recorded; the pending thread
            // saves whatever value is here when it wakes.
            if (_windowState != null)
            {
                _windowState = window.WindowState;
            }
            else
            {
                _windowState = window.WindowState;
                // Size events raised by the state change itself go unhandled during the wait, so
                // they are not saved as the window size.
                window.SizeChanged -= ApplicationContent_SizeChanged;
                Thread th = new Thread(new ThreadStart(() =>
                {
                    Thread.Sleep(500);
                    
                    window.Dispatcher.Invoke(new System.Action(() =>
                    {
                        // Both delayed callbacks remove before adding, so whichever finishes first
                        // still leaves exactly one size subscription.
                        window.SizeChanged -= ApplicationContent_SizeChanged;
                        window.SizeChanged += ApplicationContent_SizeChanged;
                        // Minimized is never stored, so the next start restores the last normal or
                        // maximized state.
                        if(_windowState!=WindowState.Minimized)
                            AtSetting.Current.ApplicationWindowState = _windowState.Value;
                        _windowState = null;
                    }));
                }));
                th.Start();

            }
        }

        private static void ApplicationContent_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            Window window = sender as Window;
            if (window == null)
                return;

            window.SizeChanged -= ApplicationContent_SizeChanged;
            Thread th = new Thread(new ThreadStart(() =>
            {
                Thread.Sleep(500);
                window.Dispatcher.Invoke(new System.Action(() =>
                {
                    window.SizeChanged -= ApplicationContent_SizeChanged;
                    window.SizeChanged += ApplicationContent_SizeChanged;
                    AtSetting.Current.ApplicationActualHeight = window.ActualHeight;
                    AtSetting.Current.ApplicationActualWidth = window.ActualWidth;
                }));
            }));
            th.Start();
        }
    }
}
