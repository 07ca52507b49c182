/*
 * Drives all traffic with one heat meter through a single shared ElfController, exposed as a
 * lazily created singleton that owns the service objects built on that controller. Most operations
 * first call CheckDevice, which queues a CheckDeviceOperation and, if no check is running, starts
 * ReadDevice on a background task. ReadDevice configures and connects the controller, then reads
 * firmware version, configuration bits, date/time, state and identifiers in that order, each step
 * waiting until its event handler has filled Device or a flag. When the identifiers arrive,
 * OnReadDeviceCompleted completes every queued operation, and their Completed handlers usually run
 * OnRequestRead, which reads a list of services one at a time and skips those that do not fit the
 * firmware version. Most writes go through RunService, which allows a single pending
 * ResponseEventArgsOperation; the State property is the signal the background loops poll and the
 * handlers set back to Waiting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Enums;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Elf2Serwis.Models.SideBarModel;
using At.Application.Elf2Serwis.Services;
using At.Application.Elf2Serwis.Services.Models;
using At.Application.Model;
using Elf2.Core;
using Elf2.Core.EventArgs;
using Elf2Serwis;
using Elf2Serwis.Models;

namespace At.Application.Elf2Serwis.Manager
{
    public class HeatMeterManager
    {
        #region - Fields -

        /// <summary>
        /// Backing field for Current; created on the first read of that property and kept for the
        /// life of the process.
        /// </summary>
        private static HeatMeterManager _current;
        /// <summary>
        /// One controller shared by every service created in the constructor, so connection
        /// settings, Timeout and Connect/Disconnect calls made here affect all of them at once.
        /// </summary>
        private readonly ElfController _elfController;

        /// <summary>
        /// Callers waiting for a device check; CheckDevice pushes onto it and OnReadDeviceCompleted
        /// pops and completes the queued entries, so several callers that ask while one check runs
        /// share its single result.
        /// </summary>
        private readonly Stack<CheckDeviceOperation> _checkDeviceOperations = new Stack<CheckDeviceOperation>();
        /// <summary>
        /// Services read by ReadConfiguration for a full refresh; the array order matters because
        /// OnRequestRead loads it into a stack and reads it from the last entry back to the first.
        /// </summary>
        private readonly BaseService[] _readConfigurationService;
        /// <summary>
        /// Services read by ReadDiagnostics, again consumed last-to-first by OnRequestRead.
        /// </summary>
        private readonly BaseService[] _readDiagnosticsService;
        private readonly BaseService[] _readReportService;

        private HeatMeterManagerState _state;

        private static readonly object _locker = new object();
        /// <summary>
        /// The single write in progress; RunService refuses to start another while it is non-null,
        /// the Set* methods return it, and BaseService_WriteParameter or the timeout in RunService
        /// clears it.
        /// </summary>
        private ResponseEventArgsOperation _responseEventArgsOperation;
        /// <summary>
        /// Response handler built afresh by each OnRequestRead run and attached to the service
        /// currently being read; a new run replaces the value held here.
        /// </summary>
        private BaseService.ReadParameterEventHandler _readParameterEventHandler;

        /// <summary>
        /// Three-valued flag steering ReadConfiguration: true after any Set* write or
        /// OnCancelWithoutAnyChanges, false after a successful full configuration read, null after
        /// identifiers of a different meter are read; only false together with an unchanged factory
        /// number allows the short date/time-only refresh.
        /// </summary>
        private bool? _refreshConfigurationByChange;

        private List<Type> _elf21ExclusiveServices;
        private readonly List<Type> _elf2ExclusiveServices;

        #endregion

        #region - Contructors -

        /// <summary>
        /// Every service is bound to the same _elfController, and some service types are created
        /// more than once (MetrologicService four times, plus separate report copies of several
        /// others), so each consumer subscribes to and reads its own instance without disturbing
        /// the others.
        /// </summary>
        private HeatMeterManager()
        {
            _elfController = new ElfController();
            IdentifierService = new IdentifierService(_elfController);
            IdentifierElf21Service = new IdentifierElf21Service(_elfController);
            MetrologicService = new MetrologicService(_elfController);
            EntryImpulsService = new EntryImpulsService(_elfController);
            ArchivesConfigService = new ArchivesConfigService(_elfController);
            MBusConfigurationService = new MBusConfigurationService(_elfController);
            ArchiveTypeService = new ArchiveTypeService(_elfController);
            MetrologicSerwiceService = new MetrologicSerwiceService(_elfController);
            ModBusConfigurationService = new ModBusConfigurationService(_elfController);
            DateTimeService = new DateTimeService(_elfController);
            BeginVolumeService = new BeginVolumeService(_elfController);
            SerialNumberService = new SerialNumberService(_elfController);
            CrcService = new CrcService(_elfController);
            Crc32Service = new Crc32Service(_elfController);
            CrcInformationSegmentService = new CrcInformationSegmentService(_elfController);
            ReceivedByteService = new ReceivedByteService(_elfController);
            ClearArchiveService = new ClearArchiveService(_elfController);
            RegistersReadService = new RegistersReadService(_elfController);
            BatteryTypeService = new BatteryTypeService(_elfController);
            EventThresholdsService = new EventThresholdsService(_elfController);
            HeatTestService = new HeatTestService(_elfController);
            VolumeDiagnosticDataService = new VolumeDiagnosticDataService(_elfController);
            RegulationSegmentService = new RegulationSegmentService(_elfController);
            AutocalibrationService = new AutocalibrationService(_elfController);
            CalibrationMetrologicService = new MetrologicService(_elfController);
            FlowTransducerCharacteristicsService = new FlowTransducerCharacteristicsService(_elfController);
            RegistersMetrologicService = new MetrologicService(_elfController);
            ReadHeatThresholdService = new ReadHeatThresholdService(_elfController);
            ArchiveService = new ArchiveService(_elfController);
            ArchiveRecordCountService = new ArchiveRecordCountService(_elfController);
            EventService = new EventService(_elfController);
            EventMaskService = new ReadEventMaskService(_elfController);


            ReportMetrologicService = new MetrologicService(_elfController);
            InformationSegmentService = new InformationSegmentService(_elfController);
            ReportInformationSegmentService = new InformationSegmentService(_elfController);
            ReportHeatThresholdService = new ReadHeatThresholdService(_elfController);
            ReportCriticalEventThresholdsService = new CriticalThresholdsService(_elfController);
            ReportMBusConfigurationService = new MBusConfigurationService(_elfController);
            ReportModBusConfigurationService = new ModBusConfigurationService(_elfController);
            ReportDateTimeService = new DateTimeService(_elfController);
            ReportEntryImpulsService = new EntryImpulsService(_elfController);
            ReportRegistersReadService = new RegistersReadService(_elfController);
            ReadLogsSizeService = new ReadLogsSizeService(_elfController);
            ReadLogsService = new ReadLogsService(_elfController);
            ReadWriteEventMaskService = new ReadWriteEventMaskService(_elfController);
            ReadArchiveService = new ReadArchiveService(_elfController);
            OperatingModeService = new OperatingModeService(_elfController);
            ReadStateService = new ReadStateService(_elfController);
            ResetEventDetailsService = new ResetEventDetailsService(_elfController);
            ReadGlobalRegisterService = new ReadGlobalRegisterService(_elfController);
            CriticalThresholdsService = new CriticalThresholdsService(_elfController);

            // Starts with five types; the identifier service type is appended later by
            // ReadConfigurationBitsForSnPrefix once the configuration bits are known.
            _elf21ExclusiveServices = new List<Type>
            {
                typeof(CriticalThresholdsService),
                typeof(ReadHeatThresholdService),
                typeof(InformationSegmentService),
                typeof(ArchiveTypeService),
                typeof(CrcInformationSegmentService)
            };

            _elf2ExclusiveServices = new List<Type>
            {
                typeof(IdentifierService)
            };

            // Because OnRequestRead pushes this array onto a stack, ReadHeatThresholdService is
            // requested first and CrcService last.
            _readConfigurationService = new BaseService[]
            {
                CrcService,
                ReceivedByteService,
                ReadWriteEventMaskService,
                BatteryTypeService,
                CriticalThresholdsService,
                EntryImpulsService,
                DateTimeService,
                ArchivesConfigService,
                ModBusConfigurationService,
                MBusConfigurationService,
                ArchiveTypeService,
                EventThresholdsService,
                MetrologicService,
                ReadHeatThresholdService
            };

            // Contains both CrcService and Crc32Service; OnRequestRead drops one of them by
            // firmware version, so only one CRC request reaches the device.
            _readDiagnosticsService = new BaseService[]
            {
                VolumeDiagnosticDataService,
                RegistersMetrologicService,
                RegistersReadService,
                ReadArchiveService,
                ReceivedByteService,
                CrcInformationSegmentService,
                CrcService,
                Crc32Service,
                DateTimeService,
                InformationSegmentService
            };

            // Report service set; ReadRaportData builds its own array with a similar list rather
            // than reading this one.
            _readReportService = new BaseService[]
            {
                DateTimeService,
                ReportEntryImpulsService,
                ReportRegistersReadService,
                ReportModBusConfigurationService,
                ReportMBusConfigurationService,
                ArchiveTypeService,
                ReportDateTimeService,
                ReportMetrologicService,
                ReportHeatThresholdService,
                ReportCriticalEventThresholdsService,
                ReportInformationSegmentService,
                IdentifierService,
                IdentifierElf21Service
            };
        }

        #endregion

        /// <summary>
        /// Removes itself first so one write produces one callback; setting State to Waiting is
        /// what ends the polling loop inside WriteOperatingMode, and the dialog shown depends only
        /// on the error code.
        /// </summary>
        private void OperatingModeService_WriteParameter(BaseService<OperatingModeModel, ResponseEventArgs> sender,
            ResponseEventArgs responseEventArgs)
        {
            OperatingModeService.WriteParameter -= OperatingModeService_WriteParameter;

            State = HeatMeterManagerState.Waiting;

            if (responseEventArgs.ErrorCode != ErrorCodes.Sucess)
            {
                DialogManager.Current.OnShowAlert(LanguageManager.String(responseEventArgs.ErrorCode),
                    LanguageManager.String("Warning"));
                return;
            }

            DialogManager.Current.OnShowMessage(string.Empty, LanguageManager.String("Message_SucessTitleMessage"));

        }

        /// <summary>
        /// Setting Waiting ends the timeout loop started by EnterHeatTestMode; checks run in the
        /// order null response, error code, exception, so a response with a failing code never
        /// reaches the exception branch.
        /// </summary>
        private void HeatTestService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            HeatTestService.ReadParameter -= HeatTestService_ReadParameter;

            State = HeatMeterManagerState.Waiting;

            if (responseEventArgs == null)
            {
                DialogManager.Current.OnShowAlert(
                    LanguageManager.Current.GetString(ErrorCodes.DataNotRecievedFromDevice), LanguageManager.Current.GetString("Warning"));
                return;
            }

            if (responseEventArgs.ErrorCode != ErrorCodes.Sucess)
            {
                DialogManager.Current.OnShowAlert(LanguageManager.Current.GetString(responseEventArgs.ErrorCode), LanguageManager.Current.GetString("Warning"));
                return;
            }

            if (responseEventArgs.Exception != null)
            {
                DialogManager.Current.OnShowAlert(responseEventArgs.Exception.Message, LanguageManager.Current.GetString("Exception_ErrorTitle"));
                return;
            }

            DialogManager.Current.OnShowMessage(string.Empty, LanguageManager.Current.GetString("Message_SucessTitleMessage"));

        }

        #region - Private methods -

        /// <summary>
        /// Entry point of a device check, started only by CheckDevice; all work runs on a
        /// background task so the caller returns at once and learns the outcome through the queued
        /// CheckDeviceOperation entries.
        /// </summary>
        private void ReadDevice()
        {
            if (!CheckConnectionSettings())
                return;

            // Every read handler below ignores events unless State is CheckDevice, and CheckDevice
            // will not start a second ReadDevice while this state holds.
            State = HeatMeterManagerState.CheckDevice;

            var task = new Task(() =>
            {
                // Waits the configured sending interval before talking to the device; the same
                // pause precedes each request in this class.
                Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                LogManager.Current.OnTraceLogSend("Elf2SerwisServices",
                    "HeatMeterManager.ReadDevice_ConfigControler");

                // Konfiguruj ElfController
                if (!ConfigController())
                {
                    LogManager.Current.OnTraceLogSend("Elf2SerwisServices",
                        "HeatMeterManager.ReadDevice ConfigControler ============= FALSE ==========");
                    Device = null;
                    OnReadDeviceCompleted(false, Device, null);
                    OnDeviceChange();
                    return;
                }

                // Otwórz połączenie
                var isConnected = _elfController.IsConnected;
                // Only connects when needed; any exception from Connect is swallowed and handled
                // as a failed connection in the finally block.
                if (!isConnected)
                {
                    LogManager.Current.OnTraceLogSend("Elf2SerwisServices",
                        "HeatMeterManager.ReadDevice_Connect");
                    try
                    {
                        isConnected = _elfController.Connect();
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        // On failure the queued check operations are discarded without OnCompleted
                        // being called, so their Completed handlers never run for this attempt;
                        // the user sees a connection alert instead.
                        if (!isConnected)
                        {
                            State = HeatMeterManagerState.Waiting;
                            Device = null;
                            OnDeviceChange();

                            _checkDeviceOperations?.Clear();

                            DialogManager.Current.OnShowAlert(LanguageManager.String("Exception_connection"),
                                LanguageManager.String("Warning"));
                        }
                    }

                    if (!isConnected)
                        return;
                }

                // Odczytaj wersję programu
                ReadFirmwareVersion();
                // Must run before the identifier step, because it sets _readPrefixSn and the
                // identifier service type used by the branch below.
                ReadConfigurationBitsForSnPrefix();

                // Odczytaj czas urządzenia
                ReadDateTime();

                // Odczytaj stan urządzenia
                ReadDeviceState();

                if (new Version(Device.ProgramVersion) >= new Version("4.0.0.0") && _readPrefixSn)
                    ReadElf21Identifiers();
                else
                    ReadIdentifiers();

                // Raises an application-wide property flag marking that a fresh device read has
                // taken place.
                System.Windows.Application.Current.Properties["NewReadDeviceForBeginVolumes"] = true;

                // The wait budget is ResponseTimeout times statesCount; with a 2000 ms response
                // timeout the loop gives up after 8000 ms.
                var deviceCheckTimeout = DateTime.Now;
                var tO = CommunicationManager.Current.ResponseTimeout;
                _elfController.Timeout = (int) tO;
                const int statesCount = 4;

                // The identifier handler ends this loop by calling OnReadDeviceCompleted, which
                // sets State to Waiting; the loop itself only watches for the timeout.
                while (State == HeatMeterManagerState.CheckDevice)
                {
                    if (DateTime.Now.Subtract(deviceCheckTimeout).TotalMilliseconds > tO * statesCount)
                    {
                        State = HeatMeterManagerState.Waiting;
                        DialogManager.Current.OnShowAlert(LanguageManager.String("HeatMeterNotRespond"),
                            LanguageManager.String("Warning"));
                        if (_elfController.IsConnected)
                            _elfController.Disconnect();
                        // Reports failure with deviceChange false, so completion handlers are told
                        // the device did not change.
                        OnReadDeviceCompleted(false, null, null, false);
                        LogManager.Current.OnTraceLogSend("Elf2SerwisServices",
                            $"HeatMeterManager.ReadDevice_timeout ==========={CommunicationManager.Current.ResponseTimeout}=======");
                        return;
                    }

                    Thread.Sleep(500);
                }
            });
            task.Start();
        }

        /// <summary>
        /// Unsubscribe-then-subscribe keeps exactly one handler attached even if an earlier read
        /// left it in place; the method blocks its thread, polling every 100 ms, until Device is
        /// non-null, which the handler sets on success.
        /// </summary>
        private void ReadFirmwareVersion()
        {
            _elfController.ProgramVersionRead -= _elfController_ProgramVersionRead;
            _elfController.ProgramVersionRead += _elfController_ProgramVersionRead;
            Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
            _elfController.ReadVersion();
            LogManager.Current.OnTraceLogSend("Elf2SerwisServices", "HeatMeterManager.ReadFirmwareVersion");

            while (Device == null)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Set by the event mask handler from the configuration bits; chooses between the two
        /// identifier services in ReadDevice.
        /// </summary>
        private bool _readPrefixSn = false;
        /// <summary>
        /// Handshake between ReadConfigurationBitsForSnPrefix and its handler; the handler sets it
        /// to true on both success and error so the wait loop always ends once a matching response
        /// arrives.
        /// </summary>
        private bool _configurationBitsRead = false;

        private void ReadConfigurationBitsForSnPrefix()
        {
            _elfController.EventMaskRead -= _elfController_EventMaskRead;
            _elfController.EventMaskRead += _elfController_EventMaskRead;

            Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
            // Reset before sending so a value left from an earlier check cannot end the wait
            // early.
            _configurationBitsRead = false;
            _elfController.ReadEventMask();
            LogManager.Current.OnTraceLogSend("Elf2SerwisServices", "HeatMeterManager.ReadConfigurationBitsForSnPrefix");

            while (!_configurationBitsRead)
            {
                Thread.Sleep(100);
            }

            // Removes both identifier types and adds back the one matching _readPrefixSn, so the
            // list holds exactly one of them after each check.
            _elf21ExclusiveServices.Remove(typeof(IdentifierElf21Service));
            _elf21ExclusiveServices.Remove(typeof(IdentifierService));
            _elf21ExclusiveServices.Add(_readPrefixSn ? typeof(IdentifierElf21Service) : typeof(IdentifierService));
        }

        /// <summary>
        /// Blocks until the handler stores the device clock in DateTimeDisplayManager; DeviceUTC
        /// having a value is the only exit condition of the loop.
        /// </summary>
        private void ReadDateTime()
        {
            _elfController.DateTimeRead -= _elfController_DateTimeRead;
            _elfController.DateTimeRead += _elfController_DateTimeRead;
            Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
            _elfController.ReadDateTime();
            LogManager.Current.OnTraceLogSend("Elf2SerwisServices", "HeatMeterManager.ReadDateTime");

            while (!DateTimeDisplayManager.Current.DeviceUTC.HasValue)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Blocks until the handler writes a state value into Device.State.
        /// </summary>
        private void ReadDeviceState()
        {
            Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
            _elfController.StateRead -= _elfController_StateRead;
            _elfController.StateRead += _elfController_StateRead;
            _elfController.ReadState();
            LogManager.Current.OnTraceLogSend("Elf2SerwisServices", "HeatMeterManager.ReadDeviceState");
            while (!Device.State.HasValue)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Returns right after sending the request; the result arrives in
        /// _elfController_IdentifiersRead, and thrown exceptions are only logged, leaving
        /// ReadDevice's timeout loop to report the failure.
        /// </summary>
        private void ReadIdentifiers()
        {
            IdentifierService.ReadParameter -= _elfController_IdentifiersRead;
            IdentifierService.ReadParameter += _elfController_IdentifiersRead;

            try
            {
                Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                LogManager.Current.OnTraceLogSend("Elf2SerwisServices", "HeatMeterManager.ReadIdentifiers");
                IdentifierService.ReadDevice();
            }
            catch (UnauthorizedAccessException)
            {
                LogManager.Current.OnTraceLogSend("Elf2SerwisServices",
                    "HeatMeterManager.ReadIdentifiers ============= UnauthorizedAccessException ==========");
            }
            catch (Exception)
            {
                LogManager.Current.OnTraceLogSend("Elf2SerwisServices",
                    "HeatMeterManager.ReadIdentifiers ============= Exception ==========");
            }
        }

        /// <summary>
        /// Same pattern as ReadIdentifiers for the longer identifier format; the result arrives in
        /// _elfController_IdentifiersElf21Read.
        /// </summary>
        private void ReadElf21Identifiers()
        {
            IdentifierElf21Service.ReadParameter -= _elfController_IdentifiersElf21Read;
            IdentifierElf21Service.ReadParameter += _elfController_IdentifiersElf21Read;

            try
            {
                Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                LogManager.Current.OnTraceLogSend("Elf2SerwisServices", "HeatMeterManager.IdentifierElf21Service");
                IdentifierElf21Service.ReadDevice();
            }
            catch (UnauthorizedAccessException)
            {
                LogManager.Current.OnTraceLogSend("Elf2SerwisServices",
                    "HeatMeterManager.IdentifierElf21Service ============= UnauthorizedAccessException ==========");
            }
            catch (Exception)
            {
                LogManager.Current.OnTraceLogSend("Elf2SerwisServices",
                    "HeatMeterManager.IdentifierElf21Service ============= Exception ==========");
            }
        }

        /// <summary>
        /// Final step of a device check; each branch ends in OnReadDeviceCompleted, which completes
        /// the waiting operations and ends ReadDevice's wait loop.
        /// </summary>
        private void _elfController_IdentifiersRead(ResponseEventArgs responseEventArgs)
        {
            IdentifierService.ReadParameter -= _elfController_IdentifiersRead;
            if (!(responseEventArgs is IdentifiersReadEventArgs args))
                return;

            if (State != HeatMeterManagerState.CheckDevice)
                return;

            // Ta sama sprawdzarka
            if (args.FactoryNumber == Device?.FactoryNumber)
            {
                State = HeatMeterManagerState.Waiting;
                OnReadDeviceCompleted(true, Device, null, false);
            }
            // Nieudana operacja odczytania identyfikatorów
            else if (args.Exception != null)
            {
                Device = null;
                OnReadDeviceCompleted(false, Device, args.Exception);
                OnDeviceChange();
                LogManager.Current.OnTraceLogSend("Elf2SerwisServices",
                    "HeatMeterManager._elfController_IdentifiersRead_Exception " + args?.Exception?.Message);
            }
            // Sprawdzono sprawdzarkę i poinformowano o tym 
            else
            {
                // A different meter: clearing the flag makes the next ReadConfiguration do a full
                // read, because only false allows the short refresh.
                _refreshConfigurationByChange = null;
                Device.FactoryNumber = args.FactoryNumber;
                Device.SerialNumber = args.SerialNumber;
                OnReadDeviceCompleted(true, Device, null);
                OnDeviceChange();
            }
        }

        /// <summary>
        /// Unlike the older identifier handler there is no same-meter branch, so every successful
        /// read overwrites both numbers, reports deviceChange true and raises DeviceChange.
        /// </summary>
        private void _elfController_IdentifiersElf21Read(ResponseEventArgs responseEventArgs)
        {
            IdentifierElf21Service.ReadParameter -= _elfController_IdentifiersElf21Read;
            if (!(responseEventArgs is FullSnReadEventArgs args))
                return;
            
            if (State != HeatMeterManagerState.CheckDevice)
                return;
            
            if (args.Exception != null)
            {
                Device = null;
                OnReadDeviceCompleted(false, Device, args.Exception);
                OnDeviceChange();
                LogManager.Current.OnTraceLogSend("Elf2SerwisServices",
                    "HeatMeterManager._elfController_IdentifiersRead_Exception " + args?.Exception?.Message);
            }
            else
            {
                _refreshConfigurationByChange = null;
                Device.FactoryNumber = args.Fn;
                Device.SerialNumber = args.Sn;
                OnReadDeviceCompleted(true, Device, null);
                OnDeviceChange();
            }
        }

        /// <summary>
        /// Creates a fresh HeatMeter holding only the program version; later steps fill in State
        /// and the identifier numbers on this same object.
        /// </summary>
        private void _elfController_ProgramVersionRead(object sender, ProgramVersionReadEventArgs e)
        {
            _elfController.ProgramVersionRead -= _elfController_ProgramVersionRead;

            if (State != HeatMeterManagerState.CheckDevice)
                return;

            if (e.Exception != null)
            {
                OnReadDeviceCompleted(false, Device, e.Exception);
                Device = null;
                OnDeviceChange();
                LogManager.Current.OnTraceLogSend("Elf2SerwisServices",
                    "HeatMeterManager._elfController_ProgramVersionRead_Exception " + e?.Exception?.Message);
                return;
            }

            Device = new HeatMeter {ProgramVersion = e.ProgramVersion};
            OnDeviceChange();
        }

        /// <summary>
        /// On success stores the device clock and its time shift; DeviceUTC becoming non-null is
        /// what releases ReadDateTime.
        /// </summary>
        private void _elfController_DateTimeRead(object sender, DateTimeReadEventArgs e)
        {
            _elfController.DateTimeRead -= _elfController_DateTimeRead;

            if (State != HeatMeterManagerState.CheckDevice)
                return;

            if (e.Exception != null)
            {
                OnReadDeviceCompleted(false, Device, e.Exception);
                Device = null;
                OnDeviceChange();
                LogManager.Current.OnTraceLogSend("Elf2SerwisServices",
                    "HeatMeterManager._elfController_DateTimeRead_Exception " + e?.Exception?.Message);
                return;
            }

            DateTimeDisplayManager.Current.DeviceUTC = e.DateTime;
            // TimeZone counts quarter hours: 4 gives 60 minutes (one hour), -8 gives -120 minutes;
            // TimeSpan accepts minute counts above 59 and normalises them.
            var quarters = e.TimeZone * 15;
            DateTimeDisplayManager.Current.TimeShift = new TimeSpan(0, quarters, 0);
        }

        private void _elfController_EventMaskRead(object sender, ResponseEventArgs responseEventArgs)
        {
            // The type test comes before unsubscribing, so responses of another argument type
            // leave the handler attached and are ignored.
            if(!(responseEventArgs is EventMaskReadEventArgs eventMaskReadEventArgs))
                return;
            
            _elfController.EventMaskRead -= _elfController_EventMaskRead;

            if (State != HeatMeterManagerState.CheckDevice)
                return;

            if (eventMaskReadEventArgs.Exception != null)
            {
                OnReadDeviceCompleted(false, Device, eventMaskReadEventArgs.Exception);
                Device = null;
                OnDeviceChange();
                LogManager.Current.OnTraceLogSend("Elf2SerwisServices",
                    "HeatMeterManager._elfController_DateTimeRead_Exception " + eventMaskReadEventArgs?.Exception?.Message);
                // Set even on failure so ReadConfigurationBitsForSnPrefix stops waiting.
                _configurationBitsRead = true;
                return;
            }
            
            // Looks up the enum names of the flag values at bit positions 24 and 25, to be
            // searched for in the mask's text form.
            var withFF = Enum.GetName(typeof(EventFlags), (EventFlags)(1 << 24));
            var withFF00 = Enum.GetName(typeof(EventFlags), (EventFlags)(1 << 25));

            // A flags enum prints its set members as comma-separated names, so both names
            // appearing in the text means both bits are set; Contains is a plain substring test.
            var flags = eventMaskReadEventArgs.WorkWithErrorMask.ToString();
            if (flags.Contains(withFF) && flags.Contains(withFF00))
            {
                System.Windows.Application.Current.Properties["PrefixSnExists"] = true;
            }
            else
            {
                System.Windows.Application.Current.Properties["PrefixSnExists"] = false;
            }

            // The result is kept both application-wide and in the field that ReadDevice uses for
            // its identifier choice.
            _readPrefixSn = (bool)System.Windows.Application.Current.Properties["PrefixSnExists"];
            
            _configurationBitsRead = true;
        }

        /// <summary>
        /// Unlike the other read handlers it does not check State; on success it fills
        /// Device.State, which releases the wait in ReadDeviceState.
        /// </summary>
        private void _elfController_StateRead(object sender, StateReadEventArgs e)
        {
            _elfController.StateRead -= _elfController_StateRead;

            if (e.Exception != null)
            {
                OnReadDeviceCompleted(false, Device, e.Exception);
                Device = null;
                OnDeviceChange();
                LogManager.Current.OnTraceLogSend("Elf2SerwisServices",
                    "HeatMeterManager._elfController_StateRead_Exception " + e?.Exception?.Message);
                return;
            }

            LogManager.Current.OnTraceLogSend("Elf2SerwisServices", "HeatMeterManager._elfController_StateRead");
            Device.State = e.State;
            OnDeviceChange();
        }

        /// <summary>
        /// Sets Waiting first, which also ends ReadDevice's wait loop, then pops as many operations
        /// as were queued on entry and gives each the same device, result and error; stack order
        /// means the most recent caller is notified first.
        /// </summary>
        private void OnReadDeviceCompleted(bool isSuccessful, HeatMeter device, Exception error,
            bool deviceChange = true)
        {
            LogManager.Current.OnTraceLogSend("Elf2SerwisServices", "HeatMeterManager.OnReadDeviceCompleted");

            State = HeatMeterManagerState.Waiting;
            for (int count = _checkDeviceOperations.Count, i = 0; i < count; i++)
            {
                CheckDeviceOperation checkDeviceOperation = _checkDeviceOperations.Pop();
                checkDeviceOperation.Device = device;
                checkDeviceOperation.IsSuccessful = isSuccessful;
                checkDeviceOperation.Error = error;
                checkDeviceOperation.OnCompleted(deviceChange);
            }
        }

        /// <summary>
        /// Returns false only when the Internet address or port cannot be turned into an endpoint;
        /// serial settings are copied without any check.
        /// </summary>
        private bool ConfigController()
        {
            var user = UserManager.Current.User;
            // ClientId comes from the logged-in user's id when it parses as uint: "42" gives 42,
            // while no user or a value like "abc" gives 0.
            _elfController.ClientId = user != null && uint.TryParse(user.UserId, out var result) 
                ? result 
                : 0;

            _elfController.NetworkNumber = CommunicationManager.Current.NetworkNumber;
            _elfController.IsUsbModule = false;

            if (CommunicationManager.Current.TransmissionType == TransmissionTypes.Internet)
            {
                try
                {
                    var host =
                        IPAddress.Parse(CommunicationManager.Current.IpAddress);
                    _elfController.Address = new IPEndPoint(host, (int) CommunicationManager.Current.InternetPort);
                }
                catch (Exception ex)
                {
                    LogManager.Current.OnExeptionLogSend(this, ex);
                    return false;
                }
            }
            else
            {
                _elfController.Parity = CommunicationManager.Current.Parity;
                _elfController.SerialPortName = CommunicationManager.Current.SerialPort;
                _elfController.BaudRate = (int) CommunicationManager.Current.UartSpeed;
            }

            return true;
        }

        /// <summary>
        /// Wykonuje operację na podstawie serwisów, listę serwisów umieszcza się w tabeli readServices.
        /// Według niej zostaną wywołane poszczególne punkty końcowe - żądania i w zakończeniu zostaje odczytana
        /// informacja za pomocą właściwości ResponseEventArgs
        /// </summary>
        /// <param name="readServices">Lista odczytywanych serwisów</param>
        private void OnRequestRead(params BaseService[] readServices)
        {
            // Shorthand that always resets State to Waiting and disconnects when the reads end.
            OnRequestRead(true, readServices);
        }

        /// <summary>
        /// Wykonuje operację na podstawie serwisów, listę serwisów umieszcza się w tabeli readServices.
        /// Według niej zostaną wywołane poszczególne punkty końcowe - żądania i w zakończeniu zostaje odczytana
        /// informacja za pomocą właściwości ResponseEventArgs
        /// </summary>
        /// <param name="setManagerStateToWaitingOnEnd">Jeżeli true to na końcu HeatMeterManager.Stete zostanie
        ///ustawia na Waitimg, w innym przypadku żadna z wartości zostanie zaktualizowana</param>
        /// <param name="readServices">Lista odczytywanych serwisów</param>
        private void OnRequestRead(bool setManagerStateToWaitingOnEnd, params BaseService[] readServices)
        {
            OnRequestRead(setManagerStateToWaitingOnEnd, null, readServices);
        }

        /// <summary>
        /// Wykonuje operację na podstawie serwisów, listę serwisów umieszcza się w tabeli readServices.
        /// Według niej zostaną wywołane poszczególne punkty końcowe - żądania i w zakończeniu zostaje odczytana
        /// informacja za pomocą właściwości ResponseEventArgs
        /// </summary>
        /// <param name="setManagerStateToWaitingOnEnd">Jeżeli true to na końcu HeatMeterManager.Stete zostanie
        /// ustawia na Waitimg, w innym przypadku żadna z wartości zostanie zaktualizowana</param>
        /// <param name="callback"></param>
        /// <param name="readServices">Lista odczytywanych serwisów</param>
        private void OnRequestRead(bool setManagerStateToWaitingOnEnd, Action<bool> callback,
            params BaseService[] readServices)
        {
            // An empty or null list returns at once: no task starts, State is not reset and no
            // callback is invoked.
            if (readServices == null || readServices.Length == 0)
            {
                return;
            }

            // Stack order reverses the arguments: OnRequestRead(CrcService, ReceivedByteService)
            // reads ReceivedByteService first and CrcService second.
            var toRead = new Stack<BaseService>(readServices);
            // Set whenever the loop stops early on an error or timeout; the continuation passes
            // its negation to the callback.
            var taskBreak = false;

            Task task = new Task(() =>
            {
                LogManager.Current.OnTraceLogSend("HeatMeterManager", $"RUN  OnRequestRead {readServices?.Length}");
                // Connects if needed; the result of Connect is not checked, so a failed connection
                // shows up later as a missing response.
                if (!_elfController.IsConnected)
                {
                    _elfController.Connect();
                }

                // Restarted after each request is sent, so each service's timeout counts from its
                // own request.
                var start = DateTime.Now;
                BaseService currentReadService = null;
                ResponseEventArgs responseEventArgs = null;
                var tO = CommunicationManager.Current.ResponseTimeout;

                // When a response arrives it is stored for the loop, the handler detaches from the
                // current service, and clearing currentReadService lets the loop start the next
                // request.
                _readParameterEventHandler = responseEvArgs =>
                {
                    responseEventArgs = responseEvArgs;
                    if (currentReadService != null)
                    {
                        currentReadService.ReadParameter -= _readParameterEventHandler;
                    }

                    currentReadService = null;
                };

                // Each pass does one thing: handle a stored response, start the next queued
                // service when none is in flight, or wait and check the timeout.
                do
                {
                    if (responseEventArgs != null)
                    {
                        // Any non-success code stops the whole run; services still on the stack
                        // are not read.
                        if (responseEventArgs.ErrorCode != ErrorCodes.Sucess)
                        {
                            DialogManager.Current.OnShowAlert(LanguageManager.String(responseEventArgs.ErrorCode),
                                LanguageManager.String("Warning"));

                            taskBreak = true;
                            break;
                        }

                        responseEventArgs = null;
                    }
                    else if (currentReadService == null && toRead.Count > 0)
                    {
                        try
                        {
                            currentReadService = toRead.Pop();

                            if (currentReadService is CrcService
                                && new Version(Device.ProgramVersion) >= new Version("3.0.0.0"))
                            {
                                currentReadService = null;
                                // continue jumps to the loop condition, which goes on while more
                                // services are queued.
                                continue;
                            }

                            if ((currentReadService is Crc32Service)
                                && new Version(Device.ProgramVersion) < new Version("3.0.0.0"))
                            {
                                currentReadService = null;
                                continue;
                            }

                            if (_elf21ExclusiveServices.Contains(currentReadService.GetType()) &&
                                new Version(Device.ProgramVersion) < new Version("4.0.0.0"))
                            {
                                currentReadService = null;
                                continue;
                            }

                            if (_elf2ExclusiveServices.Contains(currentReadService.GetType()) &&
                                new Version(Device.ProgramVersion) >= new Version("4.0.0.0"))
                            {
                                currentReadService = null;
                                continue;
                            }

                            currentReadService.ReadParameter -= _readParameterEventHandler;
                            currentReadService.ReadParameter += _readParameterEventHandler;
                            // From here on the timeout check uses this service's own Timeout
                            // instead of the global ResponseTimeout.
                            tO = currentReadService.Timeout;
                            Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                            currentReadService.ReadDevice();
                            start = DateTime.Now;
                        }
                        catch (AggregateException aggregateException)
                        {
                            if (aggregateException.InnerException is ArgumentNullException)
                            {
                                var message = "Error_" +
                                              ((ArgumentNullException) aggregateException.InnerException).ParamName;
                                DialogManager.Current.OnShowAlert(LanguageManager.Current.GetString(message),
                                    LanguageManager.Current.GetString("Exception_ErrorTitle"));
                            }
                            else
                            {
                                DialogManager.Current.OnShowAlert(aggregateException.InnerException?.Message,
                                    LanguageManager.Current.GetString("Exception_ErrorTitle"));
                            }

                            LogManager.Current.OnExeptionLogSend(this, aggregateException);
                        }
                        catch (ArgumentNullException argumentException)
                        {
                            var message = "Error_" + argumentException.ParamName;
                            LogManager.Current.OnExeptionLogSend(this, argumentException);
                            DialogManager.Current.OnShowAlert(LanguageManager.Current.GetString(message),
                                LanguageManager.Current.GetString("Exception_ErrorTitle"));
                        }
                        catch (Exception exception)
                        {
                            LogManager.Current.OnExeptionLogSend(this, exception);
                            DialogManager.Current.OnShowAlert(exception.Message, LanguageManager.String("Warning"));

                            taskBreak = true;
                            break;
                        }
                    }
                    else
                    {
                        // Allows one extra second beyond the service timeout: with a Timeout of
                        // 3000 ms the run stops after 4000 ms without a response.
                        if (DateTime.Now.Subtract(start).TotalMilliseconds > tO + 1000)
                        {
                            DialogManager.Current.OnShowAlert(LanguageManager.String("HeatMeterNotRespond"),
                                LanguageManager.String("Warning"));
                            taskBreak = true;
                            break;
                        }

                        Thread.Sleep(50);
                    }
                } while (toRead.Count > 0 || currentReadService != null);
                LogManager.Current.OnTraceLogSend("HeatMeterManager", $"END  OnRequestRead {readServices?.Length}");
            });

            // Runs after the loop ends, even if the task threw; only when requested does it reset
            // State to Waiting and disconnect, and the callback gets true only if the run was not
            // stopped early.
            task.ContinueWith(_ =>
            {
                if (setManagerStateToWaitingOnEnd)
                {
                    State = HeatMeterManagerState.Waiting;
                    if (_elfController.IsConnected)
                    {
                        _elfController.Disconnect();
                    }
                }

                callback?.Invoke(!taskBreak);
            });
            
            task.Start();
        }

        /// <summary>
        /// Starts one write and returns at once; the pending operation is created before the task
        /// starts so the calling Set* method can return it to its caller.
        /// </summary>
        private void RunService<T, TT>(BaseService<T, TT> baseService, T model)
            where T : ParameterCloneable
            where TT : ResponseEventArgs
        {
            if (baseService == null)
            {
                throw new ArgumentNullException(nameof(baseService));
            }

            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            // Only one write may be pending; a second call throws an exception with a localized
            // message until the first is completed or times out.
            if (_responseEventArgsOperation != null)
            {
                throw new Exception(LanguageManager.Current.GetString("ServiceInProgres"));
            }

            _responseEventArgsOperation = new ResponseEventArgsOperation();
            // Unsubscribe-then-subscribe keeps one completion handler per service however many
            // writes have been made through it.
            baseService.WriteParameter -= BaseService_WriteParameter<T, TT>;
            baseService.WriteParameter += BaseService_WriteParameter<T, TT>;

            var task = new Task(() =>
            {
                try
                {
                    Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                    baseService?.WriteDevice(model);
                }
                catch (Exception exception)
                {
                    // A thrown write clears the pending operation and resets State, so the
                    // continuation's wait loop exits at once.
                    _responseEventArgsOperation = null;
                    State = HeatMeterManagerState.Waiting;
                    DialogManager.Current.OnShowAlert(exception.Message,
                        LanguageManager.Current.GetString("Exception_ErrorTitle"));
                }
            });

            // Runs after WriteDevice returns, so the timeout counts from after sending; it ends
            // quietly as soon as the completion handler sets Waiting or clears the operation.
            task.ContinueWith(taskResult =>
            {
                _elfController.Timeout = (int) CommunicationManager.Current.ResponseTimeout;
                if (baseService is BeginVolumeService)
                {
                    // BeginVolumeService gets four times the normal wait: a 2000 ms response
                    // timeout becomes 8000 ms.
                    _elfController.Timeout = _elfController.Timeout * 4;
                }

                var start = DateTime.Now;

                while (true)
                {
                    if (State == HeatMeterManagerState.Waiting || _responseEventArgsOperation == null)
                    {
                        return;
                    }

                    var now = DateTime.Now;
                    if (now.Subtract(start).TotalMilliseconds >= _elfController.Timeout)
                    {
                        break;
                    }
                }

                // Reached only on timeout: the pending operation is dropped without OnCompleted
                // and the user is told the meter did not respond.
                State = HeatMeterManagerState.Waiting;
                _responseEventArgsOperation = null;

                DialogManager.Current.OnShowAlert(LanguageManager.Current.GetString("HeatMeterNotRespond"),
                    LanguageManager.Current.GetString("Exception_ErrorTitle"));
            });

            task.Start();
        }


        /// <summary>
        /// Completion handler for RunService writes; on success the operation is taken from the
        /// field and the field cleared before OnCompleted, so the completion code can start another
        /// write.
        /// </summary>
        private void BaseService_WriteParameter<T, TT>(BaseService<T, TT> sender, TT responseEventArgs)
            where T : ParameterCloneable
            where TT : ResponseEventArgs
        {
            if (responseEventArgs.ErrorCode == ErrorCodes.Sucess)
            {
                State = HeatMeterManagerState.Waiting;
                if (sender != null)
                {
                    sender.WriteParameter -= BaseService_WriteParameter<T, TT>;
                }

                var operation = _responseEventArgsOperation;
                _responseEventArgsOperation = null;
                operation?.OnCompleted(responseEventArgs);
                return;
            }

            // On an error code the pending operation is dropped without OnCompleted, and a
            // localized alert is shown for that code.
            _responseEventArgsOperation = null;
            State = HeatMeterManagerState.Waiting;
            DialogManager.Current.OnShowAlert(LanguageManager.String(responseEventArgs.ErrorCode),
                LanguageManager.String("Exception_ErrorTitle"));
        }


        #endregion

        #region - Protected methods -

        /// <summary>
        /// Invoked by the State setter on each real change, after the new value is stored.
        /// </summary>
        protected virtual void OnStateChange(HeatMeterManagerState state)
        {
            LogManager.Current.OnTraceLogSend("Elf2SerwisServices", $"HeatMeterManager.OnStateChange {state}");
            StateChange?.Invoke(this, state);
        }

        /// <summary>
        /// Raised with the current Device, which may be null after a failed check.
        /// </summary>
        protected virtual void OnDeviceChange()
        {
            DeviceChange?.Invoke(this, Device);
        }

        #endregion

        #region - Public properties -

        /// <summary>
        /// First access creates the single instance and all its services.
        /// </summary>
        public static HeatMeterManager Current => _current ?? (_current = new HeatMeterManager());

        public HeatMeterManagerState State
        {
            get => _state;
            set
            {
                // Setting the same value again raises no StateChange event.
                if (_state == value) return;
                _state = value;
                OnStateChange(_state);
            }
        }

        /// <summary>
        /// Replaced by a new HeatMeter on each successful version read and set to null when a check
        /// fails.
        /// </summary>
        public HeatMeter Device { get; private set; }

        public BaseService<IdentifierModel, ResponseEventArgs> IdentifierService { get; }

        public IdentifierElf21Service IdentifierElf21Service { get; }

        public MetrologicService MetrologicService { get; }

        public MetrologicSerwiceService MetrologicSerwiceService { get; }

        public MBusConfigurationService MBusConfigurationService { get; }

        public ArchiveTypeService ArchiveTypeService { get; }

        public ModBusConfigurationService ModBusConfigurationService { get; }

        public BaseService<DateTimeModel, ResponseEventArgs> DateTimeService { get; set; }

        public EntryImpulsService EntryImpulsService { get; }

        public ArchivesConfigService ArchivesConfigService { get; }

        public CriticalThresholdsService CriticalThresholdsService { get; }

        public InformationSegmentService InformationSegmentService { get; }

        public BaseService<InformationSegmentModel, ResponseEventArgs> ReportInformationSegmentService { get; set; }

        public BeginVolumeService BeginVolumeService { get; }

        public SerialNumberService SerialNumberService { get; }

        public CrcService CrcService { get; }

        /// <summary>
        /// Serwis sprawdzający CRC InformationSegment
        /// </summary>
        public CrcInformationSegmentService CrcInformationSegmentService { get; }

        public Crc32Service Crc32Service { get; }

        public ReceivedByteService ReceivedByteService { get; }

        public ClearArchiveService ClearArchiveService { get; }

        public RegistersReadService RegistersReadService { get; }

        public BatteryTypeService BatteryTypeService { get; }

        public EventThresholdsService EventThresholdsService { get; }

        public MetrologicService RegistersMetrologicService { get; }

        public ReadHeatThresholdService ReadHeatThresholdService { get; }

        public HeatTestService HeatTestService { get; }

        public VolumeDiagnosticDataService VolumeDiagnosticDataService { get; }

        public RegulationSegmentService RegulationSegmentService { get; }

        public AutocalibrationService AutocalibrationService { get; }

        public MetrologicService CalibrationMetrologicService { get; }

        public FlowTransducerCharacteristicsService FlowTransducerCharacteristicsService { get; }

        public BaseService<MetrologyParametersModel, ResponseEventArgs> ReportMetrologicService { get; set; }

        public BaseService<MetrologyParametersModel, ResponseEventArgs> ReportHeatThresholdService { get; set; }

        public BaseService<CriticalThresholdsModel, ResponseEventArgs> ReportCriticalEventThresholdsService { get; set; }

        public BaseService<MBusModel, ResponseEventArgs> ReportMBusConfigurationService { get; set; }

        public BaseService<ModBusModel, ResponseEventArgs> ReportModBusConfigurationService { get; set; }

        public BaseService<DateTimeModel, ResponseEventArgs> ReportDateTimeService { get; set; }

        public BaseService ReportRegistersReadService { get; set; }

        public BaseService<EntryImpulsModel, ResponseEventArgs> ReportEntryImpulsService { get; set; }

        public ReadLogsSizeService ReadLogsSizeService { get; }

        public ReadLogsService ReadLogsService { get; set; }

        public ArchiveService ArchiveService { get; }

        public ArchiveRecordCountService ArchiveRecordCountService { get; }

        public EventService EventService { get; }

        public ReadEventMaskService EventMaskService { get; }

        public ReadWriteEventMaskService ReadWriteEventMaskService { get; }

        public ReadArchiveService ReadArchiveService { get; }

        public OperatingModeService OperatingModeService { get; }

        /// <summary>
        /// This class only ever sets it to true, in ReadDiagnostics and RefreshArchiveCount.
        /// </summary>
        public bool IsDiagnosticRead { get; internal set; }

        public BaseService ReadStateService { get; set; }

        public ResetEventDetailsService ResetEventDetailsService { get; set; }

        public ReadGlobalRegisterService ReadGlobalRegisterService { get; }

        #endregion

        #region - Events -

        public event DeviceChangeHandler DeviceChange;

        public event StateChangeHandler StateChange;

        #endregion

        #region - Public mathods -

        public static Trunk[] GetAvailableTrunk()
        {
            var trunksManager = new TrunksManager();
            return trunksManager.TrunkList.ToArray();
        }

        /// <summary>
        /// Returns at once; the check runs in the background and the caller attaches to Completed
        /// on the returned operation; if a check is already running the operation just joins its
        /// queue and gets its result.
        /// </summary>
        public CheckDeviceOperation CheckDevice()
        {
            var operation = new CheckDeviceOperation();
            _checkDeviceOperations.Push(operation);

            // Jeżeli nie jesteśmy w czasie odczytu sprawdzarki, to zostanie sprawdzona
            if (State != HeatMeterManagerState.CheckDevice) ReadDevice();

            return operation;
        }

        /// <summary>
        /// Captures the factory number before the check so the handler can tell whether the same
        /// meter answered.
        /// </summary>
        public void ReadConfiguration()
        {
            if (!CheckConnectionSettings())
                return;

            var currentFactoryNumber = Device?.FactoryNumber;

            CheckDevice().Completed +=
                (checkDeviceOperation, isDeviceChanged) =>
                {
                    if (checkDeviceOperation.IsSuccessful)
                    {
                        State = HeatMeterManagerState.RefreshConfiguration;
                        // Example: the first call has no factory number and does a full read,
                        // whose success sets the flag to false; a second call on the same meter
                        // then reads only DateTimeService, and after any Set* write the flag is
                        // true so the full list is read again.
                        if (currentFactoryNumber.HasValue &&
                            currentFactoryNumber == Device?.FactoryNumber &&
                            _refreshConfigurationByChange == false)
                        {
                            OnRequestRead(DateTimeService);
                        }
                        else
                        {
                            // The callback stores the opposite of the run's success, so a failed
                            // or interrupted full read keeps the next call doing a full read.
                            OnRequestRead(true, s => { _refreshConfigurationByChange = !s; }, _readConfigurationService);
                        }
                    }
                    else
                    {
                        DialogManager.Current.OnShowAlert(LanguageManager.String("HeatMeterNotRespond"),
                            LanguageManager.String("Warning"));
                        return;
                    }
                };
        }

        /// <summary>
        /// Forces the next ReadConfiguration to do a full read and starts it straight away.
        /// </summary>
        public void OnCancelWithoutAnyChanges()
        {
            _refreshConfigurationByChange = true;
            ReadConfiguration();
        }
        
        /// <summary>
        /// If connection settings are invalid it returns without calling the callback; otherwise
        /// the callback receives whether the report read finished without an error or timeout.
        /// </summary>
        public void ReadRaportData(Action<bool> callback)
        {
            if (!CheckConnectionSettings())
                return;

            if (callback == null)
            {
                throw new ArgumentNullException(nameof(callback));
            }

            CheckDevice().Completed +=
                (checkDeviceOperation, isDeviceChanged) =>
                {
                    if (checkDeviceOperation.IsSuccessful)
                    {
                        State = HeatMeterManagerState.ReadingRaport;

                        // Read last-to-first, so ReadStateService is requested first and
                        // DateTimeService last; IdentifierService is still subject to the version
                        // filters in OnRequestRead.
                        var readServices = new BaseService[]
                        {
                            DateTimeService,
                            ReportEntryImpulsService,
                            ReportRegistersReadService,
                            ReportModBusConfigurationService,
                            ReportMBusConfigurationService,
                            ArchiveTypeService,
                            ReportDateTimeService,
                            ReportMetrologicService,
                            ReportHeatThresholdService,
                            ReportCriticalEventThresholdsService,
                            ReportInformationSegmentService,
                            IdentifierService,
                            ReadStateService
                        };

                        OnRequestRead(true, callback, readServices);
                    }
                    else
                    {
                        DialogManager.Current.OnShowAlert(LanguageManager.String("HeatMeterNotRespond"),
                            LanguageManager.String("Warning"));
                        return;
                    }
                };
        }

        /// <summary>
        /// Reads one checksum service chosen by firmware version plus the received byte count; the
        /// byte count is read first because of the stack order.
        /// </summary>
        public void RefreshCrc()
        {
            if (!CheckConnectionSettings())
                return;

            CheckDevice().Completed +=
                (checkDeviceOperation, isDeviceChanged) =>
                {
                    if (checkDeviceOperation.IsSuccessful)
                    {
                        State = HeatMeterManagerState.ReadConfiguration;
                        if (new Version(Device.ProgramVersion) < new Version("3.0.0.0"))
                        {
                            OnRequestRead(CrcService, ReceivedByteService);
                        }
                        else
                        {
                            OnRequestRead(Crc32Service, ReceivedByteService);
                        }
                    }
                    else
                    {
                        DialogManager.Current.OnShowAlert(LanguageManager.String("HeatMeterNotRespond"),
                            LanguageManager.String("Warning"));
                        return;
                    }
                };
        }

        /// <summary>
        /// RegistersMetrologicService is read before RegistersReadService because of the stack
        /// order.
        /// </summary>
        public void RefreshRegistersRead()
        {
            if (!CheckConnectionSettings())
                return;

            CheckDevice().Completed +=
                (checkDeviceOperation, isDeviceChanged) =>
                {
                    if (checkDeviceOperation.IsSuccessful)
                    {
                        State = HeatMeterManagerState.RegistersRead;
                        OnRequestRead(RegistersReadService, RegistersMetrologicService);
                    }
                    else
                    {
                        DialogManager.Current.OnShowAlert(LanguageManager.String("HeatMeterNotRespond"),
                            LanguageManager.String("Warning"));
                        return;
                    }
                };
        }

        /// <summary>
        /// Marks the diagnostic read and reads the archive record counts after a successful device
        /// check.
        /// </summary>
        public void RefreshArchiveCount()
        {
            if (!CheckConnectionSettings())
                return;

            CheckDevice().Completed += (checkDeviceOperation, isDeviceChanged) =>
            {
                if (checkDeviceOperation.IsSuccessful)
                {
                    IsDiagnosticRead = true;
                    State = HeatMeterManagerState.ReadArchiveRecords;
                    OnRequestRead(ReadArchiveService);
                }
                else
                {
                    DialogManager.Current.OnShowAlert(LanguageManager.String("HeatMeterNotRespond"),
                        LanguageManager.String("Warning"));
                    return;
                }
            };
        }

        /// <summary>
        /// Reads only the volume diagnostic data after a successful device check.
        /// </summary>
        public void RefreshVolumeDiagnosticDataService()
        {
            if (!CheckConnectionSettings())
                return;

            CheckDevice().Completed +=
                (checkDeviceOperation, isDeviceChanged) =>
                {
                    if (checkDeviceOperation.IsSuccessful)
                    {
                        State = HeatMeterManagerState.ReadConfiguration;
                        OnRequestRead(VolumeDiagnosticDataService);
                    }
                    else
                    {
                        DialogManager.Current.OnShowAlert(LanguageManager.String("HeatMeterNotRespond"),
                            LanguageManager.String("Warning"));
                        return;
                    }
                };
        }

        public void RefreshInformationSegmentService()
        {
            if (!CheckConnectionSettings())
                return;

            CheckDevice().Completed +=
                (checkDeviceOperation, isDeviceChanged) =>
                {
                    if (checkDeviceOperation.IsSuccessful)
                    {
                        State = HeatMeterManagerState.ReadInformationSegment;
                        OnRequestRead(InformationSegmentService);
                    }
                    else
                    {
                        DialogManager.Current.OnShowAlert(LanguageManager.String("HeatMeterNotRespond"),
                            LanguageManager.String("Warning"));
                        return;
                    }
                };
        }

        /// <summary>
        /// Runs without a device check; the log type and first index are set on the shared service
        /// before the read starts, and the callback receives whether it finished without an error
        /// or timeout.
        /// </summary>
        public void ReadLog(LogTypes logType, ushort firstLogIndex, Action<bool> callback)
        {
            if (!CheckConnectionSettings())
                return;

            State = HeatMeterManagerState.ReadLogs;
            ReadLogsService.SetParameters(logType, firstLogIndex);
            OnRequestRead(true, callback, ReadLogsService);
        }

        /// <summary>
        /// Runs without a device check and resets State when done.
        /// </summary>
        public void ReadLogsSize()
        {
            if (!CheckConnectionSettings())
                return;

            State = HeatMeterManagerState.ReadLogsSize;
            OnRequestRead(ReadLogsSizeService);
        }

        /// <summary>
        /// Runs without a device check; IdentifierService is still filtered by firmware version in
        /// OnRequestRead.
        /// </summary>
        public void ReadSerialNumber()
        {
            if (!CheckConnectionSettings())
                return;

            State = HeatMeterManagerState.ReadSerialNumber;
            OnRequestRead(IdentifierService);
        }

        /// <summary>
        /// Lets the caller keep State and the connection after the read by passing false.
        /// </summary>
        public void ReadSerialNumber(bool setManagerStateToWaiting)
        {
            if (!CheckConnectionSettings())
                return;

            State = HeatMeterManagerState.ReadSerialNumber;
            OnRequestRead(setManagerStateToWaiting, IdentifierService);
        }

        /// <summary>
        /// Reads the diagnostics list after a successful device check.
        /// </summary>
        public void ReadDiagnostics()
        {
            if (!CheckConnectionSettings())
                return;

            CheckDevice().Completed +=
                (checkDeviceOperation, isDeviceChanged) =>
                {
                    if (checkDeviceOperation.IsSuccessful)
                    {
                        State = HeatMeterManagerState.ReadDiagnostics;
                        IsDiagnosticRead = true;
                        OnRequestRead(_readDiagnosticsService);
                    }
                    else
                    {
                        DialogManager.Current.OnShowAlert(LanguageManager.String("HeatMeterNotRespond"),
                            LanguageManager.String("Warning"));
                        return;
                    }
                };
        }

        /// <summary>
        /// Each Set* method follows this pattern: mark the configuration as changed, set a state,
        /// start RunService, and return the pending operation, or null when the connection settings
        /// are invalid.
        /// </summary>
        public ResponseEventArgsOperation SetMetrologiclaModel(MetrologyParametersModel model)
        {
            if (!CheckConnectionSettings())
                return null;

            _refreshConfigurationByChange = true;
            State = HeatMeterManagerState.MetrologyParametersWrite;
            RunService(MetrologicService, model);

            return _responseEventArgsOperation;
        }

        public ResponseEventArgsOperation SetBeginVolumeModel(BeginVolumeModel model)
        {
            if (!CheckConnectionSettings())
                return null;

            _refreshConfigurationByChange = true;
            State = HeatMeterManagerState.BeginVolumeWrite;
            RunService(BeginVolumeService, model);

            return _responseEventArgsOperation;
        }

        public ResponseEventArgsOperation SetMetrologicSerwiceService(MetrologyParametersModel model)
        {
            if (!CheckConnectionSettings())
                return null;

            _refreshConfigurationByChange = true;
            State = HeatMeterManagerState.MetrologyServiceParametersWrite;
            RunService(MetrologicSerwiceService, model);

            return _responseEventArgsOperation;
        }

        /// <summary>
        /// Runs on the caller's thread, including the pause; State returns to Waiting as soon as
        /// ReadDevice returns, without waiting for a response.
        /// </summary>
        public void ReadBySerialNumber(SideSerialNumberModelBase model)
        {
            if (!CheckConnectionSettings())
                return;

            State = HeatMeterManagerState.ReadByFactoryNumber;
            Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
            SerialNumberService.ReadDevice(model);
            State = HeatMeterManagerState.Waiting;
        }

        /// <summary>
        /// The pause here blocks the caller's thread before the read task starts.
        /// </summary>
        public void ReadGlobalRegisters()
        {
            if (!CheckConnectionSettings())
                return;

            State = HeatMeterManagerState.ReadGlobalRegisters;
            Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
            OnRequestRead(ReadGlobalRegisterService);
        }

        /// <summary>
        /// AutocalibrationService is read before RegulationSegmentService because of the stack
        /// order.
        /// </summary>
        public void ReadTemperatureCalibration()
        {
            if (!CheckConnectionSettings())
                return;

            State = HeatMeterManagerState.TemperatureCalibrationRead;
            OnRequestRead(RegulationSegmentService, AutocalibrationService);
        }

        /// <summary>
        /// CalibrationMetrologicService is read before FlowTransducerCharacteristicsService because
        /// of the stack order.
        /// </summary>
        public void FlowTransducerCharacteristicsRead()
        {
            if (!CheckConnectionSettings())
                return;

            State = HeatMeterManagerState.FlowTransducerCharacteristicsRead;
            OnRequestRead(FlowTransducerCharacteristicsService, CalibrationMetrologicService);
        }

        /// <summary>
        /// Reads only the calibration copy of the metrology parameters, under the same state as the
        /// characteristics read.
        /// </summary>
        public void OnlyMetrologicParameterRead()
        {
            if (!CheckConnectionSettings())
                return;

            State = HeatMeterManagerState.FlowTransducerCharacteristicsRead;
            OnRequestRead(CalibrationMetrologicService);
        }

        /// <summary>
        /// Writes the temperature calibration segment without changing
        /// _refreshConfigurationByChange.
        /// </summary>
        public ResponseEventArgsOperation SerRegulationSegmentModel(RegulationSegmentModel model)
        {
            if (!CheckConnectionSettings())
                return null;

            State = HeatMeterManagerState.TemperatureCalibrationWrite;
            RunService(RegulationSegmentService, model);

            return _responseEventArgsOperation;
        }

        /// <summary>
        /// Writes through AutocalibrationService with the same model type as the regulation segment
        /// write.
        /// </summary>
        public ResponseEventArgsOperation SerAutocalibrationModel(RegulationSegmentModel model)
        {
            if (!CheckConnectionSettings())
                return null;

            State = HeatMeterManagerState.TemperatureCalibrationWrite;
            RunService(AutocalibrationService, model);

            return _responseEventArgsOperation;
        }

        /// <summary>
        /// Blocks the caller until the write completes or times out; the task polls State, which
        /// OperatingModeService_WriteParameter sets to Waiting when the device answers.
        /// </summary>
        public void WriteOperatingMode(OperatingModeModel model)
        {
            if (!CheckConnectionSettings())
                return;

            State = HeatMeterManagerState.OperatingModeSave;
            var task = new Task(() =>
            {
                Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                OperatingModeService.WriteParameter -= OperatingModeService_WriteParameter;
                OperatingModeService.WriteParameter += OperatingModeService_WriteParameter;
                OperatingModeService.WriteDevice(model);

                var start = DateTime.Now;

                do
                {
                    // With a service Timeout of 3000 ms the loop alerts and stops once 3000 ms
                    // have passed since the write was sent.
                    if (DateTime.Now.Subtract(start).TotalMilliseconds > OperatingModeService.Timeout)
                    {
                        DialogManager.Current.OnShowAlert(LanguageManager.String("HeatMeterNotRespond"),
                            LanguageManager.String("Warning"));
                        break;
                    }

                    Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                }
                while (State == HeatMeterManagerState.OperatingModeSave);
            });

            task.Start();

            try
            {
                task.Wait();
            }
            catch (AggregateException aggregateException)
            {
                if (aggregateException.InnerException is ArgumentNullException)
                {
                    var message = "Error_" + ((ArgumentNullException) aggregateException.InnerException).ParamName;
                    DialogManager.Current.OnShowAlert(LanguageManager.Current.GetString(message),
                        LanguageManager.Current.GetString("Exception_ErrorTitle"));
                }
                else
                {
                    DialogManager.Current.OnShowAlert(aggregateException.InnerException?.Message,
                        LanguageManager.Current.GetString("Exception_ErrorTitle"));
                }
            }
            catch (Exception exception)
            {
                DialogManager.Current.OnShowAlert(exception.Message, LanguageManager.Current.GetString("Exception_ErrorTitle"));
            }
            finally
            {
                OperatingModeService.WriteParameter -= OperatingModeService_WriteParameter;
                State = HeatMeterManagerState.Waiting;
            }
        }

        /// <summary>
        /// Blocks the caller only until WriteDevice returns; any response is not awaited here.
        /// </summary>
        public void WriteByFactoryNumber(SideSerialNumberModelBase model)
        {
            if (!CheckConnectionSettings())
                return;

            State = HeatMeterManagerState.WriteByFactoryNumber;
            var task = new Task(() =>
            {
                Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                SerialNumberService.WriteDevice(model);
            });

            task.Start();

            try
            {
                task.Wait();
            }
            catch (AggregateException aggregateException)
            {
                if (aggregateException.InnerException is ArgumentNullException)
                {
                    var message = "Error_" + ((ArgumentNullException) aggregateException.InnerException).ParamName;
                    DialogManager.Current.OnShowAlert(LanguageManager.Current.GetString(message),
                        LanguageManager.Current.GetString("Exception_ErrorTitle"));
                }
                else
                {
                    DialogManager.Current.OnShowAlert(aggregateException.InnerException?.Message,
                        LanguageManager.Current.GetString("Exception_ErrorTitle"));
                }
            }
            catch (Exception exception)
            {
                DialogManager.Current.OnShowAlert(exception.Message, LanguageManager.Current.GetString("Exception_ErrorTitle"));
            }
            finally
            {
                State = HeatMeterManagerState.Waiting;
            }
        }

        public void EnterHeatTestMode(HeatTestModel model)
        {
            if (!CheckConnectionSettings())
                return;

            // Exactly one of the four flags must be true: EnterHeatTest alone passes, while none
            // or two set throws before any device check starts.
            if (model == null || new[]
                {
                    model.EnterHeatTest,
                    model.LeaveTestTemperatureHeatTest,
                    model.EnterHeatTestWithVolume,
                    model.EnterTestTemperatureHeatTest
                }.Count(_ => _)
                != 1
            )
            {
                throw new ArgumentOutOfRangeException(nameof(model));
            }

            CheckDevice().Completed += (checkDeviceOperation, isDeviceChanged) =>
            {
                if (checkDeviceOperation.IsSuccessful)
                {
                    State = HeatMeterManagerState.EnterHeatTestMode;
                    HeatTestService.ReadParameter -= HeatTestService_ReadParameter;
                    HeatTestService.ReadParameter += HeatTestService_ReadParameter;
                    HeatTestService.Execute(model);

                    // Watches for a reply on a separate task; on timeout it sets Waiting, which
                    // also ends this loop on its next check.
                    Task.Factory.StartNew(() =>
                    {
                        var start = DateTime.Now;
                        var timeout = CommunicationManager.Current.ResponseTimeout;

                        while (State == HeatMeterManagerState.EnterHeatTestMode)
                        {
                            if (DateTime.Now.Subtract(start).TotalMilliseconds > timeout)
                            {
                                State = HeatMeterManagerState.Waiting;
                                DialogManager.Current.OnShowAlert(LanguageManager.String("HeatMeterNotRespond"),
                                    LanguageManager.String("Warning"));
                            }

                            Thread.Sleep((int)CommunicationManager.Current.SendingInterval);
                        }
                    });
                }
                else
                {
                    DialogManager.Current.OnShowAlert(LanguageManager.String("HeatMeterNotRespond"),
                        LanguageManager.String("Warning"));
                }
            };
        }

        /// <summary>
        /// Reads events after a successful device check.
        /// </summary>
        public void ReadEvents()
        {
            if (!CheckConnectionSettings())
                return;

            CheckDevice().Completed +=
                (checkDeviceOperation, isDeviceChanged) =>
                {
                    if (checkDeviceOperation.IsSuccessful)
                    {
                        State = HeatMeterManagerState.ReadEvents;
                        OnRequestRead(EventService);
                    }
                    else
                    {
                        DialogManager.Current.OnShowAlert(LanguageManager.String("HeatMeterNotRespond"),
                            LanguageManager.String("Warning"));
                        return;
                    }
                };
        }

        public ResponseEventArgsOperation SetMbusModel(MBusModel model)
        {
            if (!CheckConnectionSettings())
                return null;

            _refreshConfigurationByChange = true;
            State = HeatMeterManagerState.MBusWrite;
            RunService(MBusConfigurationService, model);

            return _responseEventArgsOperation;
        }

        public ResponseEventArgsOperation SetArchiveType(LastArchiveModel model)
        {
            if (!CheckConnectionSettings())
                return null;

            _refreshConfigurationByChange = true;
            State = HeatMeterManagerState.ArchiveTypeWrite;
            RunService(ArchiveTypeService, model);

            return _responseEventArgsOperation;
        }

        public ResponseEventArgsOperation SetModbusModel(ModBusModel model)
        {
            if (!CheckConnectionSettings())
                return null;

            _refreshConfigurationByChange = true;
            State = HeatMeterManagerState.MBusWrite;
            RunService(ModBusConfigurationService, model);

            return _responseEventArgsOperation;
        }

        public ResponseEventArgsOperation SetDateTimeModel(DateTimeModel model)
        {
            if (!CheckConnectionSettings())
                return null;

            _refreshConfigurationByChange = true;
            State = HeatMeterManagerState.DataTimeWrite;
            RunService(DateTimeService, model);

            return _responseEventArgsOperation;
        }

        public ResponseEventArgsOperation SetBatterytypeModel(BatteryTypeModel model)
        {
            if (!CheckConnectionSettings())
                return null;

            _refreshConfigurationByChange = true;
            State = HeatMeterManagerState.DataTimeWrite;
            RunService(BatteryTypeService, model);

            return _responseEventArgsOperation;
        }

        public ResponseEventArgsOperation SetIdentifierModel(IdentifierModel model)
        {
            if (!CheckConnectionSettings())
                return null;

            _refreshConfigurationByChange = true;
            State = HeatMeterManagerState.IdentifierDateWrite;
            RunService(IdentifierService, model);

            return _responseEventArgsOperation;
        }

        public ResponseEventArgsOperation SetIdentifierElf21Model(IdentifierElf21Model model)
        {
            if (!CheckConnectionSettings())
                return null;

            _refreshConfigurationByChange = true;
            State = HeatMeterManagerState.IdentifierDateWrite;
            RunService(IdentifierElf21Service, model);

            return _responseEventArgsOperation;
        }

        public ResponseEventArgsOperation SetEventThresholdsModel(EventThresholdsModel model)
        {
            if (!CheckConnectionSettings())
                return null;

            _refreshConfigurationByChange = true;
            State = HeatMeterManagerState.EventThresholdsWrite;
            RunService(EventThresholdsService, model);

            return _responseEventArgsOperation;
        }

        public ResponseEventArgsOperation SetArchiveModel(ArchivesConfigModel model)
        {
            if (!CheckConnectionSettings())
                return null;

            _refreshConfigurationByChange = true;
            State = HeatMeterManagerState.ArchiveConfigurationWriten;
            RunService(ArchivesConfigService, model);

            return _responseEventArgsOperation;
        }


        /// <summary>
        /// Unlike most writes it leaves _refreshConfigurationByChange unchanged.
        /// </summary>
        public ResponseEventArgsOperation ClearArchives(ArchivesConfigModel model)
        {
            if (!CheckConnectionSettings())
                return null;

            State = HeatMeterManagerState.ArchiveConfigurationWriten;
            RunService(ClearArchiveService, model);

            return _responseEventArgsOperation;
        }

        /// <summary>
        /// Goes through the write path with a model, so it is limited to one pending operation like
        /// the Set* methods.
        /// </summary>
        public ResponseEventArgsOperation ReadEventMask(EventMaskModel model)
        {
            if (!CheckConnectionSettings())
                return null;

            _refreshConfigurationByChange = true;
            State = HeatMeterManagerState.ReadEventMask;
            RunService(ReadWriteEventMaskService, model);

            return _responseEventArgsOperation;
        }

        /// <summary>
        /// Read-only variant without a model, through OnRequestRead.
        /// </summary>
        public void ReadEventMask()
        {
            if (!CheckConnectionSettings())
                return;

            State = HeatMeterManagerState.ReadEventMask;
            OnRequestRead(EventMaskService);
        }

        /// <summary>
        /// Leaves State unchanged before the read, but the end of the read still resets it to
        /// Waiting.
        /// </summary>
        public void ReadArchivesConfig()
        {
            if (!CheckConnectionSettings())
                return;

            OnRequestRead(ArchivesConfigService);
        }

        public void ResetEventDetails() 
        {
            if (!CheckConnectionSettings())
                return;

            State = HeatMeterManagerState.ConfigureEvents;
            // An array of the derived service type is passed where BaseService[] is expected,
            // which array covariance allows.
            var readServices = new ResetEventDetailsService[]
            {
                ResetEventDetailsService
            };

            OnRequestRead(readServices);
        }

        public ResponseEventArgsOperation SetEntryImpulsModel(EntryImpulsModel model)
        {
            if (!CheckConnectionSettings())
                return null;

            _refreshConfigurationByChange = true;
            State = HeatMeterManagerState.EntryImpulsWriten;
            RunService(EntryImpulsService, model);

            return _responseEventArgsOperation;
        }


        public ResponseEventArgsOperation SetFlowTransducerCharacteristicsModel(FlowTransducerCharacteristicElement model)
        {
            if (!CheckConnectionSettings())
                return null;

            State = HeatMeterManagerState.FlowTransducerCharacteristicsWrite;
            RunService(FlowTransducerCharacteristicsService, model);

            return _responseEventArgsOperation;
        }

        /// <summary>
        /// Reads archive records after a successful device check.
        /// </summary>
        public void ReadArchives()
        {
            if (!CheckConnectionSettings())
                return;

            CheckDevice().Completed +=
                (checkDeviceOperation, isDeviceChanged) =>
                {
                    if (checkDeviceOperation.IsSuccessful)
                    {
                        State = HeatMeterManagerState.ReadArchiveRecords;
                        OnRequestRead(ArchiveService);
                    }
                    else
                    {
                        DialogManager.Current.OnShowAlert(LanguageManager.String("HeatMeterNotRespond"),
                            LanguageManager.String("Warning"));
                        return;
                    }
                };
        }

        /// <summary>
        /// Reads only the archive record count after a successful device check.
        /// </summary>
        public void ReadArchiveRecordCount()
        {
            if (!CheckConnectionSettings())
                return;

            CheckDevice().Completed +=
                (checkDeviceOperation, isDeviceChanged) =>
                {
                    if (checkDeviceOperation.IsSuccessful)
                    {
                        State = HeatMeterManagerState.ReadArchiveRecordCount;
                        OnRequestRead(ArchiveRecordCountService);
                    }
                    else
                    {
                        DialogManager.Current.OnShowAlert(LanguageManager.String("HeatMeterNotRespond"),
                            LanguageManager.String("Warning"));
                        return;
                    }
                };
        }

        #endregion

        #region - Statuc helpers -

        /// <summary>
        /// Every public operation calls this first; on failure it shows an alert and sets State to
        /// Waiting.
        /// </summary>
        public bool CheckConnectionSettings()
        {
            var settingsAreCorrect = false;

            switch (CommunicationManager.Current.TransmissionType)
            {
                case TransmissionTypes.SerialPort:
                case TransmissionTypes.MBus:
                    // Serial and MBus modes only need a non-empty port name; the port is not
                    // opened here.
                    settingsAreCorrect = (!string.IsNullOrEmpty(CommunicationManager.Current.SerialPort));
                    break;

                case TransmissionTypes.Internet:
                    settingsAreCorrect = (!string.IsNullOrEmpty(CommunicationManager.Current.IpAddress));
                    if (settingsAreCorrect)
                    {
                        try
                        {
                            // The endpoint is built only as a test: an unparseable address or a
                            // port outside 0 to 65535 makes it throw, which marks the settings as
                            // incorrect.
                            new IPEndPoint(IPAddress.Parse(CommunicationManager.Current.IpAddress),
                                (int) CommunicationManager.Current.InternetPort);
                        }
                        catch (Exception)
                        {
                            settingsAreCorrect = false;
                        }
                    }

                    break;
            }

            // Internet mode reports a missing address; every other failing mode, including
            // transmission types not listed in the switch, reports a missing COM port.
            if (!settingsAreCorrect && CommunicationManager.Current.TransmissionType == TransmissionTypes.Internet)
            {
                DialogManager.Current.OnShowAlert(LanguageManager.String("NoIpAddressSet"),
                    LanguageManager.String("Warning"));
            }
            else if (!settingsAreCorrect)
            {
                DialogManager.Current.OnShowAlert(LanguageManager.String("NoComPortSet"),
                    LanguageManager.String("Warning"));
            }

            if (!settingsAreCorrect)
            {
                State = HeatMeterManagerState.Waiting;
            }

            return settingsAreCorrect;
        }

        #endregion
    }
}
