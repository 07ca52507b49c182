/*
 * Drives a log panel with one tab per displayable log definition. It is fed by two LoggerManager
 * events subscribed in the constructor and removed in Cleanup. RegistrationLog adds a tab, and
 * LogSend routes each message's content, on the UI thread, to every tab with the same LogKey.
 * NextTab and PreviousTab move the selection with wrap-around.
 */
using System.Collections.ObjectModel;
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
    public class LogsViewModel: ViewModelBase
    {
        private ObservableCollection<LogsItemViewModel> _logsItem;
        private LogsItemViewModel _selectedLogItem;

        private bool _isVisible;
        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                _isVisible = value;
                RaisePropertyChanged("IsVisible");
            }
        }

        /// <summary>
        /// Returns the ObservableCollection itself, so bindings still receive change notifications
        /// through the IEnumerable.
        /// </summary>
        public System.Collections.Generic.IEnumerable<LogsItemViewModel> LogsItem
        {
            get
            {
                return _logsItem;
            }
        }

        public RelayCommand NextTabCommand { get; }
        public RelayCommand PreviousTabCommand { get; }
            

        public LogsItemViewModel SelectedLogItem
        {
            get { return _selectedLogItem; }
            set
            {
                _selectedLogItem = value; 
                RaisePropertyChanged("SelectedLogItem");
            }
        }

        public LogsViewModel()
        {
            _isVisible = false;
            LoggerManager.Current.RegistrationLog += RegistrationLog;
            LoggerManager.Current.LogSend += Current_LogSend;

            NextTabCommand = new RelayCommand(NextTab);
            PreviousTabCommand = new RelayCommand(PreviousTab);

            _logsItem = new ObservableCollection<LogsItemViewModel>();
        }
        /// <summary>
        /// Requires a selected item. Example with three tabs: index 2 wraps to 0, and any other
        /// index moves to the next one; with duplicate keys, the first match counts.
        /// </summary>
        public void NextTab()
        {            
            var selKey = _selectedLogItem.LogKey;
            var count = LogsItem.Count();
            var numberOfItem = LogsItem.ToList().FindIndex(x => x.LogKey == selKey);
            if (numberOfItem == count - 1) numberOfItem = 0;
            else numberOfItem++;
            SelectedLogItem = LogsItem.ElementAt(numberOfItem);
        }
        public void PreviousTab()
        {
            var selKey = _selectedLogItem.LogKey;
            var count = LogsItem.Count();
            var numberOfItem = LogsItem.ToList().FindIndex(x => x.LogKey == selKey);
            // Wraps the other way: with three tabs, index 0 moves to index 2.
            if (numberOfItem == 0) numberOfItem = count - 1;
            else numberOfItem--;
            SelectedLogItem = LogsItem.ElementAt(numberOfItem);
        }
        
        public override void Cleanup()
        {
            // Items are cleaned up before the collection is dropped, and both handlers are removed
            // so LoggerManager stops calling this instance.
            _logsItem?.ToList().ForEach(e => e.Cleanup());
            _logsItem = null;
            LoggerManager.Current.RegistrationLog -= RegistrationLog;
            LoggerManager.Current.LogSend -= Current_LogSend;
            base.Cleanup();
        }

        public void RegistrationLog(IDefinitionLog definitionLog)
        {
            // Only IDefinitionDisplayLog definitions get a tab, and only they make the panel
            // visible; the first tab is selected if none is.
            if (!(definitionLog is IDefinitionDisplayLog)) return;
            IsVisible = true;
            _logsItem.Add(new LogsItemViewModel(definitionLog as IDefinitionDisplayLog));
            if (SelectedLogItem == null)
                SelectedLogItem = LogsItem.FirstOrDefault();
        }
        void Current_LogSend(Log log)
        {
            // The logger's thread returns at once; a pool thread then waits on Dispatcher.Invoke
            // at Input priority while the UI thread updates the tabs.
            ThreadPool.QueueUserWorkItem(delegate
            {
                System.Windows.Application.Current?.Dispatcher?.Invoke(DispatcherPriority.Input, new System.Action(()=>
                {
                    // Every exception is discarded, including the one raised when a queued message
                    // runs after Cleanup has set _logsItem to null.
                    try
                    {
                        foreach (var logsItemViewModel in _logsItem.Where(e=>e.LogKey == log.LogKey))
                        {
                            logsItemViewModel.AddLogs(log.Content);
                        }
                    }
                    catch (System.Exception) { }
                }));
            });
        }
    }
}
