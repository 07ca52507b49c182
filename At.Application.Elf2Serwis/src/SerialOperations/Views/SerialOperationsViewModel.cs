/*
 * Drives a batch of serial operations against the controller: the user picks one of three
 * operation types, each backed by its own loaded list, and a start/stop command writes that list
 * item by item on a background thread. One toggle flag, _isDuring, both starts a run and asks a
 * running one to stop; the loop checks it before every item. Each item gets up to three write
 * attempts; afterwards timing and grouped errors are logged, the flags are reset and the previous
 * network number is restored.
 */
using At.Application.Elf2Serwis.Helper;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.SerialOperations.Model.Enums;
using At.Application.Elf2Serwis.SerialOperations.Views.Components;
using At.Application.Elf2Serwis.Services;
using At.Protocols.ControlerCommands.Serial.Communication;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;

namespace At.Application.Elf2Serwis.SerialOperations.Views
{
    public class SerialOperationsViewModel : ViewModelBase
    {
        #region Members

        private readonly SerialOperationsServiceSymulation _serviceSymulation;
        /// <summary>
        /// Performs controller configuration and the per-item writes, built over the shared
        /// communication manager.
        /// </summary>
        private readonly SerialOperationsService _service;

        private SerialOperationType _operationType;

        /// <summary>
        /// True while a run is active or requested; flipped by each start/stop press, cleared by
        /// SetDefaultValue when a run ends or by StartSerialOperation when the list is empty.
        /// </summary>
        private bool _isDuring;
        /// <summary>
        /// Idle defaults: IsWaiting is true except while the background thread runs, and CanStart
        /// is true except between a stop press and the end of the run.
        /// </summary>
        private bool _isWaiting = true;
        private bool _canStart = true;

        #endregion Members

        #region Constructors

        /// <summary>
        /// The three list view models are created here and live as long as this view model; Cleanup
        /// releases them.
        /// </summary>
        public SerialOperationsViewModel()
        {
            _serviceSymulation = new SerialOperationsServiceSymulation();
            _service = new SerialOperationsService(CommunicationManager.Current);

            ChangeCustomerNumbersViewModel = new ChangeCustomerNumbersViewModel();
            ChangeNetworkNumbersViewModel = new ChangeNetworkNumbersViewModel();
            ChangeEntryStatesViewModel = new ChangeEntryStatesViewModel();
        }

        #endregion Constructors

        #region Properties

        public ChangeCustomerNumbersViewModel ChangeCustomerNumbersViewModel { get; private set; }

        public ChangeNetworkNumbersViewModel ChangeNetworkNumbersViewModel { get; private set; }

        public ChangeEntryStatesViewModel ChangeEntryStatesViewModel { get; private set; }

        public bool IsWaiting
        {
            get { return _isWaiting; }
            private set
            {
                if (value == _isWaiting)
                    return;

                _isWaiting = value;
                RaisePropertyChanged("IsWaiting");
            }
        }

        public bool CanStart
        {
            get { return _canStart; }
            set
            {
                if (value == _canStart)
                    return;

                _canStart = value;
                RaisePropertyChanged("CanStart");
            }
        }

        /// <summary>
        /// Selects which of the three lists a start press writes; changed only through the three
        /// type commands.
        /// </summary>
        public SerialOperationType OperationsType
        {
            get { return _operationType; }
            private set
            {
                if (value == _operationType)
                    return;

                _operationType = value;
                RaisePropertyChanged("OperationsType");
            }
        }

        #region Commands

        public ICommand SetChangeNetworkTypeCommand
        {
            get { return new RelayCommand(() => OperationsType = SerialOperationType.ChangeNetworkAddress); }
        }

        public ICommand SetCustomerNumberTypeCommand
        {
            get { return new RelayCommand(() => OperationsType = SerialOperationType.ChangeCustomerNumber); }
        }

        public ICommand SetBeginStateTypeCommand
        {
            get { return new RelayCommand(() => OperationsType = SerialOperationType.ChangeBeginState); }
        }

        public ICommand StartStopSerialOperationsCommand
        {
            get { return new RelayCommand(StartStopSerialOperations); }
        }

        #endregion Commands

        #endregion Properties

        #region Methods

        private void StartStopSerialOperations()
        {
            // Runs are allowed only over the Internet transmission type; otherwise an alert is
            // shown and _isDuring is left unchanged.
            if (CommunicationManager.Current.TransmissionType != global::Elf2Serwis.Models.TransmissionTypes.Internet)
            {
                DialogManager.Current.OnShowAlert(LanguageManager.String("NoIpAddressSet"), LanguageManager.String("Exception_ErrorTitle"));
                return;
            }

            try
            {
                // Each press flips the flag: one press starts a run, and the next, while the
                // thread is still running, makes the loop stop before its next item.
                _isDuring = !_isDuring;
                if (_isDuring)
                {
                    // OperationsType holds one value, so at most one branch runs; if it matches
                    // none of the three, no run starts and _isDuring stays true, so the next press
                    // only flips it back.
                    if (OperationsType == SerialOperationType.ChangeBeginState)
                        StartSerialOperation(ChangeEntryStatesViewModel.ViewModelItemsCollection);

                    if (OperationsType == SerialOperationType.ChangeCustomerNumber)
                        StartSerialOperation(ChangeCustomerNumbersViewModel.ViewModelItemsCollection);

                    if (OperationsType == SerialOperationType.ChangeNetworkAddress)
                        StartSerialOperation(ChangeNetworkNumbersViewModel.ViewModelItemsCollection);
                }
                else
                {
                    // Blocks starting again while the thread finishes its current item;
                    // SetDefaultValue re-enables it when the run ends.
                    CanStart = false;
                }
            }
            catch (Exception ex)
            {
                // Only exceptions raised on this thread reach here; the work on the background
                // thread runs outside this try.
                DialogManager.Current.OnShowAlert(ex.Message, LanguageManager.Current.GetString("Exception_ErrorTitle"));
            }
        }

        private void StartSerialOperation<T>(IEnumerable<T> collection) where T : SerialOperationItemBaseViewModel
        {
            // A null list, or one holding only null entries, counts as empty; the flag is reset so
            // the next press starts rather than stops.
            if (IsCollectionEmpty(collection))
            {
                _isDuring = false;
                return;
            }
            // Captured before the thread starts so the communication manager's network number is
            // put back once the run ends.
            byte oldNetworkNumber = CommunicationManager.Current.NetworkNumber;
            new Thread(() =>
                {
                    // The whole run executes on this new thread, so the calling thread stays free
                    // to handle the stop press.
                    IsWaiting = false;
                    // The controller is configured once, before any item is written.
                    _service.ConfigControler();
                    WriteData(collection);
                    SetDefaultValue();
                    CommunicationManager.Current.NetworkNumber = oldNetworkNumber;
                }).Start();
        }

        private void WriteData<T>(IEnumerable<T> data) where T : SerialOperationItemBaseViewModel
        {
            // Copied into an indexable collection so the loop can address items by position and
            // IndexOf works.
            ObservableCollection<T> collection = new ObservableCollection<T>(data);
            LogManager.Current.OnTraceLogSend("Elf2SerwisServices",
                String.Format("SerialOperationsViewModel.WriteData |OperationType {0}; Count {1}| ", OperationsType, data?.Count()));
            DateTime allWriteTime = DateTime.Now;
            DateTime oneItemWriteTime = DateTime.Now;

            // Min starts at 9999 minutes so the first successful item replaces it; if no item
            // succeeds, the logged min stays 9999 minutes and max stays zero.
            var maxTimeWriteTime = TimeSpan.FromSeconds(0);
            var minTimeWriteTime = TimeSpan.FromMinutes(9999);

            // Starts at the first selected row, or at 0 if none: with rows 0 to 4 and row 2
            // selected, rows 2, 3 and 4 are written.
            for (int i = GetSelectedIndex(collection); i < collection.Count(); i++)
            {
                // A stop request takes effect only between items; the item in progress is finished
                // first.
                if (!_isDuring)
                    break;
                oneItemWriteTime = DateTime.Now;
                // Rows stay selected after being written, so the selection marks progress through
                // the list.
                collection[i].IsSelected = true;

                _service.WriteData(collection[i]);
                // Up to three attempts per item: after a failure it waits one SendingInterval and
                // retries, then waits two intervals before the last try; with an interval of 500
                // ms that is 500 ms, then 1000 ms of waiting.
                if (collection[i].HasError)
                {
                    Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                    _service.WriteData(collection[i]);
                }
                if (collection[i].HasError)
                {
                    Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                    Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                    _service.WriteData(collection[i]);
                }
                // Only items that end without error count toward the min and max per-item times,
                // which include any retry waits.
                if (!collection[i].HasError)
                {
                    if ((DateTime.Now.Subtract(oneItemWriteTime)) < minTimeWriteTime) minTimeWriteTime = DateTime.Now.Subtract(oneItemWriteTime);
                    if ((DateTime.Now.Subtract(oneItemWriteTime)) > maxTimeWriteTime) maxTimeWriteTime = DateTime.Now.Subtract(oneItemWriteTime);
                }
            }
            // Rows with identical error text are grouped and counted, with newlines flattened to
            // spaces: two rows failing with the same message are logged as "message (2)".
            var errors = String.Join(", ", collection.Where(a => !String.IsNullOrEmpty(a.ErrorList)).GroupBy(gb => gb.ErrorList).Select(s => String.Format("{0} ({1})", s.Key.Replace(Environment.NewLine, " "), s.Count())));
            if (!String.IsNullOrEmpty(errors))
                LogManager.Current.OnTraceLogSend("Elf2SerwisServices",
                                                  "SerialOperationsViewModel.WriteData ErrorList: " + errors);
            LogManager.Current.OnTraceLogSend("Elf2SerwisServices",
                                              String.Format("SerialOperationsViewModel.WriteData |During all time {0}; Max item write time {1}| Min item write time {2}|", DateTime.Now.Subtract(allWriteTime), maxTimeWriteTime, minTimeWriteTime));
        }

        /// <summary>
        /// Called from the background thread after WriteData returns, whether the loop finished or
        /// was stopped.
        /// </summary>
        private void SetDefaultValue()
        {
            _isDuring = false;
            IsWaiting = true;
            CanStart = true;
        }

        private bool IsCollectionEmpty<T>(IEnumerable<T> collection) where T : SerialOperationItemBaseViewModel
        {
            if (collection == null || collection.Count(f => f != null) == 0) return true;
            return false;
        }

        /// <summary>
        /// Index of the first selected row; 0 when nothing is selected.
        /// </summary>
        private int GetSelectedIndex<T>(ObservableCollection<T> collection) where T : SerialOperationItemBaseViewModel
        {
            if (collection.Any(f => f.IsSelected))
            {
                var selected = collection.Where(custumer => custumer.IsSelected).First();
                return collection.IndexOf(selected);
            }
            return 0;
        }

        /// <summary>
        /// Releases the three list view models before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            ChangeCustomerNumbersViewModel.Cleanup();
            ChangeNetworkNumbersViewModel.Cleanup();
            ChangeEntryStatesViewModel.Cleanup();
            base.Cleanup();
        }

        #endregion Methods
    }
}
