/*
 * Runs batch writes to heat meters over an Internet connection. Commands choose one of three
 * operation types, and the start/stop command hands the matching child view model's item
 * collection to a worker thread. That thread configures the service, then writes each item through
 * SerialOperationsService with up to three attempts, and finally restores the idle state. The UI
 * thread and the worker share the _isDuring flag: a second start/stop press clears it, the loop
 * notices before the next item, and CanStart stays false until the worker resets everything.
 */
namespace At.Application.Elf2Serwis.Panel.SerialOperations.Views
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Threading;
    using System.Windows.Input;
    using At.Application.Elf2Serwis.Languages;
    using At.Application.Elf2Serwis.Manager;
    using At.Application.Elf2Serwis.Panel.SerialOperations.Model.Enums;
    using At.Application.Elf2Serwis.Panel.SerialOperations.Views.Components;
    using At.Application.Elf2Serwis.Services;
    using global::Elf2Serwis.Models;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;

    public class SerialOperationsViewModel : ViewModelBase
    {
        private readonly SerialOperationsServiceSymulation _serviceSymulation;
        private readonly SerialOperationsService _service;
        private SerialOperationType _operationType;
        /// <summary>
        /// Run flag. StartStopSerialOperations toggles it on the UI thread, and WriteData polls it
        /// before each item. SetDefaultValue clears it, and so does starting with an empty
        /// collection.
        /// </summary>
        private bool _isDuring;
        /// <summary>
        /// True means idle. The worker sets it to false while a run is in progress.
        /// </summary>
        private bool _isWaiting = true;
        private bool _canStart = true;

        public SerialOperationsViewModel()
        {
            // The service is bound to the shared communication manager. The worker thread uses it
            // for ConfigControler and WriteData.
            _service = new SerialOperationsService(CommunicationManager.Current);

            // Each child view model holds the item collection for one operation type. Cleanup
            // cleans all three.
            ChangeCustomerNumbersViewModel = new ChangeCustomerNumbersViewModel();
            ChangeNetworkNumbersViewModel = new ChangeNetworkNumbersViewModel();
            ChangeEntryStatesViewModel = new ChangeEntryStatesViewModel();
        }

        public ChangeCustomerNumbersViewModel ChangeCustomerNumbersViewModel { get; private set; }
        public ChangeNetworkNumbersViewModel ChangeNetworkNumbersViewModel { get; private set; }
        public ChangeEntryStatesViewModel ChangeEntryStatesViewModel { get; private set; }

        /// <summary>
        /// Set from the worker thread, so its PropertyChanged is raised off the UI thread.
        /// </summary>
        public bool IsWaiting
        {
            get { return _isWaiting; }
            private set
            {
                if (value == _isWaiting)
                {
                    return;
                }

                _isWaiting = value;
                RaisePropertyChanged(() => IsWaiting);
            }
        }

        /// <summary>
        /// Set to false when a stop is requested. It returns to true only when the worker calls
        /// SetDefaultValue, after the item in progress has finished.
        /// </summary>
        public bool CanStart
        {
            get { return _canStart; }
            set
            {
                if (value == _canStart)
                {
                    return;
                }

                _canStart = value;
                RaisePropertyChanged(() => CanStart);
            }
        }

        /// <summary>
        /// Selects which child collection a start sends. Until a command sets it, it holds
        /// default(SerialOperationType).
        /// </summary>
        public SerialOperationType OperationsType
        {
            get { return _operationType; }
            private set
            {
                if (value == _operationType)
                {
                    return;
                }

                _operationType = value;
                RaisePropertyChanged(() => OperationsType);
            }
        }

        /// <summary>
        /// Each get returns a new RelayCommand that only sets OperationsType.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "1")]
        public ICommand SetChangeNetworkTypeCommand
        {
            get
            {
                return new RelayCommand(
                    () =>
                    {
                        OperationsType = SerialOperationType.ChangeNetworkAddress;
                    }
                );
            }
        }
        
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "1")]
        public ICommand SetCustomerNumberTypeCommand
        {
            get
            {
                return new RelayCommand(
                    () =>
                    {
                        OperationsType = SerialOperationType.ChangeCustomerNumber;
                    }
                );
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "1")]
        public ICommand SetBeginStateTypeCommand
        {
            get
            {
                return new RelayCommand(
                    () =>
                    {
                        OperationsType = SerialOperationType.ChangeBeginState;
                    }
                );
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "1")]
        public ICommand StartStopSerialOperationsCommand
        {
            // Each access creates a new command bound to the start/stop toggle.
            get { return new RelayCommand(StartStopSerialOperations); }
        }

        /// <summary>
        /// The transmission type is checked first. If it is not Internet, an alert is shown and
        /// _isDuring is left unchanged. Otherwise a press flips _isDuring: the first press starts
        /// the run for the current OperationsType, and the second marks a stop that takes effect
        /// before the next item. Exceptions are shown in an alert rather than propagated.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void StartStopSerialOperations()
        {
            if (CommunicationManager.Current.TransmissionType != TransmissionTypes.Internet)
            {
                DialogManager.Current.OnShowAlert(LanguageManager.String("NoIpAddressSet"), LanguageManager.String("Exception_ErrorTitle"));
                return;
            }

            try
            {
                _isDuring = !_isDuring;

                if (_isDuring)
                {
                    // Run operation.   
                    if (OperationsType == SerialOperationType.ChangeBeginState)
                    {
                        StartSerialOperation(ChangeEntryStatesViewModel.ViewModelItemsCollection);
                    }

                    if (OperationsType == SerialOperationType.ChangeCustomerNumber)
                    {
                        StartSerialOperation(ChangeCustomerNumbersViewModel.ViewModelItemsCollection);
                    }

                    if (OperationsType == SerialOperationType.ChangeNetworkAddress)
                    {
                        StartSerialOperation(ChangeNetworkNumbersViewModel.ViewModelItemsCollection);
                    }
                }
                else
                {
                    // Wait to last serial number write end.
                    CanStart = false;
                }
            }
            catch (Exception exception)
            {
                DialogManager.Current.OnShowAlert(exception.Message, LanguageManager.Current.GetString("Exception_ErrorTitle"));
            }
        }


        /// <summary>
        /// A null collection, or one holding only nulls, resets _isDuring at once. This means the
        /// next press is read as a start again rather than as a stop.
        /// </summary>
        private void StartSerialOperation(IEnumerable<SerialOperationItemBaseViewModel> collection)
        {
            if (IsCollectionEmpty(collection))
            {
                _isDuring = false;
                return;
            }

            // The global network number is captured before the thread starts and written back when
            // it ends. The value after the run therefore equals the value before it, whatever was
            // set in between.
            var oldNetworkNumber = CommunicationManager.Current.NetworkNumber;

            // The worker runs the steps in order: mark busy, configure, write every item, reset
            // the flags, restore the network number.
            var myNewThread = new Thread(
                   () =>
                   {
                       IsWaiting = false;

                       // Configuration serial port
                       _service.ConfigControler();

                       // Read data from items collection and write to heatMeter.
                       WriteData(collection);

                       // Restore controls and variables to default values.
                       SetDefaultValue();
                       
                       CommunicationManager.Current.NetworkNumber = oldNetworkNumber;
                   }
               );

            myNewThread.Start();
        }

        /// <summary>
        /// Copies the items into an indexable collection and starts from the first selected item,
        /// or from index 0 if none is selected. Each item gets up to three write attempts, and the
        /// method logs the count, the grouped errors, the total time, and the fastest and slowest
        /// successful item writes.
        /// </summary>
        private void WriteData(IEnumerable<SerialOperationItemBaseViewModel> data)
        {
            var mCollection = new ObservableCollection<SerialOperationItemBaseViewModel>(data);

            LogManager.Current.OnTraceLogSend("Elf2SerwisServices", string.Format("SerialOperationsViewModel.WriteData |OperationType {0}; Count {1}| ", OperationsType, data?.Count()));

            var beginTime = DateTime.Now;
            var operationTime = DateTime.Now;
            var operationMax = TimeSpan.FromSeconds(0);
            // Min starts at 9999 minutes so the first successful item replaces it. If no item
            // succeeds, the log shows 9999 minutes as the minimum and 0 as the maximum.
            var operationMin = TimeSpan.FromMinutes(9999);


            for (int i = GetSelectedIndex(mCollection); i < mCollection.Count(); i++)
            {
                // Checked before each item, so a stop never interrupts an item that is already
                // being written.
                if (!_isDuring)
                {
                    break;
                }

                operationTime = DateTime.Now;

                // Marking the item selected shows progress. GetSelectedIndex later starts from the
                // first selected item.
                mCollection[i].IsSelected = true;

               _service.WriteData(mCollection[i]);

                // Retry schedule: if the first write fails, wait one SendingInterval and try
                // again. If that fails too, wait two intervals and try a third time. With an
                // interval of 500, the extra waits are 500 ms and then 1000 ms.
                if (mCollection[i].HasError)
                {
                    Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                    _service.WriteData(mCollection[i]);
                }

                if (mCollection[i].HasError)
                {
                    Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                    Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                    _service.WriteData(mCollection[i]);
                }

                // Only items that end without error feed the timings. An item that succeeded on a
                // retry includes its wait time.
                if (!mCollection[i].HasError)
                {
                    if (DateTime.Now.Subtract(operationTime) < operationMin)
                    {
                        operationMin = DateTime.Now.Subtract(operationTime);
                    }

                    if (DateTime.Now.Subtract(operationTime) > operationMax)
                    {
                        operationMax = DateTime.Now.Subtract(operationTime);
                    }
                }
            }

            // Items with identical error text are merged and counted, and newlines in the text
            // become spaces. Groups keep their first-appearance order: two "Timeout" items and one
            // "CRC" item give "Timeout (2), CRC (1)".
            var errorList = string.Join(", ", mCollection.Where(a => !string.IsNullOrEmpty(a.ErrorList))
                .GroupBy(gb => gb.ErrorList)
                .Select(s => string.Format("{0} ({1})", s.Key.Replace(Environment.NewLine, " "), s.Count())));

            if (!string.IsNullOrEmpty(errorList))
            {
                LogManager.Current.OnTraceLogSend("Elf2SerwisServices", "SerialOperationsViewModel.WriteData ErrorList: " + errorList);
            }

            LogManager.Current.OnTraceLogSend("Elf2SerwisServices", string.Format("SerialOperationsViewModel.WriteData |During all time {0}; Max item write time {1}| Min item write time {2}|", DateTime.Now.Subtract(beginTime), operationMax, operationMin));
        }

        /// <summary>
        /// Returns the view model to idle. The worker calls it at the end of every run, whether the
        /// run finished or was stopped.
        /// </summary>
        private void SetDefaultValue()
        {
            _isDuring = false;
            IsWaiting = true;
            CanStart = true;
        }

        /// <summary>
        /// A null collection, an empty one, or one containing only null entries all count as empty.
        /// </summary>
        private static bool IsCollectionEmpty(IEnumerable<SerialOperationItemBaseViewModel> collection)
        {
            if (collection == null)
            {
                return true;
            }

            return collection.Count(f => f != null) == 0;
        }

        /// <summary>
        /// Returns the index of the first item with IsSelected set, or 0 if no item is selected.
        /// The Any check guarantees that First finds a match.
        /// </summary>
        private static int GetSelectedIndex(IList<SerialOperationItemBaseViewModel> collection)
        {
            if (collection.Any(f => f.IsSelected))
            {
                var startItem = collection.Where(custumer => custumer.IsSelected).First();

                return collection.IndexOf(startItem);
            }

            return 0;
        }

        /// <summary>
        /// Cleans the three child view models before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            ChangeCustomerNumbersViewModel.Cleanup();
            ChangeNetworkNumbersViewModel.Cleanup();
            ChangeEntryStatesViewModel.Cleanup();

            base.Cleanup();
        }
    }
}
