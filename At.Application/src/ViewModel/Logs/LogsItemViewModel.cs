/*
 * Backs one log view. AddLogs pushes lines onto a concurrent stack from any thread, and
 * SetLogsContent drains that stack on a thread-pool thread, then appends the lines to the bound
 * LogsContent collection on the UI dispatcher in the order they arrived. Auto-refresh runs a
 * background loop that drains every 500 ms while AutoRefresh stays true. The loop is started from
 * the constructor and guarded so only one runs at a time. Visibility and header follow the model
 * when it also implements IDefinitionChangeLog, and Cleanup stops the loop and detaches from the
 * model.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using At.Application.Core.Manager;
using At.Application.Model.Logs;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace At.Application.ViewModel.Logs
{
    public class LogsItemViewModel : ViewModelBase
    {
        private bool _isVisibility = true;
        private bool _autoRefresh = true;
        /// <summary>
        /// 0 or 1, changed only through Interlocked; 1 while an auto-refresh loop is running.
        /// </summary>
        private int _autoRefreshRunning;
        /// <summary>
        /// Folder opened by OpenDirectory: the model's LogDirectoryPath when it is a file log with
        /// a non-empty path, otherwise LoggerManager.LogFolderPath.
        /// </summary>
        private string _logPath;
        private IDefinitionDisplayLog _model;
        /// <summary>
        /// Lines not yet shown; being a stack, draining yields newest first, which SetLogsContent
        /// reverses.
        /// </summary>
        private ConcurrentStack<string> _logContents = new ConcurrentStack<string>();
        private ObservableCollection<string> _logsContent;

        #region Propertys and commands
        /// <summary>
        /// Both read through the model, so they return null after Cleanup clears it.
        /// </summary>
        public string Header => _model?.LogTitle;
        public string LogKey => _model?.LogKey;
        public ObservableCollection<string> LogsContent
        {
            get { return _logsContent; }
            // Replacing the instance raises a change notification so the view binds to the new
            // collection, as ClearLogs needs.
            protected set
            {
                _logsContent = value;
                RaisePropertyChanged(nameof(LogsContent));
            }
        }

        public bool IsVisibility
        {
            get { return _isVisibility; }
            set
            {
                if (value == _isVisibility)
                    return;
                _isVisibility = value;

                RaisePropertyChanged(nameof(IsVisibility));
            }
        }

        public bool AutoRefresh
        {
            get { return _autoRefresh; }
            set
            {
                // Setting false ends a running loop after its current pass; setting true does not
                // restart it, so AutoRefreshLogsContent has to be called again.
                _autoRefresh = value;
                RaisePropertyChanged(nameof(AutoRefresh));
            }
        }
        public RelayCommand RefreshCommand { get; }
        public RelayCommand ClearCommand { get; }
        public RelayCommand AutoRefreshCommand { get; }
        public RelayCommand OpenDirectoryCommand { get; }
        # endregion
        public LogsItemViewModel(IDefinitionDisplayLog log)
        {
            _model = log ?? throw new ArgumentNullException(nameof(log));

            RefreshCommand = new RelayCommand(RefreshLogsContent);
            ClearCommand = new RelayCommand(ClearLogs);
            AutoRefreshCommand = new RelayCommand(AutoRefreshLogsContent);
            OpenDirectoryCommand = new RelayCommand(OpenDirectory);

            if (log is IDefinitionChangeLog iLog)
                iLog.LogIDefinitionChanging += LogVisibility_LogIDefinitionChanging;

            _logsContent = new ObservableCollection<string>();

            if (!string.IsNullOrEmpty((log as IDefinitionFileLog)?.LogDirectoryPath))
                _logPath = ((IDefinitionFileLog)log).LogDirectoryPath;
            else _logPath = LoggerManager.LogFolderPath;

            // AutoRefresh starts true, so the loop begins as soon as the view model exists.
            AutoRefreshLogsContent();
        }


        /// <summary>
        /// Copies LogVisible and raises Header so the view rereads the title from the changed
        /// model.
        /// </summary>
        private void LogVisibility_LogIDefinitionChanging(IDefinitionChangeLog definitionChangeLog)
        {
            IsVisibility = definitionChangeLog.LogVisible;
            RaisePropertyChanged(nameof(Header));
        }

        public void OpenDirectory()
        {
            // Process.Start on a folder path opens it in the shell; any error is swallowed.
            ThreadPool.QueueUserWorkItem(t =>
            {
                try
                {
                    Process.Start(_logPath);
                }
                catch (Exception) { }
            });
        }

        public void ClearLogs()
        {
            ThreadPool.QueueUserWorkItem(t =>
            {
                // Swapping in a new stack drops lines that were queued but not yet shown; the
                // displayed collection is then replaced with an empty one.
                _logContents = new ConcurrentStack<string>();

                lock (_logsContent)
                    LogsContent = new ObservableCollection<string>();
            });
        }

        /// <summary>
        /// Odświerza logi raz
        /// </summary>
        public void RefreshLogsContent()
        {
            SetLogsContent();
        }
        /// <summary>
        /// Włącza automatyczne odświerzanie logów, gdy AutoRefresh jest ustawione (wyłącza je AutoRefresh = false)
        /// </summary>
        public void AutoRefreshLogsContent()
        {
            if (!AutoRefresh)
                return;
            // CompareExchange sets the flag from 0 to 1 and returns the previous value. A nonzero
            // result means a loop is already running; for example, invoking the command while the
            // constructor's loop is active returns here.
            if (Interlocked.CompareExchange(ref _autoRefreshRunning, 1, 0) != 0)
                return;

            ThreadPool.QueueUserWorkItem(t =>
             {
                 while (AutoRefresh)
                 {
                     SetLogsContent();
                     Thread.Sleep(500);
                 }
                 // Resetting the flag after the loop ends lets a later call start a new loop.
                 Interlocked.Exchange(ref _autoRefreshRunning, 0);
             });
        }

        /// <summary>
        /// Dodaje log do listy logów do wyświetlenia
        /// </summary>
        /// <param name="logContent">Log</param>
        public void AddLogs(string logContent)
        {
            // A null line is stored as an empty string.
            _logContents.Push(logContent ?? "");
        }

        public override void Cleanup()
        {
            // Stops the refresh loop, unsubscribes from the model and drops it, so Header and
            // LogKey become null.
            AutoRefresh = false;
            if (_model is IDefinitionChangeLog iLog)
                iLog.LogIDefinitionChanging -= LogVisibility_LogIDefinitionChanging;
            _model = null;
            base.Cleanup();
        }

        private void SetLogsContent()
        {
            // Each refresh queues its own work item, so the caller, including the auto-refresh
            // loop, does not wait for the UI update.
            ThreadPool.QueueUserWorkItem(t =>
            {

                var logContentsStack = new List<string>();
                // TryPop takes newest first: pushes A, B, C give the list [C, B, A].
                while (_logContents.TryPop(out var logItem))
                    logContentsStack.Add(logItem);
                try
                {
                    // The bound collection is changed on the UI thread; any exception from this
                    // call is swallowed and the lines drained in this pass are not shown.
                    System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Input, new Action(() =>
                     {
                         lock (LogsContent)
                         {
                             // Walking the list backwards appends A, B, C in the order they were
                             // added.
                             for (int i = logContentsStack.Count - 1; i >= 0; i--)
                                 LogsContent.Add(logContentsStack.ElementAt(i));
                         }
                     }));
                }
                catch (Exception) { }
            });
        }
    }
}
