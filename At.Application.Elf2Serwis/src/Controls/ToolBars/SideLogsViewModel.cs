/*
 * Drives a side toolbar with two sections, which the user switches between: reading the sizes of
 * the heat meter's erasable and non-erasable log areas, and reading a range of log entries.
 * Turning a section on clears the other section's values and points SelectedCommand at that
 * section's command. Both commands go through RunCommand, which checks the device and may ask the
 * user before running the work. Log entries are read as a chain: each ReadLog call attaches a
 * one-shot response handler that records the error code and passes the entry to LogManager, and
 * its completion callback starts the next index. The constructor subscribes to transmission-type
 * changes, and Cleanup removes that subscription.
 */
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Enums;
using Elf2.Core.EventArgs;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Services.Models;
using At.Application.Elf2Serwis.ViewModels;

namespace At.Application.Elf2Serwis.Controls.ToolBars
{
    public class SideLogsViewModel : ValidateViewModelBase
    {
        #region Fields and properties

        private string _error;
        /// <summary>
        /// Cleared when a report starts and set from each log response; any value other than null
        /// or Ok stops the read chain in ReadLog.
        /// </summary>
        private ErrorCodes? _lastErrorCode;
        private bool _isReadLogsSizeActive;
        private bool _isReadLogsActive;
        private uint? _erasableLogsSize;
        private uint? _nonErasableLogsSize;
        private LogTypes? _selectedLogType;
        private int? _selectedNumberOfLogs;
        private RelayCommand _selectedCommand;
        private ushort? _startReadingValue;

        #region Commands

        public RelayCommand ReadLogsSizeCommand { get; }
        /// <summary>
        /// The setter re-queries CanExecute on the newly selected command, so a control bound to it
        /// updates at once.
        /// </summary>
        public RelayCommand SelectedCommand
        {
            get
            {
                return _selectedCommand;
            }
            set
            {
                _selectedCommand = value;
                RaisePropertyChanged("SelectedCommand");
                _selectedCommand.RaiseCanExecuteChanged();
            }

        }
        public RelayCommand GenerateLogsReportCommnd { get; }

        #endregion

        #region Sections

        /// <summary>
        /// Setting this to true clears the report inputs and selects ReadLogsSizeCommand; every
        /// set, true or false, also clears Error.
        /// </summary>
        public bool IsReadLogsSizeActive
        {
            get
            {
                return _isReadLogsSizeActive;
            }
            set
            {
                _isReadLogsSizeActive = value;
                if (value)
                {
                    ResetLogsReportSection();
                    SelectedCommand = ReadLogsSizeCommand;
                }
                RaisePropertyChanged("IsReadLogsSizeActive");
                Error = string.Empty;
            }
        }
        /// <summary>
        /// Setting this to true clears the read sizes, loads the report defaults (erasable log, 10
        /// entries, start 0) and selects the report command; unlike the size section, it leaves
        /// Error as it is.
        /// </summary>
        public bool IsReadLogsActive
        {
            get
            {
                return _isReadLogsActive;
            }
            set
            {
                _isReadLogsActive = value;
                if (value)
                {
                    ResetLogsSizeSection();
                    GetDefaultsForReportSection();
                    SelectedCommand = GenerateLogsReportCommnd;
                }
                RaisePropertyChanged("IsReadLogsActive");
            }
        }
        public uint? ErasableLogsSize
        {
            get
            {
                return _erasableLogsSize;
            }
            set
            {
                _erasableLogsSize = value;
                RaisePropertyChanged("ErasableLogsSize");
            }
        }
        public uint? NonErasableLogsSize
        {
            get
            {
                return _nonErasableLogsSize;
            }
            set
            {
                _nonErasableLogsSize = value;
                RaisePropertyChanged("NonErasableLogsSize");
            }
        }
        public LogTypes? SelectedLogType
        {
            get
            {
                return _selectedLogType;
            }
            set
            {
                _selectedLogType = value;
                RaisePropertyChanged("SelectedLogType");
            }
        }
        /// <summary>
        /// Maps each log type to its localized display text; built once in the constructor.
        /// </summary>
        public Dictionary<LogTypes, string> LogTypes { get; }
        public int? SelectedNumberOfLogs
        {
            get
            {
                return _selectedNumberOfLogs;
            }
            set
            {
                _selectedNumberOfLogs = value;
                RaisePropertyChanged("SelectedNumberOfLogs");
            }
        }
        /// <summary>
        /// CanGenerateLogReport depends on this value, so the setter re-queries the selected
        /// command; the null check covers resets done before any command is selected.
        /// </summary>
        public ushort? StartReadingValue
        {
            get
            {
                return _startReadingValue;
            }
            set
            {
                _startReadingValue = value;
                SelectedCommand?.RaiseCanExecuteChanged();
                RaisePropertyChanged("StartReadingValue");
            }
        }

        #endregion


        #endregion

        #region Properties
        /// <summary>
        /// Derived only from Error; the Error setter raises change notices for both properties.
        /// </summary>
        public bool HasError
        {
            get
            {
                return !string.IsNullOrEmpty(Error);
            }
        }
        public string Error
        {
            get
            {
                return _error;
            }
            set
            {
                _error = value;
                RaisePropertyChanged("Error");
                RaisePropertyChanged("HasError");
            }
        }

        #endregion

        #region Construct

        #region Ctor

        /// <summary>
        /// IsReadLogsSizeActive is set after both commands exist, because its setter assigns
        /// ReadLogsSizeCommand to SelectedCommand and calls RaiseCanExecuteChanged on it.
        /// </summary>
        public SideLogsViewModel()
        {
            LogTypes = new Dictionary<LogTypes, string>()
            {
                {AT.Protocols.Pt012018.Enums.LogTypes.ErasableLog,  LanguageManager.Current.GetString("Logs_Erasable", false) },
                {AT.Protocols.Pt012018.Enums.LogTypes.NonErasableLog,  LanguageManager.Current.GetString("Logs_NonErasable", false) }
            };


            ReadLogsSizeCommand = new RelayCommand(ReadLogsSize, CanReadLogSize);
            GenerateLogsReportCommnd = new RelayCommand(GenerateLogReport, CanGenerateLogReport);

            IsReadLogsSizeActive = true;

            CommunicationManager.Current.TransmisionTypeChanged += Current_TransmisionTypeChanged;
        }


        /// <summary>
        /// Clears Error, which RunCommand fills with its USB warning, once the connection switches
        /// to the serial port.
        /// </summary>
        private void Current_TransmisionTypeChanged(global::Elf2Serwis.Models.TransmissionTypes type)
        {
            if (type == global::Elf2Serwis.Models.TransmissionTypes.SerialPort)
                Error = string.Empty;
        }

        #endregion

        #region Commands

        #region Read logs size command
        public bool CanReadLogSize()
        {
            return true;
        }
        /// <summary>
        /// The displayed sizes are cleared at once, before the device check, so old values never
        /// stay next to a new request.
        /// </summary>
        public void ReadLogsSize()
        {
            ErasableLogsSize = null;
            NonErasableLogsSize = null;
            Action action = () =>
            {
                // Removing the handler before adding it keeps it attached only once, however often
                // the command runs; this handler is never removed after a response.
                HeatMeterManager.Current.ReadLogsSizeService.ReadParameter -= ReadLogsSizeService_ReadParameter;
                HeatMeterManager.Current.ReadLogsSizeService.ReadParameter += ReadLogsSizeService_ReadParameter;
                HeatMeterManager.Current.ReadLogsSize();
            };

            RunCommand(action);
        }
        #endregion

        #region Generate logs report command
        public void GenerateLogReport()
        {
            // Runs only after RunCommand's device check, so it uses the inputs as they are at that
            // moment.
            Action action = () =>
            {
                _lastErrorCode = null;
                var logType = SelectedLogType.Value;
                var lodIndex = StartReadingValue.GetValueOrDefault();

                ReadLog(logType, lodIndex);
            };

            RunCommand(action);
        }

        public bool CanGenerateLogReport()
        {
            // HasErrors comes from ValidateViewModelBase and is separate from this class's
            // HasError/Error pair.
            return SelectedLogType != null && StartReadingValue != null && !HasErrors;
        }
        #endregion

        #endregion

        #endregion

        public override void Cleanup()
        {
            CommunicationManager.Current.TransmisionTypeChanged -= Current_TransmisionTypeChanged;
            base.Cleanup();
        }

        #region Private methods
        /// <summary>
        /// The serial-port rule applies only while the log-report section is active; reading sizes
        /// is allowed over any transmission type.
        /// </summary>
        private void RunCommand(Action acceptAction)
        {
            if (IsReadLogsActive
                    && CommunicationManager.Current.TransmissionType != global::Elf2Serwis.Models.TransmissionTypes.SerialPort)
            {
                Error = LanguageManager.String("WarningFeatureAvailableUsbConnect");
                return;
            }

            // The work runs inside the CheckDevice completion callback, so it is asynchronous and
            // only happens after the device answers.
            HeatMeterManager.Current.CheckDevice().Completed += (checkDeviceOperation, isDeviceChanged) =>
            {
                if (checkDeviceOperation.IsSuccessful == false)
                {
                    DialogManager.Current.OnShowAlert(LanguageManager.String("HeatMeterNotRespond"), LanguageManager.String("Warning"));
                    return;
                }

                // If the connected device has changed, the action runs only when the user answers
                // Yes; answering No drops it.
                if (isDeviceChanged == true)
                {
                    DialogManager.Current.OnShowQuestion(LanguageManager.String("DeviceChengedQuestionToContinue"), LanguageManager.String("Warning"), new System.Windows.MessageBoxResult[] { System.Windows.MessageBoxResult.Yes, System.Windows.MessageBoxResult.No }, (result) =>
                    {
                        if (result == System.Windows.MessageBoxResult.Yes)
                            acceptAction?.Invoke();
                    });
                }
                else
                {
                    acceptAction?.Invoke();
                }
            };
        }
        /// <summary>
        /// Reads one entry and, on success, chains to the next index. Example: start 0 and count 10
        /// read indices 0 to 9; after index 9, nextIndex is 10 and 0 + 10 &gt; 10 is false, so the
        /// success message appears.
        /// </summary>
        private void ReadLog(LogTypes logType, ushort logIndex)
        {
            // The response handler removes itself after each response, so it is attached again on
            // every call in the chain.
            HeatMeterManager.Current.ReadLogsService.ReadParameter -= ReadLogsService_ReadParameter;
            HeatMeterManager.Current.ReadLogsService.ReadParameter += ReadLogsService_ReadParameter;
            HeatMeterManager.Current.ReadLog(logType, logIndex, (e) =>
            {
                // The chain continues only when the callback reports true and the last response
                // was Ok or gave no code; otherwise it stops without a message.
                if (e && (_lastErrorCode == null || _lastErrorCode == ErrorCodes.Ok))
                {
                    var nextIndex = (ushort)(logIndex + 1);
                    // StartReadingValue and SelectedNumberOfLogs are read again at each step, not
                    // captured once; a null count counts as 1, so only the start index is read.
                    if (StartReadingValue.GetValueOrDefault() + SelectedNumberOfLogs.GetValueOrDefault(1) > nextIndex)
                    {
                        ReadLog(logType, nextIndex);
                    }
                    else
                    {
                        DialogManager.Current.OnShowMessage(string.Empty, LanguageManager.String("Message_SucessTitleMessage"));
                    }
                }
            });
        }
        /// <summary>
        /// Detaching first makes the handler fire once per ReadLog call; the stored error code is
        /// what ReadLog's callback checks.
        /// </summary>
        private void ReadLogsService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            HeatMeterManager.Current.ReadLogsService.ReadParameter -= ReadLogsService_ReadParameter;
            _lastErrorCode = responseEventArgs.ErrorCode;
            if (responseEventArgs.ErrorCode != ErrorCodes.Ok)
            {
                // With a failed response, an alert shows the localized error text and nothing is
                // sent to LogManager.
                DialogManager.Current.OnShowAlert(LanguageManager.String(responseEventArgs.ErrorCode), LanguageManager.String("Warning"));
                return;
            }

            if (responseEventArgs is LogsReadEventArgs logsReadEventArgs)
            {
                // The device serial number is read through null-conditional access, and the
                // entry's own LogIndex is passed as an int.
                LogManager.Current.OnLogSend(new Models.LogDevice(logsReadEventArgs, HeatMeterManager.Current?.Device?.SerialNumber.ToString(), (int)logsReadEventArgs.LogIndex));
            }
        }

        /// <summary>
        /// Only LogSizeReadEventArgs updates the two sizes; other response types are ignored and
        /// the sizes stay null.
        /// </summary>
        private void ReadLogsSizeService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            if (responseEventArgs is LogSizeReadEventArgs logSizeReadEventArgs)
            {
                ErasableLogsSize = logSizeReadEventArgs.ErasableLogCount;
                NonErasableLogsSize = logSizeReadEventArgs.NonErasableLogCount;
            }
        }
        private void ResetLogsSizeSection()
        {
            ErasableLogsSize = null;
            NonErasableLogsSize = null;
        }
        /// <summary>
        /// Sets every report input to null; with StartReadingValue and SelectedLogType null,
        /// CanGenerateLogReport returns false until defaults are loaded.
        /// </summary>
        private void ResetLogsReportSection()
        {
            SelectedLogType = null;
            SelectedNumberOfLogs = null;
            StartReadingValue = null;
        }
        /// <summary>
        /// Defaults used each time the report section is turned on; they replace any earlier user
        /// input.
        /// </summary>
        private void GetDefaultsForReportSection()
        {
            SelectedLogType = AT.Protocols.Pt012018.Enums.LogTypes.ErasableLog;
            SelectedNumberOfLogs = 10;
            StartReadingValue = 0;
        }
        #endregion
    }
}
