/*
 * Drives a heat meter through a data source manager. Each public command method builds a protocol
 * command, wraps it in a Frame addressed to the current network number and sends it, returning
 * only whether the send succeeded. Replies arrive later through OnFrameReceived, which matches
 * each response code and raises one typed event. Guarded methods park their payload in a field,
 * attach a one-shot StateRead handler and send a state read; HasJumper then either sends the
 * parked command or raises ActionFailed. A per-code OperationTimer, kept in the locked _timers
 * dictionary, cancels a parked operation on expiry, and Dispose cancels everything and drops all
 * subscribers.
 */
using AT.DataSources;
using AT.Protocols.Command;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Commands.Commands;
using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Enums;
using Elf2.Core.EventArgs;
using Elf2.Core.Managers;
using Elf2.Core.Models;
using Elf2.Core.Timer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Net;
using OperationTimer = Elf2.Core.Timer.OperationTimer;
using Responses = AT.Protocols.Pt012018.Commands.Responses;

namespace Elf2.Core
{
    /// <summary>
    /// Reprezentuje klasę kontrolera komunikującego się ze sterownikiem ELF.
    /// </summary>
    public class ElfController : INotifyPropertyChanged, IDisposable, ILog
    {
        /// <summary>
        /// Pole przechowujące numer sieciowy.
        /// </summary>
        private byte _networkNumber;

        /// <summary>
        /// Pole przechowujące numer sieciowy.
        /// </summary>
        public byte NetworkNumber
        {
            // Every Frame in this class is built from this field when it is constructed, so it is
            // the address carried by each outgoing command, including the ones sent later from
            // StateRead handlers.
            get { return _networkNumber; }
            set
            {
                // No equality check is made, so assigning the same number again still raises
                // PropertyChanged. A guarded command still waiting for its state reply picks up a
                // new value, because its handler builds the frame only when the reply arrives.
                _networkNumber = value;
                // The property name is passed as a string literal, so renaming the property means
                // updating this text too, or bound views stop refreshing.
                OnPropertyChanged("NetworkNumber");
            }
        }

        /// <summary>
        /// Gets or sets the client's ID.
        /// </summary>
        public uint ClientId { get; set; }

        /// <summary>
        /// Gets or sets the temperature sampling interval.
        /// </summary>
        public ushort T1 { get; set; }

        /// <summary>
        /// Pole przechowujące minimalny próg temperatury odczytu awarii.
        /// </summary>
        private byte _minThresholdTemperatureRead;

        /// <summary>
        /// Pole przechowujące menedżera źródła danych.
        /// </summary>
        private readonly DataSourceManager _dataSourceManager = new DataSourceManager();

        /// <summary>
        /// Pole przechowujące menedżera logów.
        /// </summary>
        private readonly LogManager _logManager = new LogManager();

        /// <summary>
        /// Pole przechowujące timery operacji.
        /// </summary>
        private readonly Dictionary<CommandCodes, OperationTimer> _timers = new Dictionary<CommandCodes, OperationTimer>();

        /// <summary>
        /// Pole przechowuje nazwę portu serialowego.
        /// </summary>
        private string _serialPortName;

        /// <summary>
        /// Gets or sets the serial port name.
        /// </summary>
        /// <value>
        /// The serial port name.
        /// </value>
        public string SerialPortName
        {
            get { return _serialPortName; }
            set
            {
                // The getter returns this local copy and never asks the manager back, so the two
                // stay in step only through this setter.
                _serialPortName = value;
                // Only the port name is handed over here; this setter neither opens the port nor
                // raises the IsConnected notification, which only Connect and Disconnect do.
                _dataSourceManager.SetSerialPort(value, false);
            }
        }

        /// <summary>
        /// Pole przechowujące adres IP przetwornika Ethernet-Transparent.
        /// </summary>
        private IPEndPoint _address;

        /// <summary>
        /// Gets or sets the baud rate.
        /// </summary>
        /// <value>
        /// The baud rate.
        /// </value>
        public int BaudRate
        {
            // BaudRate, Parity, IsUsbModule and Timeout keep no field in this class; reads and
            // writes go straight to the manager, so its value is the only copy there is.
            get { return _dataSourceManager.BaudRate; }
            set { _dataSourceManager.BaudRate = value; }
        }

        /// <summary>
        /// Gets or sets the parity.
        /// </summary>
        /// <value>
        /// The parity.
        /// </value>
        public Parity Parity
        {
            // This is System.IO.Ports.Parity for the host's own link, not the protocol's Parities
            // enum that WriteModbusParameters and WriteMbusParameters send to set the meter's
            // ports.
            get { return _dataSourceManager.Parity; }
            set { _dataSourceManager.Parity = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ElfController"/> is a USB module.
        /// </summary>
        /// <value>
        ///   <c>true</c> if USB module; otherwise, <c>false</c>.
        /// </value>
        public bool IsUsbModule
        {
            get { return _dataSourceManager.IsUsbModule; }
            // Passed to the manager along with the other link settings; this class never reads it
            // itself.
            set { _dataSourceManager.IsUsbModule = value; }
        }

        /// <summary>
        /// Adres IP przetwornika Ethernet-Transparent.
        /// </summary>
        public IPEndPoint Address
        {
            get { return _address; }
            set
            {
                _address = value;
                // A null endpoint is stored, so Address then reads null, but it is not passed on,
                // which leaves the host already set in the manager in place.
                if (value != null)
                {
                    // The endpoint is split into the text form of its IP address and its port
                    // number, the two parts SetHost takes; false is the same flag value the
                    // SerialPortName setter passes.
                    _dataSourceManager.SetHost(value.Address.ToString(), value.Port, false);
                }
            }
        }

        /// <summary>
        /// Gets or sets the timeout.
        /// </summary>
        /// <value>
        /// The timeout.
        /// </value>
        public int Timeout
        {
            get { return _dataSourceManager.Timeout; }
            // Besides configuring the manager, StartTimer reads this value as the length of each
            // guarded operation's timer, so a change applies to operations started afterwards, not
            // to timers already running.
            set { _dataSourceManager.Timeout = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ElfController"/> is connected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if connected; otherwise, <c>false</c>.
        /// </value>
        public bool IsConnected
        {
            // Read live from the manager on every access; PropertyChanged for it is raised only by
            // Connect and Disconnect, so a change of link state that happens any other way is not
            // announced.
            get { return _dataSourceManager.GetIsConnected(); }
        }

        /// <summary>
        /// Pole przechowujące parametr metrologiczny.
        /// </summary>
        private byte[] _metrologicParameters;

        /// <summary>
        /// Pole przechowujące segment informacyjny.
        /// </summary>
        private byte[] _informationSegmentParameters;

        /// <summary>
        /// Pole przechowujące prefix numeru seryjnego.
        /// </summary>
        private byte[] _snPrefixParameters;

        /// <summary>
        /// Pole przechowujące typ baterii i termin jej wymiany.
        /// </summary>
        private byte[] _batteryType;

        /// <summary>
        /// Pole przechowujące maski zdarzeń.
        /// </summary>
        private byte[] _eventMaskToWrite;

        /// <summary>
        /// /// Pole przechowujące tablicę impulsów cykli grzejnych.
        /// </summary>
        private uint[] _th;

        /// <summary>
        /// /// Pole przechowujące tablicę przerw cykli grzejnych.
        /// </summary>
        private uint[] _tl;

        /// <summary>
        /// Pole przechowujące charakterystykę przetwornika przepływu.
        /// </summary>
        private byte[] _flowTransducerCharacteristics;

        /// <summary>
        /// Pole przechowujące autokalibrację.
        /// </summary>
        private byte[] _autocalibration;

        /// <summary>
        /// Pole przechowujące kalibrację z parametrów ADC.
        /// </summary>
        private byte[] _calibrationWithAdcParameters;

        /// <summary>
        /// Pole przechowujące kalibrację z parametrów met.
        /// </summary>
        private byte[] _calibrationWithTemperatures;

        /// <summary>
        /// Pole przechowujące ścieżkę do pliku segmentu regulacji.
        /// </summary>
        private string _regulationSegmentFilePath;

        /// <summary>
        /// Pole przechowujące wszystkie zdarzenia progowe z jumperem.
        /// </summary>
        private byte[] _allThresholdEventWithJumperParameters;

        /// <summary>
        /// Zdarzenie zmiany właściwości.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Zdarzenie otrzymania danych logowania.
        /// </summary>
        public event EventHandler<LogEventArgs> LogData;

        /// <summary>
        /// Zdarzenie niepowodzenia akcji.
        /// </summary>
        public event EventHandler<ActionFailedEventArgs> ActionFailed;

        /// <summary>
        /// Zdarzenie odczytu stanu.
        /// </summary>
        public event EventHandler<StateReadEventArgs> StateRead;

        /// <summary>
        /// Zdarzenie odczytu wersji programu.
        /// </summary>
        public event EventHandler<ProgramVersionReadEventArgs> ProgramVersionRead;

        /// <summary>
        /// Zdarzenie odczytu minimalnego progu temperatury odczytu awarii.
        /// </summary>
        public event EventHandler<MinThresholdTemperatureReadEventArgs> MinThresholdTemperatureRead;

        /// <summary>
        /// Zdarzenie odczytu krytycznego progu zdarzenia.
        /// </summary>
        public event EventHandler<CriticalEventThresholdReadEventArgs> CriticalEventThresholdRead;

        /// <summary>
        /// Zdarzenie odczytu pełnego numer seryjny.
        /// </summary>
        public event EventHandler<FullSnReadEventArgs> FullSnRead;

        /// <summary>
        /// Zdarzenie odczytu segmentu informacyjnego.
        /// </summary>
        public event EventHandler<InformationSegmentReadEventArgs> InformationSegmentRead;

        /// <summary>
        /// Zdarzenie odczytu archiwum ostatniej konfiguracji urządzenia.
        /// </summary>
        public event EventHandler<LastDeviceConfigurationArchivReadEventArgs> LastDeviceConfigurationArchivRead;

        /// <summary>
        /// Zdarzenie odczytu wszystkich zdarzeń progowych.
        /// </summary>
        public event EventHandler<AllThresholdEventReadEventArgs> AllThresholdEventRead;

        /// <summary>
        /// Zdarzenie odczytu parametrów fabrycznych.
        /// </summary>
        public event EventHandler<FactoryParameterReadEventArgs> FactoryParameterRead;

        /// <summary>
        /// Zdarzenie odczytu ostatniego archiwum.
        /// </summary>
        public event EventHandler<LastArchivLastReadEventArgs> LastArchivLastRead;

        /// <summary>
        /// Zdarzenie zapisu prefixu numeru seryjnego.
        /// </summary>
        public event EventHandler<ResponseEventArgs> SnPrefixWritten;

        /// <summary>
        /// Zdarzenie zapisu segmentu informacyjnego.
        /// </summary>
        public event EventHandler<ResponseEventArgs> InformationSegmentWithJumperWritten;

        /// <summary>
        /// Zdarzenie zapisu ostatniego archiwum procesora pomiarowego.
        /// </summary>
        public event EventHandler<ResponseEventArgs> LastArchivLastWritten;

        /// <summary>
        /// Zdarzenie zapisuu zdarzeń progowych.
        /// </summary>
        public event EventHandler<ResponseEventArgs> AllThresholdEventWritten;

        /// <summary>
        /// Zdarzenie zapisu daty/czasu.
        /// </summary>
        public event EventHandler<ResponseEventArgs> DateTimeWritten;

        /// <summary>
        /// Zdarzenie odczytu daty/czasu.
        /// </summary>
        public event EventHandler<DateTimeReadEventArgs> DateTimeRead;

        /// <summary>
        /// Zdarzenie odczytu/zapisu numeru sieciowego.
        /// </summary>
        public event EventHandler<NetworkNumberReadOrWrittenEventArgs> NetworkNumberReadOrWritten;

        /// <summary>
        /// Zdarzenie odczytu/zapisu numeru klienta.
        /// </summary>
        public event EventHandler<ClientNumberReadOrWrittenEventArgs> ClientNumberReadOrWritten;

        /// <summary>
        /// Zdarzenie zapisu parametrów metrologicznych.
        /// </summary>
        public event EventHandler<ResponseEventArgs> MetrologicParametersWritten;

        /// <summary>
        /// Zdarzenie zapisu parametrów metrologicznych z jumperem.
        /// </summary>
        public event EventHandler<ResponseEventArgs> MetrologicParametersWrittenWithJumper;

        /// <summary>
        /// Zdarzenie odczytu parametrów metrologicznych.
        /// </summary>
        public event EventHandler<MetrologicParametersReadEventArgs> MetrologicParametersRead;

        /// <summary>
        /// Zdarzenie zapisu stanów wejść impulsowych.
        /// </summary>
        public event EventHandler<ResponseEventArgs> PulseInputConfigurationWritten;

        /// <summary>
        /// Zdarzenie odczytu stanów wejść impulsowych.
        /// </summary>
        public event EventHandler<PulseInputConfigurationReadEventArgs> PulseInputConfigurationRead;

        /// <summary>
        /// Zdarzenie zapisu konfiguracji wykonywania archiwów.
        /// </summary>
        public event EventHandler<ResponseEventArgs> ArchiveConfigurationWritten;

        /// <summary>
        /// Zdarzenie odczytu konfiguracji wykonywania archiwów.
        /// </summary>
        public event EventHandler<ArchiveConfigurationReadEventArgs> ArchiveConfigurationRead;

        /// <summary>
        /// Zdarzenie zapisu parametrów Modbus.
        /// </summary>
        public event EventHandler<ResponseEventArgs> ModbusParametersWritten;

        /// <summary>
        /// Zdarzenie odczytu parametrów Modbus.
        /// </summary>
        public event EventHandler<ModbusParametersReadEventArgs> ModbusParametersRead;

        /// <summary>
        /// Zdarzenie zapisu parametrów M-Bus.
        /// </summary>
        public event EventHandler<ResponseEventArgs> MbusParametersWritten;

        /// <summary>
        /// Zdarzenie odczytu parametrów M-Bus.
        /// </summary>
        public event EventHandler<MbusParametersReadEventArgs> MbusParametersRead;

        /// <summary>
        /// Zdarzenie zapisu progów zdarzeń.
        /// </summary>
        public event EventHandler<ResponseEventArgs> EventThresholdsWritten;

        /// <summary>
        /// Zdarzenie odczytu progów zdarzeń.
        /// </summary>
        public event EventHandler<EventThresholdsReadEventArgs> EventThresholdsRead;

        /// <summary>
        /// Zdarzenie zapisu numeru seryjnego.
        /// </summary>
        public event EventHandler<ResponseEventArgs> SerialNumberWritten;

        /// <summary>
        /// Zdarzenie zapisu numeru seryjnego producenta.
        /// </summary>
        public event EventHandler<ResponseEventArgs> FactoryNumberWritten;

        /// <summary>
        /// Zdarzenie zapisu numeru seryjnego odbiorcy.
        /// </summary>
        public event EventHandler<ResponseEventArgs> ClientNumberWritten;

        /// <summary>
        /// Zdarzenie odczytu identyfikatorów.
        /// </summary>
        public event EventHandler<IdentifiersReadEventArgs> IdentifiersRead;

        /// <summary>
        /// Zdarzenie otrzymania odpowiedzi po zapisie typu baterii.
        /// </summary>
        public event EventHandler<ResponseEventArgs> BatteryTypeWritten;

        /// <summary>
        /// Zdarzenie otrzymania danych typu baterii.
        /// </summary>
        public event EventHandler<BatteryTypeReadEventArgs> BatteryTypeRead;

        /// <summary>
        /// Zdarzenie zapisu masek zdarzeń.
        /// </summary>
        public event EventHandler<ResponseEventArgs> EventMaskWritten;

        /// <summary>
        /// Zdarzenie odczytu masek zdarzeń.
        /// </summary>
        public event EventHandler<EventMaskReadEventArgs> EventMaskRead;

        /// <summary>
        /// Zdarzenie odczytu daty początku sezonu.
        /// </summary>
        public event EventHandler<SeasonStartDateReadEventArgs> SeasonStartDateRead;

        /// <summary>
        /// Zdarzenie odczytu numeru sieciowego.
        /// </summary>
        public event EventHandler<NetworkNumberReadEventArgs> NetworkNumberRead;

        /// <summary>
        /// Zdarzenie wyzerowania/ustawienia czasu pracy krytycznej.
        /// </summary>
        public event EventHandler<ResponseEventArgs> WorkTimeReset;

        /// <summary>
        /// Zdarzenie zapisu wartości zmierzonych objętości.
        /// </summary>
        public event EventHandler<ResponseEventArgs> VolumeValueWritten;

        /// <summary>
        /// Zdarzenie wyzerowania energii i objętości.
        /// </summary>
        public event EventHandler<ResponseEventArgs> VolumeAndEnergyReset;

        /// <summary>
        /// Zdarzenie wyczyszczenia archiwów.
        /// </summary>
        public event EventHandler<ResponseEventArgs> ArchivesCleared;

        /// <summary>
        /// Zdarzenie odczytu ostatnich rekordów archiwów.
        /// </summary>
        public event EventHandler<ArchiveRecordsReadEventArgs> LatestArchiveRecordsRead;

        /// <summary>
        /// Zdarzenie odczytu ilości rekordów archiwów.
        /// </summary>
        public event EventHandler<ArchiveRecordCountReadEventArgs> ArchiveRecordCountRead;

        /// <summary>
        /// Zdarzenie odczytu wybranych rekordów archiwum.
        /// </summary>
        public event EventHandler<ArchiveRecordsReadEventArgs> SelectedArchiveRecordsRead;

        /// <summary>
        /// Zdarzenie wejścia w tryb regulacji bezpośredniej.
        /// </summary>
        public event EventHandler<ResponseEventArgs> DirectRegulationModeEntered;

        /// <summary>
        /// Zdarzenie wejścia w tryb regulacji z normalizacją.
        /// </summary>
        public event EventHandler<ResponseEventArgs> NormalizationRegulationModeEntered;

        /// <summary>
        /// Zdarzenie odczytu współczynników normalizacji.
        /// </summary>
        public event EventHandler<NormalizedCoefficientsReadEventArgs> NormalizedCoefficientsRead;

        /// <summary>
        /// Zdarzenie zapisu segmentu regulacji.
        /// </summary>
        public event EventHandler<ResponseEventArgs> RegulationSegmentWritten;

        /// <summary>
        /// Zdarzenie odczytu segmentu regulacji.
        /// </summary>
        public event EventHandler<RegulationSegmentReadEventArgs> RegulationSegmentRead;

        /// <summary>
        /// Zdarzenie zapisu charakterystyki przetwornika przepływu.
        /// </summary>
        public event EventHandler<ResponseEventArgs> FlowTransducerCharacteristicsWritten;

        /// <summary>
        /// Zdarzenie odczytu charakterystyki przetwornika przepływu.
        /// </summary>
        public event EventHandler<FlowTransducerCharacteristicsReadEventArgs> FlowTransducerCharacteristicsRead;

        /// <summary>
        /// Zdarzenie odczytu autokalibracji.
        /// </summary>
        public event EventHandler<AutocalibrationReadEventArgs> AutocalibrationRead;

        /// <summary>
        /// Zdarzenie zapisu autokalibracji.
        /// </summary>
        public event EventHandler<ResponseEventArgs> AutocalibrationWritten;

        /// <summary>
        /// Zdarzenie kalibracji z parametrów ADC.
        /// </summary>
        public event EventHandler<ResponseEventArgs> CalibratedWithAdcParameters;

        /// <summary>
        /// Zdarzenie kalibracji Lesense.
        /// </summary>
        public event EventHandler<ResponseEventArgs> LesenseCalibrated;

        /// <summary>
        /// Zdarzenie kalibracji z parametrów temperatur obwodowych.
        /// </summary>
        public event EventHandler<ResponseEventArgs> CalibratedWithTemperatures;

        /// <summary>
        /// Zdarzenie wejścia w tryb testu grzania.
        /// </summary>
        public event EventHandler<ResponseEventArgs> HeatTestModeEntered;

        /// <summary>
        /// Zdarzenie wejścia w tryb testu grzania.
        /// </summary>
        public event EventHandler<ResponseEventArgs> TestVolumeHeatTestModeEntered;

        /// <summary>
        /// Zdarzenie wejścia w tryb testu grzania.
        /// </summary>
        public event EventHandler<ResponseEventArgs> TestTemperatureHeatTestModeEntered;

        /// <summary>
        /// Zdarzenie wyjścia z trybu testu grzania.
        /// </summary>
        public event EventHandler<ResponseEventArgs> TestTemperatureHeatTestModeLeft;

        /// <summary>
        /// Zdarzenie zmiany trybu kalibracji przetwornika przepływu.
        /// </summary>
        public event EventHandler<ResponseEventArgs> FlowTransducerCalibrationModeSet;

        /// <summary>
        /// Zdarzenie zmiany trybu legalizacji przetwornika przepływu.
        /// </summary>
        public event EventHandler<ResponseEventArgs> FlowTransducerLegalizationModeSet;

        /// <summary>
        /// Zdarzenie wejścia w tryb testu grzania.
        /// </summary>
        public event EventHandler<ResponseEventArgs> HeatTestModeEnteredWithOneSecIntegration;

        /// <summary>
        /// Zdarzenie odczytu danych diagnostycznych.
        /// </summary>
        public event EventHandler<ReceivedByteCountReadEventArgs> ReceivedByteCountRead;

        /// <summary>
        /// Zdarzenie odczytu crc od ostatniego resetu.
        /// </summary>
        public event EventHandler<ProgramCrcReadEventArgs> ProgramCrcRead;

        /// <summary>
        /// Zdarzenie odczytu wersji programu oraz crc od ostatniego resetu.
        /// </summary>
        public event EventHandler<ProgramVersionAndCrcReadEventArgs> ProgramVersionAndCrcRead;

        /// <summary>
        /// Zdarzenie odczytu crc32 - crc16.
        /// </summary>
        public event EventHandler<ProgramCrc32ReadEventArgs> ProgramCrc32Read;

        /// <summary>
        /// Zdarzenie odczytu wersji programu oraz crc32 - crc16.
        /// </summary>
        public event EventHandler<ProgramVersionAndCrc32ReadEventArgs> ProgramVersionAndCrc32Read;

        /// <summary>
        /// Zdarzenie ustawienia wirtualnego jumpera.
        /// </summary>
        public event EventHandler<ResponseEventArgs> VirtualJumperSet;

        /// <summary>
        /// Zdarzenie odczytu danych diagnostycznych.
        /// </summary>
        public event EventHandler<DiagnosticDataReadEventArgs> DiagnosticDataRead;

        /// <summary>
        /// Zdarzenie odczytu rejestrów.
        /// </summary>
        public event EventHandler<RegistersReadEventArgs> RegistersRead;

        /// <summary>
        /// Zdarzenie zmiany trybu pracy.
        /// </summary>
        public event EventHandler<ResponseEventArgs> WorkModeChanged;

        /// <summary>
        /// Zdarzenie odczytu trybu pracy.
        /// </summary>
        public event EventHandler<WorkModeReadEventArgs> WorkModeRead;

        /// <summary>
        /// Zdarzenie wykonania testu wyświetlacza.
        /// </summary>
        public event EventHandler<ResponseEventArgs> DisplayTested;

        /// <summary>
        /// Zdarzenie odczytu/zapisu timeout'a wyświetlacza.
        /// </summary>
        public event EventHandler<DisplayTimeoutReadOrWrittenEventArgs> DisplayTimeoutReadOrWritten;

        /// <summary>
        /// Zdarzenie odczytu danych modułów komunikacyjnych.
        /// </summary>
        public event EventHandler<ModuleDataReadEventArgs> ModuleDataRead;

        /// <summary>
        /// Zdarzenie odczytu liczników zdarzeń.
        /// </summary>
        public event EventHandler<EventsReadEventArgs> EventsRead;

        /// <summary>
        /// Zdarzenie ostatnich pomiarów napięcia.
        /// </summary>
        public event EventHandler<BatteryVoltageReadEventArgs> BatteryVoltageRead;

        /// <summary>
        /// Zdarzenie wyzerowania liczników zdarzeń.
        /// </summary>
        public event EventHandler<ResponseEventArgs> EventsReset;

        /// <summary>
        /// Zdarzenie odczytu rozmiarów logów.
        /// </summary>
        public event EventHandler<LogSizeReadEventArgs> LogSizeRead;

        /// <summary>
        /// Zdarzenie odczytu logów.
        /// </summary>
        public event EventHandler<LogsReadEventArgs> LogsRead;

        /// <summary>
        /// Zdarzenie bezpośredniego odczytu rejestrów energii.
        /// </summary>
        public event EventHandler<GlobalRegisterReadEventArgs> GlobalRegisterRead;

        /// <summary>
        /// Inicjuje nową instancję klasy komunikującej się ze sterownikiem ELF.
        /// </summary>
        public ElfController()
        {
            // Both subscriptions last for the object's whole life and are undone only in
            // Dispose(bool), which removes the same two handlers.
            _dataSourceManager.LogData += OnLogData;
            // Every reply, whichever method caused it, comes in through this single handler;
            // replies are not paired with their requests, only dispatched by their command code.
            _dataSourceManager.FrameReceived += OnFrameReceived;
        }

        /// <summary>
        /// Method used to establish a connection.
        /// </summary>
        /// <returns>True if connected, otherwise false</returns>
        public bool Connect()
        {
            // The manager's result is captured first so that the change notification can be raised
            // whatever the outcome, then returned unchanged.
            var result = _dataSourceManager.Connect();
            // Raised even when connecting failed, so bound views re-read IsConnected in both
            // cases.
            OnPropertyChanged("IsConnected");
            return result;
        }

        /// <summary>
        /// Method used to end communication with a module.
        /// </summary>
        public void Disconnect()
        {
            // Disconnecting leaves guarded operations pending: their handlers stay attached and
            // their timers keep running until they expire or CancelAll is called. The notification
            // is raised after the call, as in Connect.
            _dataSourceManager.Disconnect();
            OnPropertyChanged("IsConnected");
        }

        /// <summary>
        /// The method corresponds to reading meter software version.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadShortVersion()
        {
            // The short version request; its reply arrives as ProgramVersionElf1ReadResponse and
            // raises ProgramVersionRead with the version text taken from the response as it is.
            ProgramVersionElf1Read read = new ProgramVersionElf1Read();
            Frame frame = new Frame(_networkNumber, read);
            // SendData reports only whether the frame could be sent; the meter's answer, or none
            // at all, comes later through OnFrameReceived, so true does not mean the meter
            // replied.
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading meter software version and crc.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadVersion()
        {
            // Its reply is also surfaced as ProgramVersionRead, but with text built from four
            // numbers, so a listener cannot tell from the event which of the two version requests
            // produced it.
            ProgramVersionElf2Read read = new ProgramVersionElf2Read();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading meter state.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadState()
        {
            // Besides direct use, every guarded method calls this as its first step; the reply
            // raises StateRead, which runs the caller's own subscribers and every pending guarded
            // handler together.
            StateRead read = new StateRead();
            Frame frame = new Frame(_networkNumber, read);
            // One state reply serves every handler attached at that moment, so a state read sent
            // for any reason, including a direct call to this method, triggers each parked
            // operation.
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to writing meter date and time.
        /// </summary>
        /// <param name="dateTime">Aktualny czas licznika.</param>
        /// <param name="timeZone">Strefa czasowa.</param>
        /// <param name="savingTime">Czy licznik obsługuje czas letni.</param>
        public bool WriteDateTime(DateTime dateTime, sbyte timeZone, bool savingTime)
        {
            // ClientId is read from the property at call time and embedded in the command, as in
            // every write here that takes it; timeZone and savingTime go through unchanged.
            DateTimeWrite write = new DateTimeWrite(ClientId, dateTime, timeZone, savingTime);
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading meter date and time.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadDateTime()
        {
            // The reply raises DateTimeRead with date, time zone and the summer-time flag, the
            // same three values WriteDateTime sends.
            DateTimeRead write = new DateTimeRead();
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading meter network number.
        /// </summary>
        /// <param name="serialNumber">Numer seryjny.</param>
        public bool ReadNetworkNumber(uint serialNumber)
        {
            // A null new number is what separates this read from WriteNetworkNumber, which builds
            // the same command with a byte; the meter is picked by its serial number together with
            // ClientId.
            NetworkNumberReadWrite write = new NetworkNumberReadWrite(ClientId, serialNumber, null);
            Frame frame = new Frame(_networkNumber, write);
            // The reply is dispatched under NetworkNumberReadOrWriteResponse, where the number
            // reported comes from the reply frame's content rather than from the response body.
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading meter network number.
        /// </summary>
        public bool ReadNetworkNumber()
        {
            // A different command from the overload above: only ClientId is sent, and the reply,
            // under NetworkNumberReadResponse, raises NetworkNumberRead with serial, factory
            // number, PID and client number besides the network number.
            NetworkNumberRead write = new NetworkNumberRead(ClientId);
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to writing meter network number.
        /// </summary>
        /// <param name="serialNumber">Numer seryjny licznika.</param>
        /// <param name="newNetworkNumber">Nowy numer sieciowy.</param>
        public bool WriteNetworkNumber(uint serialNumber, byte newNetworkNumber)
        {
            // The frame still goes to the current _networkNumber; nothing here sets NetworkNumber
            // to newNetworkNumber, so later commands keep the old address until the property is
            // assigned.
            NetworkNumberReadWrite write = new NetworkNumberReadWrite(ClientId, serialNumber, newNetworkNumber);
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading meter client number.
        /// </summary>
        /// <param name="serialNumber">Numer seryjny licznika.</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadClientNumber(uint serialNumber)
        {
            // Only the serial number is passed; the write overload adds ClientId and the new
            // number to the same ClientNumberReadWrite type. A read reply, under
            // ClientNumberReadResponse, raises ClientNumberReadOrWritten.
            ClientNumberReadWrite write = new ClientNumberReadWrite(serialNumber);
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to writing meter client number.
        /// </summary>
        /// <param name="serialNumber">Numer seryjny licznika.</param>
        /// <param name="clientNumber">Numer seryjny odbiorcy.</param>
        public bool WriteClientNumber(uint serialNumber, uint clientNumber)
        {
            // Same command type as the read above, told apart by the extra ClientId and client
            // number arguments.
            ClientNumberReadWrite write = new ClientNumberReadWrite(ClientId, serialNumber, clientNumber);
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to writing metrologic parameters.
        /// </summary>
        /// <param name="unit">Jednostka impulsu wyjściowego.</param>
        /// <param name="pulseOutputType">Typ impulsu wyjściowego.</param>
        public bool WriteMetrologicParameters(PulseOutputUnits unit, PulseOutputTypes pulseOutputType)
        {
            // This overload writes only the pulse output unit and type and has no guarded form;
            // its reply raises MetrologicParametersWritten, a different event from the one the
            // jumper overload's reply raises.
            MetrologicParametersWrite requestFrame = new MetrologicParametersWrite(ClientId, unit, pulseOutputType);
            Frame frame = new Frame(_networkNumber, requestFrame);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to writing metrologic parameters - in OFF meter state.
        /// </summary>
        /// <param name="dn">średnica nominalna.</param>
        /// <param name="workMode">tryb pracy.</param>
        /// <param name="location">Lokalizacja miejsca pomiaru.</param>
        /// <param name="dtInsensitivityThreshold">Próg czułości delta T.</param>
        /// <param name="coolnessThreshold">Próg ignorowania zimnej wody.</param>
        /// <param name="qp">Maksymalny przepływ.</param>
        /// <param name="qs">Przepływ znamionowy.</param>
        /// <param name="qStart">Przepływ początkowy.</param>
        /// <param name="minimumFlowThreshold">Próg minimalnego przepływu.</param>
        /// <param name="trunkId">Identyfikator "Trunk ID in hexadecimal format."</param>
        /// <param name="checkState">Check need for jumper</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool WriteMetrologicParameters(DnValues dn, WorkModes workMode, Locations location, byte dtInsensitivityThreshold, ushort coolnessThreshold, ushort qp, ushort qs, ushort qStart, ushort minimumFlowThreshold, ushort trunkId, bool checkState)
        {
            // With checkState false no state read is made and the command goes out at once; its
            // reply raises MetrologicParametersWrittenWithJumper just as on the guarded path.
            if (!checkState)
            {
                MetrologicParametersJumperWrite writeFrame = new MetrologicParametersJumperWrite(ClientId, dn, workMode, location, dtInsensitivityThreshold, coolnessThreshold, qp, qs, qStart, minimumFlowThreshold, trunkId);
                Frame frame = new Frame(_networkNumber, writeFrame);
                return _dataSourceManager.SendData(frame);
            }
            // The command is built now, so the current ClientId and all arguments are frozen in
            // its bytes; the handler rebuilds the command from these bytes when the state reply
            // arrives, and later changes to ClientId do not reach it.
            MetrologicParametersJumperWrite metrologicParametersWrite = new MetrologicParametersJumperWrite(ClientId, dn, workMode, location, dtInsensitivityThreshold, coolnessThreshold, qp, qs, qStart, minimumFlowThreshold, trunkId);
            _metrologicParameters = metrologicParametersWrite.RawBytes;
            // Removing before adding keeps at most one subscription: removing a handler that is
            // not attached does nothing, and a repeated call while one is pending replaces the
            // parked bytes instead of queueing a second send.
            StateRead -= StateReadToWriteMetrologicParameters;
            StateRead += StateReadToWriteMetrologicParameters;
            // The handler and payload are in place before the state read goes out, so even a fast
            // reply finds them.
            if (ReadState())
            {
                // Started only after a successful send; if the state reply never comes, expiry
                // detaches the handler and drops the parked bytes. After a successful handler run
                // the timer still fires later, but by then the handler is already detached and the
                // field already empty.
                StartTimer(CommandCodes.MetrologicParametersJumperWrite);
                return true;
            }

            // No state read went out, so no reply will come; the payload and handler are undone
            // here at once, since no timer was started to do it.
            _metrologicParameters = null;
            StateRead -= StateReadToWriteMetrologicParameters;
            return false;
        }

        /// <summary>
        /// The method corresponds to reading metrologic parameters.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadMetrologicParameters()
        {
            // The reply carries both groups of metrologic values, the pulse output settings and
            // the DN, work mode, location, thresholds, flows and trunk id, in one
            // MetrologicParametersRead event.
            MetrologicParametersRead readFrame = new MetrologicParametersRead();
            Frame frame = new Frame(_networkNumber, readFrame);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to writing pulse input configurations.
        /// </summary>
        /// <param name="pulseInput1">Wartość wejścia impulsowego 1.</param>
        /// <param name="pulseInput2">Wartość wejścia impulsowego 2.</param>
        /// <param name="pulseInput3">Wartość wejścia impulsowego 3.</param>
        /// <param name="pulseInput4">Wartość wejścia impulsowego 4.</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool WritePulseInputConfiguration(PulseInputConfiguration pulseInput1, PulseInputConfiguration pulseInput2, PulseInputConfiguration pulseInput3, PulseInputConfiguration pulseInput4)
        {
            // All four inputs are always written together; there is no form that changes one input
            // alone, so values for the other three must be supplied too.
            PulseInputConfigurationWrite writeFrame = new PulseInputConfigurationWrite(ClientId, pulseInput1, pulseInput2, pulseInput3, pulseInput4);
            Frame frame = new Frame(_networkNumber, writeFrame);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading pulse input configurations.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadPulseInputConfiguration()
        {
            // The reply raises PulseInputConfigurationRead with the four configurations in the
            // same order as the write takes them.
            PulseInputConfigurationRead read = new PulseInputConfigurationRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to writing archive configuration parameters.
        /// </summary>
        /// <param name="minuteArchiveCycle">Cykl wykonywania archiwum minutowego.</param>
        /// <param name="hourArchiveMinute">Wyliczane co godzinę w minucie.</param>
        /// <param name="dayArchiveHour">Wyliczane co dobę !w wybraną godzinę.</param>
        /// <param name="monthArchiveDay">Wyliczane co miesiąc w dniu.</param>
        /// <param name="yearArchiveMonth">Wyliczane co rok w miesiącu.</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool WriteArchiveConfiguration(ushort minuteArchiveCycle, byte hourArchiveMinute, byte dayArchiveHour, byte monthArchiveDay, byte yearArchiveMonth)
        {
            // No range checks are made here; each value is passed as given, so for example 75 for
            // hourArchiveMinute is sent unchanged. minuteArchiveCycle is a ushort, the other four
            // single bytes.
            ArchiveConfigurationWrite writeFrame = new ArchiveConfigurationWrite(ClientId, minuteArchiveCycle, hourArchiveMinute, dayArchiveHour, monthArchiveDay, yearArchiveMonth);
            Frame frame = new Frame(_networkNumber, writeFrame);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading archive configuration parameters.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadArchiveConfiguration()
        {
            // The reply raises ArchiveConfigurationRead with the five values in the order
            // WriteArchiveConfiguration takes them.
            ArchiveConfigurationRead read = new ArchiveConfigurationRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to writing modbus interface parameters.
        /// </summary>
        /// <param name="baudRate">Prędkość transmisji Modbus.</param>
        /// <param name="address">Adres Modbus.</param>
        /// <param name="parity">Parzystość Modbus.</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool WriteModbusParameters(ModbusBaudRates baudRate, byte address, Parities parity)
        {
            // These protocol enums set the meter's own Modbus port; they do not touch this
            // controller's BaudRate or Parity, which belong to the host link.
            ModbusParametersWrite writeFrame = new ModbusParametersWrite(ClientId, baudRate, address, parity);
            Frame frame = new Frame(_networkNumber, writeFrame);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading modbus interface parameters.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadModbusParameters()
        {
            // The reply raises ModbusParametersRead with baud rate, address and parity.
            ModbusParametersRead read = new ModbusParametersRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to writing Mbus parameters.
        /// </summary>
        /// <param name="baudRate">Prędkość transmisji M-Bus.</param>
        /// <param name="address">Adres M-Bus.</param>
        /// <param name="parity">Parzystość M-Bus.</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool WriteMbusParameters(MbusBaudRates baudRate, byte address, Parities parity)
        {
            // Same shape as the Modbus write but with MbusBaudRates and its own command, so the
            // two meter ports are configured independently of each other.
            MbusParametersWrite writeFrame = new MbusParametersWrite(ClientId, baudRate, address, parity);
            Frame frame = new Frame(_networkNumber, writeFrame);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading Mbus parameters.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadMbusParameters()
        {
            // The reply raises MbusParametersRead with baud rate, address and parity.
            MbusParametersRead read = new MbusParametersRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to writing event thresholds.
        /// </summary>
        /// <param name="flowMeterDamagedTemperatureDifferenceThreshold">Próg różnicy temperatur uszkodzenia przetwornika.</param>
        /// <param name="flowMeterDamagedDuration">Czas przekroczenia progu różnicy temperatur uszkodzenia przetwornika.</param>
        /// <param name="byteCountThreshold">Próg liczby przekroczeń dopuszczalnej liczby bajtów pod rząd.</param>
        /// <param name="reverseVolumeThreshold">Próg przepływu przy którym wykrywany jest przepływ wsteczny.</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool WriteEventThresholds(byte flowMeterDamagedTemperatureDifferenceThreshold, byte flowMeterDamagedDuration, uint byteCountThreshold, ushort reverseVolumeThreshold)
        {
            // The two flow meter values are single bytes, so at most 255 each; byteCountThreshold
            // is a uint and reverseVolumeThreshold a ushort. ClientId is taken from the property.
            EventThresholdsWrite writeFrame = new EventThresholdsWrite(ClientId, flowMeterDamagedTemperatureDifferenceThreshold, flowMeterDamagedDuration, byteCountThreshold, reverseVolumeThreshold);
            Frame frame = new Frame(_networkNumber, writeFrame);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading event thresholds.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadEventThresholds()
        {
            // The reply raises EventThresholdsRead with the same four values the write sends.
            EventThresholdsRead read = new EventThresholdsRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to writing meter serial number.
        /// </summary>
        /// <param name="serialNumber">Numer seryjny licznika.</param>
        public bool WriteSerialNumber(uint serialNumber)
        {
            // SerialNumberWrite is built without ClientId, unlike most writes here, and has no
            // guarded form.
            SerialNumberWrite write = new SerialNumberWrite(serialNumber);
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to writing meter factory number.
        /// </summary>
        /// <param name="factoryNumber">Numer seryjny producenta.</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool WriteFactoryNumber(uint factoryNumber)
        {
            // Like WriteSerialNumber, no ClientId is passed; the reply raises
            // FactoryNumberWritten.
            FactoryNumberWrite write = new FactoryNumberWrite(factoryNumber);
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to writing meter client number.
        /// </summary>
        /// <param name="clientNumber">Numer seryjny odbiorcy.</param>
        public bool WriteClientNumber(uint clientNumber)
        {
            // This overload uses ClientNumberWrite with ClientId and the new number but no serial
            // number; its reply raises ClientNumberWritten.
            ClientNumberWrite write = new ClientNumberWrite(ClientId, clientNumber);
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading identifiers.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadIdentifiers()
        {
            // ClientId goes into the request; the reply raises IdentifiersRead with serial,
            // factory number, PID and client number.
            IdentifierRead read = new IdentifierRead(ClientId);
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to writing battery type.
        /// </summary>
        /// <param name="batteryType">Typ zasilania.</param>
        /// <param name="lowBatteryVoltageThreshold">Próg niskiego napięcia zasilania.</param>
        /// <param name="workTimeLimit">Parametr opisujący czas pracy na baterii.</param>
        /// <param name="checkState">Sprawdź czy wymagany jest jumper</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool WriteBatteryType(byte batteryType, ushort lowBatteryVoltageThreshold, ushort workTimeLimit, bool checkState)
        {
            // Unguarded path: the battery settings are sent at once and the reply raises
            // BatteryTypeWritten.
            if (!checkState)
            {
                BatteryTypeWrite writeFrame = new BatteryTypeWrite(ClientId, batteryType, lowBatteryVoltageThreshold, workTimeLimit);
                Frame frame = new Frame(_networkNumber, writeFrame);
                return _dataSourceManager.SendData(frame);
            }

            // The old subscription is removed before the payload is replaced and the new one is
            // attached only after it, so the handler can never run between these lines and find
            // the field holding something else.
            StateRead -= StateReadToWriteBatteryType;
            BatteryTypeWrite batteryTypeWrite = new BatteryTypeWrite(ClientId, batteryType, lowBatteryVoltageThreshold, workTimeLimit);
            _batteryType = batteryTypeWrite.RawBytes;
            StateRead += StateReadToWriteBatteryType;
            // As in the metrologic write, the state read is sent only after the handler and
            // payload are in place.
            if (ReadState())
            {
                // BatteryTypeWrite is the case CancelOperation uses to detach
                // StateReadToWriteBatteryType and drop _batteryType on expiry.
                StartTimer(CommandCodes.BatteryTypeWrite);
                return true;
            }
            // Send failed: undo at once, since neither a reply nor a timer will do it.
            StateRead -= StateReadToWriteBatteryType;
            _batteryType = null;
            return false;
        }

        /// <summary>
        /// The method corresponds to reading battery type.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadBatteryType()
        {
            // The reply raises BatteryTypeRead with type, low voltage threshold and work time
            // limit, the three values the write takes.
            BatteryTypeRead read = new BatteryTypeRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading minimum temperature threshold.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadMinThresholdTemperature()
        {
            // The reply raises MinThresholdTemperatureRead with the response's HeatThreshold
            // value.
            MinThresholdTemperatureRead read = new MinThresholdTemperatureRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading critical event threshold.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadCriticalEventThreshold()
        {
            // The reply fields RrefLow and RrefHigh become the event's two reference thresholds,
            // matching refLow and refHigh in WriteCriticalEventThreshold.
            CriticalEventThresholdRead read = new CriticalEventThresholdRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading full sn.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadFullSn()
        {
            // The reply raises FullSnRead with serial, factory number, PID, client number and the
            // prefix that WriteSnPrefix writes.
            FullSnRead read = new FullSnRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading information segment.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadInformationSegment()
        {
            // The reply carries an InformationSegment object, the same type
            // WriteInformationSegmentWithJumper accepts, so a read value can be edited and written
            // back.
            InformationSegmentRead read = new InformationSegmentRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading last device configuration archiv.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadLastDeviceConfigurationArchiv()
        {
            // The reply raises LastDeviceConfigurationArchivRead with archive type, time stamp,
            // heat and coolness, both volumes and the first two pulse inputs.
            LastDeviceConfigurationArchivRead read = new LastDeviceConfigurationArchivRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading all threshold event.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadAllThresholdEvent()
        {
            // The reply raises AllThresholdEventRead with the four event thresholds plus the four
            // flows Qr, Qmin, Qs and Qp.
            AllThresholdEventRead read = new AllThresholdEventRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading factory parameter.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadFactoryParameter()
        {
            // The reply raises FactoryParameterRead with ten factory values taken from the
            // response in order.
            FactoryParameterRead read = new FactoryParameterRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading last archiv last.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadLastArchivLast()
        {
            // The reply raises LastArchivLastRead with only the archive type.
            LastArchivLastRead read = new LastArchivLastRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to writing information segment - with jumper.
        /// </summary>
        /// <param name="informationSegment">Segment informacyjny.</param>
        /// <param name="checkState">Check need for jumper</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool WriteInformationSegmentWithJumper(InformationSegment informationSegment, bool checkState)
        {
            // Unguarded path: the segment is sent at once; its reply, reported under
            // InformationSegmentWrite, raises InformationSegmentWithJumperWritten.
            if (!checkState)
            {
                InformationSegmentWrite write = new InformationSegmentWrite(informationSegment);
                Frame frame = new Frame(_networkNumber, write);
                return _dataSourceManager.SendData(frame);
            }
            // Serialized now, so edits made to informationSegment after this call do not change
            // what the handler later sends.
            InformationSegmentWrite informationSegmentWrite = new InformationSegmentWrite(informationSegment);
            _informationSegmentParameters = informationSegmentWrite.RawBytes;
            StateRead -= StateReadToWriteInformationSegmentParameters;
            StateRead += StateReadToWriteInformationSegmentParameters;
            // Same attach-then-send order as the other guarded writes.
            if (ReadState())
            {
                StartTimer(CommandCodes.InformationSegmentWrite);
                return true;
            }
            // Send failed, so the parked bytes and the handler are removed straight away.
            _informationSegmentParameters = null;
            StateRead -= StateReadToWriteInformationSegmentParameters;
            return false;
        }

        /// <summary>
        /// The method corresponds to writing sn prefix.
        /// </summary>
        /// <param name="obis">Obis.</param>
        /// <param name="kodProducentaASCII">Kod producenta w formacie ASCII.</param>
        /// <param name="blokProdukcyjny">Blok produkcyjny.</param>
        /// <param name="kodProducentaBinarny">Kod producenta w formacie binarnym.</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool WriteSnPrefix(Obis obis, string kodProducentaASCII, byte blokProdukcyjny, ushort kodProducentaBinarny)
        {
            // No ClientId and no guarded form; the ASCII and binary manufacturer codes and the
            // production block go into SnPrefixWrite as given, and the reply raises
            // SnPrefixWritten.
            SnPrefixWrite write = new SnPrefixWrite(obis, kodProducentaASCII, blokProdukcyjny, kodProducentaBinarny);
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to writing critical event threshold.
        /// </summary>
        /// <param name="criticalBatteryVoltage">Poziom krytyczny napięcia.</param>
        /// <param name="refLow">Referencyjny próg niski.</param>
        /// <param name="refHigh">Referencyjny próg wysoki.</param>
        /// <param name="criticalDamageThreshold">Poziom krytyczny uszkodzenia.</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool WriteCriticalEventThreshold(ushort criticalBatteryVoltage, ushort refLow, ushort refHigh, byte criticalDamageThreshold)
        {
            // No ClientId is sent and the four values are passed as given, without range checks.
            CriticalEventThresholdWrite write = new CriticalEventThresholdWrite(criticalBatteryVoltage, refLow, refHigh, criticalDamageThreshold);
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to writing all threshold events.
        /// </summary>
        /// <param name="clientId">Identyfikator urządzenia - client id.</param>
        /// <param name="flowMeterDamagedTemperatureDifferenceThreshold">Próg różnicy temperatur.</param>
        /// <param name="flowMeterDamagedDetectionTime">Czas uszkodzenia przetwornika przepływu.</param>
        /// <param name="byteCountThreshold">Próg liczby bajtów przeterminowanej transmisji danych pomiarowych.</param>
        /// <param name="reverseVolumeThreshold">Próg przepływu wstecznego.</param>
        /// <param name="qr">Przepływ krytyczny.</param>
        /// <param name="qMin">Przepływ minimalny.</param>
        /// <param name="qs">Przepływ znamionowy.</param>
        /// <param name="qp">Przepływ maksymalny.</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool WriteAllThresholdEvent(uint clientId, byte flowMeterDamagedTemperatureDifferenceThreshold, byte flowMeterDamagedDetectionTime, uint byteCountThreshold, ushort reverseVolumeThreshold, ushort qr, ushort qMin, ushort qs, ushort qp)
        {
            // The client id comes from the argument, not from the ClientId property, so a value
            // different from ClientId can be sent here.
            AllThresholdEventWrite write = new AllThresholdEventWrite(clientId, flowMeterDamagedTemperatureDifferenceThreshold, flowMeterDamagedDetectionTime, byteCountThreshold, reverseVolumeThreshold, qr, qMin, qs, qp);
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to writing last archiv last.
        /// </summary>
        /// <param name="type">Typ odbioru ostatniego archiwum.</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool WriteLastArchivLast(LastArchivType type)
        {
            // ClientId is taken from the property; the reply raises LastArchivLastWritten.
            LastArchivLastWrite write = new LastArchivLastWrite(ClientId, type);
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to writing all threshold events - with jumper.
        /// </summary>
        /// <param name="byteCountThreshold">Próg liczby bajtów przeterminowanej transmisji danych pomiarowych.</param>
        /// <param name="checkState">Check need for jumper</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool WriteAllThresholdEventWithJumper(uint byteCountThreshold, bool checkState)
        {
            // Unguarded path: only byteCountThreshold is sent, through the one-argument
            // AllThresholdEventWrite constructor.
            if (!checkState)
            {
                AllThresholdEventWrite write = new AllThresholdEventWrite(byteCountThreshold);
                Frame frame = new Frame(_networkNumber, write);
                return _dataSourceManager.SendData(frame);
            }
            // The bytes are parked in _allThresholdEventWithJumperParameters, which
            // StateWriteAllThresholdEventrameters reads and clears when the state reply comes.
            AllThresholdEventWrite writeParameters = new AllThresholdEventWrite(byteCountThreshold);
            _allThresholdEventWithJumperParameters = writeParameters.RawBytes;
            StateRead -= StateWriteAllThresholdEventrameters;
            StateRead += StateWriteAllThresholdEventrameters;
            // Attach before send, as in the other guarded writes.
            if (ReadState())
            {
                StartTimer(CommandCodes.AllThresholdEventWrite);
                return true;
            }

            // Send failed: the payload and handler are undone here.
            _allThresholdEventWithJumperParameters = null;
            StateRead -= StateWriteAllThresholdEventrameters;
            return false;
        }

        /// <summary>
        /// The method corresponds to writing event mask.
        /// </summary>
        /// <param name="lcdErrorMask">Maska błędów wyświetlacza.</param>
        /// <param name="workWithErrorMask">.Maska błędów pracy z błedem.</param>
        /// <param name="energyIsCountedWhenTemperatureIsTooLow">Czy naliczana jest energia gdy temperatura spadnie pod minimalny próg.</param>
        /// <param name="workWithEnergyMeasurementErrorWhenTemperatureIsTooLow">Czy błędy pomiaru energii są traktowanie jako sygnalizacja przekroczenia czasu pracy w stanie awaryjnym.</param>
        /// <param name="checkState">Check need for jumper</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        [Obsolete("Po rozszerzeniu flag nie trzeba ustawiać energyIsCountedWhenTemperatureIsTooLow, workWithEnergyMeasurementErrorWhenTemperatureIsTooLow")]
        public bool WriteEventMask(EventFlags lcdErrorMask, EventFlags workWithErrorMask, bool energyIsCountedWhenTemperatureIsTooLow, bool workWithEnergyMeasurementErrorWhenTemperatureIsTooLow, bool checkState)
        {
            // Unguarded path of the obsolete overload: both extra flags are sent along with the
            // two masks.
            if (!checkState)
            {
                EventMaskWrite write = new EventMaskWrite(ClientId, lcdErrorMask, workWithErrorMask, energyIsCountedWhenTemperatureIsTooLow, workWithEnergyMeasurementErrorWhenTemperatureIsTooLow);
                Frame frame = new Frame(_networkNumber, write);
                return _dataSourceManager.SendData(frame);
            }
            // Parked in _eventMaskToWrite, the field both WriteEventMask overloads share.
            EventMaskWrite eventMaskWrite = new EventMaskWrite(ClientId, lcdErrorMask, workWithErrorMask, energyIsCountedWhenTemperatureIsTooLow, workWithEnergyMeasurementErrorWhenTemperatureIsTooLow);
            _eventMaskToWrite = eventMaskWrite.RawBytes;
            StateRead -= StateReadToWriteEventMask;
            StateRead += StateReadToWriteEventMask;
            if (ReadState())
            {
                StartTimer(CommandCodes.EventMaskWrite);
                return true;
            }

            // No reply will come, so the handler is detached here.
            StateRead -= StateReadToWriteEventMask;
            return false;
        }

        /// <summary>
        /// The method corresponds to writing event mask.
        /// </summary>
        /// <param name="lcdErrorMask">Maska błędów wyświetlacza.</param>
        /// <param name="workWithErrorMask">.Maska błędów pracy z błedem.</param>
        /// <param name="checkState">Check need for jumper</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool WriteEventMask(EventFlags lcdErrorMask, EventFlags workWithErrorMask, bool checkState)
        {
            if (!checkState)
            {
                // The two-mask overload. It shares _eventMaskToWrite, the handler and the
                // EventMaskWrite timer key with the obsolete overload, so a call to either
                // replaces a request still pending from the other.
                EventMaskWrite write = new EventMaskWrite(ClientId, lcdErrorMask, workWithErrorMask);
                Frame frame = new Frame(_networkNumber, write);
                return _dataSourceManager.SendData(frame);
            }
            EventMaskWrite eventMaskWrite = new EventMaskWrite(ClientId, lcdErrorMask, workWithErrorMask);
            _eventMaskToWrite = eventMaskWrite.RawBytes;
            StateRead -= StateReadToWriteEventMask;
            StateRead += StateReadToWriteEventMask;
            if (ReadState())
            {
                // Restarting the EventMaskWrite timer stops the one that a pending call to either
                // overload started.
                StartTimer(CommandCodes.EventMaskWrite);
                return true;
            }

            StateRead -= StateReadToWriteEventMask;
            return false;
        }

        /// <summary>
        /// The method corresponds to reading event mask.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadEventMask()
        {
            // The reply raises EventMaskRead with both masks and both flags, the values the
            // obsolete write overload took.
            EventMaskRead read = new EventMaskRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading season start date.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadSeasonStartDate()
        {
            // The reply raises SeasonStartDateRead with date, time zone and whether summer time is
            // supported.
            SeasonStartDateRead read = new SeasonStartDateRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to cleaning work time.
        /// </summary>
        /// <param name="checkState">Check need for jumper</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ResetWorkTime(bool checkState)
        {
            // Unguarded path: WorkTimeReset goes out at once with the current ClientId.
            if (!checkState)
            {
                WorkTimeReset write = new WorkTimeReset(ClientId);
                Frame frame = new Frame(_networkNumber, write);
                return _dataSourceManager.SendData(frame);
            }
            // Nothing is parked for this operation: the handler builds WorkTimeReset itself when
            // the state reply arrives, using ClientId as it is at that moment.
            StateRead -= StateReadToResetWorkTime;
            StateRead += StateReadToResetWorkTime;
            if (ReadState())
            {
                // On expiry CancelOperation only detaches the handler, since there is no payload
                // to clear.
                StartTimer(CommandCodes.WorkTimeReset);
                return true;
            }

            StateRead -= StateReadToResetWorkTime;
            return false;
        }

        /// <summary>
        /// The method corresponds to writing volume value.
        /// </summary>
        /// <param name="register">Rejestr objętości.</param>
        /// <param name="volume">Nowa wartość objętości.</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool WriteVolume(VolumeRegisters register, uint volume)
        {
            // WriteVolume has no guarded form; the register and the new value go as given, and the
            // reply raises VolumeValueWritten.
            VolumeValueWrite write = new VolumeValueWrite(ClientId, register, volume);
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reseting volume and energy.
        /// </summary>
        /// <param name="checkState">Check need for jumper</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ResetVolumeAndEnergy(bool checkState)
        {
            // Unguarded path: the reset goes out at once.
            if (!checkState)
            {
                VolumeAndEnergyReset write = new VolumeAndEnergyReset(ClientId);
                Frame frame = new Frame(_networkNumber, write);
                return _dataSourceManager.SendData(frame);
            }
            // As in ResetWorkTime, nothing is parked; the handler sends VolumeAndEnergyReset with
            // the ClientId current when the reply arrives.
            StateRead -= StateReadToResetVolumeAndEnergy;
            StateRead += StateReadToResetVolumeAndEnergy;
            if (ReadState())
            {
                StartTimer(CommandCodes.VolumeAndEnergyReset);
                return true;
            }

            StateRead -= StateReadToResetVolumeAndEnergy;
            return false;
        }

        /// <summary>
        /// The method corresponds to clearing archives.
        /// </summary>
        /// <param name="checkState">Check need for jumper</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ClearArchives(bool checkState)
        {
            // Unguarded path: ArchiveClear goes out at once.
            if (!checkState)
            {
                ArchiveClear write = new ArchiveClear(ClientId);
                Frame frame = new Frame(_networkNumber, write);
                return _dataSourceManager.SendData(frame);
            }
            // No payload is parked; StateReadToClearArchives builds ArchiveClear itself after the
            // jumper check.
            StateRead -= StateReadToClearArchives;
            StateRead += StateReadToClearArchives;
            if (ReadState())
            {
                StartTimer(CommandCodes.ArchiveClear);
                return true;
            }

            StateRead -= StateReadToClearArchives;
            return false;
        }

        /// <summary>
        /// The method corresponds to reading latest archive records.
        /// </summary>
        /// <param name="type">Rodzaj archiwum.</param>
        /// <param name="recordCount">Liczba rekordów.</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadLatestArchiveRecords(ArchiveRecordTypes type, byte recordCount)
        {
            // recordCount is a byte, so one request asks for at most 255 records; the reply raises
            // LatestArchiveRecordsRead with the latest record and the optional further records.
            LatestArchiveRecordRead readFrame = new LatestArchiveRecordRead(type, recordCount);
            Frame frame = new Frame(_networkNumber, readFrame);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading archive record count.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadArchiveRecordCount()
        {
            // The reply raises ArchiveRecordCountRead with one count each for the minute, hour,
            // day, month and year archives.
            ArchiveRecordCountRead read = new ArchiveRecordCountRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading selected archive records.
        /// </summary>
        /// <param name="type">Rodzaj archiwum.</param>
        /// <param name="firstRecordIndex">Indeks pierwszego rekordu.</param>
        /// <param name="recordCount">Ilość kolejnych rekordów.</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadSelectedArchiveRecords(ArchiveRecordTypes type, ushort firstRecordIndex, byte recordCount)
        {
            // firstRecordIndex is a ushort, up to 65535, and recordCount a byte; the reply uses
            // the same event arguments type as the latest-records read but comes through
            // SelectedArchiveRecordsRead.
            SelectedArchiveRecordRead readFrame = new SelectedArchiveRecordRead(type, firstRecordIndex, recordCount);
            Frame frame = new Frame(_networkNumber, readFrame);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to entering direct regulation mode.
        /// </summary>
        /// <param name="checkState">Check need for jumper</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool EnterDirectRegulationMode(bool checkState)
        {
            // Unguarded path: DirectRegulationModeEnter is sent at once with ClientId.
            if (!checkState)
            {
                DirectRegulationModeEnter write = new DirectRegulationModeEnter(ClientId);
                Frame frame = new Frame(_networkNumber, write);
                return _dataSourceManager.SendData(frame);
            }
            // No payload; the handler sends DirectRegulationModeEnter with the ClientId current at
            // reply time.
            StateRead -= StateReadToEnterDirectRegulationMode;
            StateRead += StateReadToEnterDirectRegulationMode;
            if (ReadState())
            {
                StartTimer(CommandCodes.DirectRegulationModeEnter);
                return true;
            }

            StateRead -= StateReadToEnterDirectRegulationMode;
            return false;
        }

        /// <summary>
        /// The method corresponds to entering normalization regulation mode.
        /// </summary>
        /// <param name="checkState">Check need for jumper</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool EnterNormalizationRegulationMode(bool checkState)
        {
            // NormalizationRegulationMode is built without ClientId on both paths.
            if (!checkState)
            {
                NormalizationRegulationMode write = new NormalizationRegulationMode();
                Frame frame = new Frame(_networkNumber, write);
                return _dataSourceManager.SendData(frame);
            }
            // The handler builds the command itself, so nothing is parked.
            StateRead -= StateReadToEnterNormalizationRegulationMode;
            StateRead += StateReadToEnterNormalizationRegulationMode;
            if (ReadState())
            {
                StartTimer(CommandCodes.NormalizationRegulationMode);
                return true;
            }

            StateRead -= StateReadToEnterNormalizationRegulationMode;
            return false;
        }

        /// <summary>
        /// The method corresponds to reading normalized coefficients.
        /// </summary>
        /// <param name="checkState">Check need for jumper</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadNormalizedCoefficients(bool checkState)
        {
            // This read is guarded too: with checkState true the coefficients are requested only
            // after the state reply shows the jumper set.
            if (!checkState)
            {
                NormalizedCoefficientsRead read = new NormalizedCoefficientsRead(ClientId);
                Frame frame = new Frame(_networkNumber, read);
                return _dataSourceManager.SendData(frame);
            }
            // The handler sends NormalizedCoefficientsRead with the ClientId current then; its
            // reply raises NormalizedCoefficientsRead with the Th and Tl values.
            StateRead -= StateReadToReadNormalizedCoefficients;
            StateRead += StateReadToReadNormalizedCoefficients;
            if (ReadState())
            {
                StartTimer(CommandCodes.NormalizedCoefficientsRead);
                return true;
            }

            StateRead -= StateReadToReadNormalizedCoefficients;
            return false;
        }

        /// <summary>
        /// The method corresponds to writing regulation segment.
        /// </summary>
        /// <param name="th">Tablica wszystkich impulsów cyklu grzejnego podzielona w czasie na 20 przedziałów.</param>
        /// <param name="tl">Tablica wszystkich przerw cyklu grzejnego podzielona w czasie na 20 przedziałów.</param>
        /// <param name="checkState">Check need for jumper</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool WriteRegulationSegment(uint[] th, uint[] tl, bool checkState)
        {
            // Unguarded path: the arrays are serialized into RegulationSegmentWrite now.
            if (!checkState)
            {
                RegulationSegmentWrite write = new RegulationSegmentWrite(ClientId, th, tl);
                Frame frame = new Frame(_networkNumber, write);
                return _dataSourceManager.SendData(frame);
            }
            // Unlike the byte-array operations, the arrays themselves are kept by reference and
            // the command is built only when the state reply arrives, so changes the caller makes
            // to them meanwhile are what gets sent, with the ClientId of that moment.
            StateRead -= StateReadToWriteRegulationSegment;
            _th = th;
            _tl = tl;
            StateRead += StateReadToWriteRegulationSegment;
            // Attach before send.
            if (ReadState())
            {
                StartTimer(CommandCodes.RegulationSegmentWrite);
                return true;
            }
            // Send failed: the handler and both arrays are released here.
            StateRead -= StateReadToWriteRegulationSegment;
            _th = null;
            _tl = null;
            return false;
        }

        /// <summary>
        /// Metoda ustawia segment regulacji na podstawie pliku w ścieżce wskazanej w parametrze filePath.
        /// Plik powinien mieć 38 linii: najpierw 19 wartości tablicy impulsów cyklu grzejnego, potem 19 wartości tablicy przerw cyklu grzejnego,
        /// zapisanych w postaci wartości decymalnych, po jednej w linii.
        /// </summary>
        /// <param name="filePath">Ścieżka do pliku z czasami grzania.</param>
        /// <param name="checkState">Check need for jumper</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool WriteRegulationSegment(string filePath, bool checkState)
        {
            // A file that does not exist fails fast with false before any read is tried.
            if (!File.Exists(filePath))
            {
                return false;
            }

            string[] allLines;
            try
            {
                // The whole file is read at once; an IOException while reading returns false like
                // the other failures.
                allLines = File.ReadAllLines(filePath);
            }
            catch (IOException)
            {
                return false;
            }

            // Exactly 38 lines are required, 19 for th then 19 for tl; an empty file, or one with
            // a blank 39th line, fails here.
            if (allLines.Length != 38)
            {
                return false;
            }

            uint[] th = new uint[19];
            uint[] tl = new uint[19];
            for (int i = 0; i < tl.Length; i++)
            {
                // uint.TryParse rejects negative numbers, decimals and values above 4294967295, so
                // any such line makes the whole method return false.
                if (!uint.TryParse(allLines[i + 19], out tl[i]))
                {
                    return false;
                }
            }
            for (int i = 0; i < th.Length; i++)
            {
                if (!uint.TryParse(allLines[i], out th[i]))
                {
                    return false;
                }
            }
            // Only a fully parsed file reaches the array overload, which applies checkState as
            // usual; the result says whether the command or the state read was sent.
            return WriteRegulationSegment(th, tl, checkState);
        }

        /// <summary>
        /// The method corresponds to reading regulation segment.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadRegulationSegment()
        {
            // The reply raises RegulationSegmentRead with the Th and Tl arrays.
            RegulationSegmentRead read = new RegulationSegmentRead(ClientId);
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// Metoda zapisuje odczytany segment regulacji do pliku w ścieżce wskazanej w parametrze filePath.
        /// Plik będzie miał 38 linii: najpierw 19 wartości tablicy impulsów cyklu grzejnego, potem 19 wartości tablicy przerw cyklu grzejnego,
        /// zapisanych w postaci wartości decymalnych, po jednej w linii.
        /// </summary>
        /// <param name="filePath">Ścieżka do pliku z czasami grzania.</param>
        public bool ReadRegulationSegment(string filePath)
        {
            // The path is parked for WriteRegulationSegmentToFile, which takes and clears it when
            // the reply arrives.
            _regulationSegmentFilePath = filePath;
            // The same detach-then-attach pattern keeps a single file handler; a second call
            // before the reply replaces the path.
            RegulationSegmentRead -= WriteRegulationSegmentToFile;
            RegulationSegmentRead += WriteRegulationSegmentToFile;
            // This sends the read itself, not a state read, so no jumper check takes place.
            if (ReadRegulationSegment())
            {
                // If no reply comes, expiry detaches the file handler and clears the path, so a
                // reply arriving later is not written to the file.
                StartTimer(CommandCodes.RegulationSegmentRead);
                return true;
            }

            // Send failed: the path and the handler are released at once.
            _regulationSegmentFilePath = null;
            RegulationSegmentRead -= WriteRegulationSegmentToFile;
            return false;
        }

        /// <summary>
        /// The method corresponds to writing flow transducer characteristics.
        /// </summary>
        /// <param name="characteristicsNumber">Numer charakterystyki.</param>
        /// <param name="lowerTemperature">Niższa temperatura dla której wykonywane będą pomiary przepływu.</param>
        /// <param name="higherTemperature">Wyższa temperatura dla której wykonywane będą pomiary przepływu.</param>
        /// <param name="points">Punkty charakterystyki</param>
        /// <param name="checkState">Check need for jumper</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool WriteFlowTransducerCharacteristics(byte characteristicsNumber, sbyte lowerTemperature, sbyte higherTemperature, Point[] points, bool checkState)
        {
            // Unguarded path: the characteristic and its points are sent at once.
            if (!checkState)
            {
                FlowTransducerCharacteristicsWrite write = new FlowTransducerCharacteristicsWrite(ClientId, characteristicsNumber, lowerTemperature, higherTemperature, points);
                Frame frame = new Frame(_networkNumber, write);
                return _dataSourceManager.SendData(frame);
            }
            StateRead -= StateReadToWriteFlowTransducerCharacteristics;
            // Serialized now with the current ClientId, so later changes to points do not alter
            // what the handler sends.
            _flowTransducerCharacteristics = new FlowTransducerCharacteristicsWrite(ClientId, characteristicsNumber, lowerTemperature, higherTemperature, points).RawBytes;
            StateRead += StateReadToWriteFlowTransducerCharacteristics;
            if (ReadState())
            {
                StartTimer(CommandCodes.FlowTransducerCharacteristicsWrite);
                return true;
            }
            // Send failed: undo at once.
            StateRead -= StateReadToWriteFlowTransducerCharacteristics;
            _flowTransducerCharacteristics = null;
            return false;
        }

        /// <summary>
        /// The method corresponds to reading flow transducer characteristics.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadFlowTransducerCharacteristics(byte characteristicsNumber)
        {
            // Unguarded read of one characteristic chosen by number; its reply raises
            // FlowTransducerCharacteristicsRead with client id, number, both temperatures and the
            // points.
            FlowTransducerCharacteristicsRead read = new FlowTransducerCharacteristicsRead(characteristicsNumber);
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading autocalibration.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadAutocalibration()
        {
            // The reply raises AutocalibrationRead with the ADC readings, both temperatures, Ca,
            // Cb and both reference values.
            AutocalibrationRead read = new AutocalibrationRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to writing autocalibration.
        /// </summary>
        /// <param name="refL">Tablica wszystkich impulsów cyklu grzejnego podzielona w czasie na 20 przedziałów.</param>
        /// <param name="refH">Wartość wszystkich przerw cyklu grzejnego podzielona w czasie na 20 przedziałów.</param>
        /// <param name="ca">Współczynnik A.</param>
        /// <param name="cb">Współczynnik B.</param>
        /// <param name="checkState">Check need for jumper</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool WriteAutocalibration(uint refL, uint refH, uint ca, int cb, bool checkState)
        {
            if (!checkState)
            {
                // Unguarded path: cb is the only signed value of the four and is sent as given.
                AutocalibrationWrite write = new AutocalibrationWrite(ClientId, refL, refH, ca, cb);
                Frame frame = new Frame(_networkNumber, write);
                return _dataSourceManager.SendData(frame);
            }
            StateRead -= StateReadToWriteAutocalibration;
            // Serialized now with the current ClientId; the handler rebuilds the command from
            // these bytes after the state check.
            _autocalibration = new AutocalibrationWrite(ClientId, refL, refH, ca, cb).RawBytes;
            StateRead += StateReadToWriteAutocalibration;
            if (ReadState())
            {
                StartTimer(CommandCodes.AutocalibrationWrite);
                return true;
            }
            // Send failed: undo at once.
            StateRead -= StateReadToWriteAutocalibration;
            _autocalibration = null;
            return false;
        }

        /// <summary>
        /// The method corresponds to calibrating with adc parameters.
        /// </summary>
        /// <param name="th">Czas trwania impulsu (UpTime) w pętli pomiaru dyskryminatora. Pętla pomiaru za każdym razem jest uruchamiana dla zadanej maksymalnej liczby impulsów cyklu.</param>
        /// <param name="tl">Czas trwania przerwy (DownTime) w pętli pomiaru dyskryminatora. Pętla pomiaru za każdym razem jest uruchamiana dla zadanej maksymalnej liczby impulsów cyklu.</param>
        /// <param name="checkState">Check need for jumper</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool CalibrateWithAdcParameters(uint th, uint tl, bool checkState)
        {
            if (!checkState)
            {
                // Unguarded path: both timing values go out at once with ClientId.
                CalibrationWithAdcParameters write = new CalibrationWithAdcParameters(ClientId, th, tl);
                Frame frame = new Frame(_networkNumber, write);
                return _dataSourceManager.SendData(frame);
            }
            StateRead -= StateReadToCalibrateWithAdcParameters;
            // Serialized now; StateReadToCalibrateWithAdcParameters sends these bytes after the
            // state reply arrives.
            _calibrationWithAdcParameters = new CalibrationWithAdcParameters(ClientId, th, tl).RawBytes;
            StateRead += StateReadToCalibrateWithAdcParameters;
            if (ReadState())
            {
                // On expiry the CalibrationWithAdcParameters case in CancelOperation detaches the
                // handler and drops these bytes.
                StartTimer(CommandCodes.CalibrationWithAdcParameters);
                return true;
            }
            StateRead -= StateReadToCalibrateWithAdcParameters;
            _calibrationWithAdcParameters = null;
            return false;
        }

        /// <summary>
        /// The method corresponds to calibrating lesense.
        /// </summary>
        /// <param name="checkState">Check need for jumper</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool CalibrateLesense(bool checkState)
        {
            if (!checkState)
            {
                // LesenseCalibration takes no arguments and no ClientId on either path.
                LesenseCalibration write = new LesenseCalibration();
                Frame frame = new Frame(_networkNumber, write);
                return _dataSourceManager.SendData(frame);
            }
            // Nothing is parked; the handler sends a new LesenseCalibration after the check.
            StateRead -= StateReadToCalibrateLesense;
            StateRead += StateReadToCalibrateLesense;
            if (ReadState())
            {
                StartTimer(CommandCodes.LesenseCalibration);
                return true;
            }
            StateRead -= StateReadToCalibrateLesense;
            return false;
        }

        /// <summary>
        /// The method corresponds to calibrating with temperatures.
        /// </summary>
        /// <param name="th">Zmierzona temperatura z termometru w 10-krotnych setnych stopnia Celsiusza. (10 C  1000).</param>
        /// <param name="tl">Zmierzona temperatura z termometru w 10-krotnych setnych stopnia Celsiusza. (10 C  1000).</param>
        /// <param name="checkState">Check need for jumper</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool CalibrateWithTemperatures(uint th, uint tl, bool checkState)
        {
            if (!checkState)
            {
                // Unguarded path: both temperatures go out at once with ClientId.
                CalibrationWithTemperatures write = new CalibrationWithTemperatures(ClientId, th, tl);
                Frame frame = new Frame(_networkNumber, write);
                return _dataSourceManager.SendData(frame);
            }
            StateRead -= StateReadToCalibrateWithTemperatures;
            // Serialized now with the current ClientId and both temperatures.
            _calibrationWithTemperatures = new CalibrationWithTemperatures(ClientId, th, tl).RawBytes;
            StateRead += StateReadToCalibrateWithTemperatures;
            if (ReadState())
            {
                StartTimer(CommandCodes.CalibrationWithTemperatures);
                return true;
            }
            StateRead -= StateReadToCalibrateWithTemperatures;
            _calibrationWithTemperatures = null;
            return false;
        }

        /// <summary>
        /// The method corresponds to entering heat test mode.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool EnterHeatTestMode()
        {
            // The reply raises HeatTestModeEntered.
            HeatTestModeEnter write = new HeatTestModeEnter();
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to entering heat test mode.
        /// </summary>
        /// <param name="cycles">Liczba cykli.</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool EnterHeatTestMode(byte cycles)
        {
            // Uses the TestVolume command with only a cycle count; its reply raises
            // TestVolumeHeatTestModeEntered, not HeatTestModeEntered.
            TestVolumeHeatTestModeEnter write = new TestVolumeHeatTestModeEnter(cycles);
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to entering heat test mode.
        /// </summary>
        /// <param name="cycles">Liczba cykli.</param>
        /// <param name="volumeDelta">Ilość litrów wysyłana do trybu testu grzania.</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool EnterHeatTestMode(byte cycles, byte volumeDelta)
        {
            // The same command as the one-argument overload with volumeDelta added; both report
            // through TestVolumeHeatTestModeEntered.
            TestVolumeHeatTestModeEnter write = new TestVolumeHeatTestModeEnter(cycles, volumeDelta);
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to entering heat test mode.
        /// </summary>
        /// <param name="supplyTemperature">Temperatura dla sensora zasilania.</param>
        /// <param name="returnTemperature">Temperatura dla sensora powrotu.</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool EnterTestTemperatureHeatTestMode(ushort supplyTemperature, ushort returnTemperature)
        {
            // Both temperatures are ushorts sent as given; the mode is left with
            // LeaveTestTemperatureHeatTestMode, whose reply raises
            // TestTemperatureHeatTestModeLeft.
            TestTemperatureHeatTestModeEnter write = new TestTemperatureHeatTestModeEnter(ClientId, supplyTemperature, returnTemperature);
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to leaving heat test mode.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool LeaveTestTemperatureHeatTestMode()
        {
            // ClientId is sent on leaving the mode as it was on entering it.
            TestTemperatureHeatTestModeLeave write = new TestTemperatureHeatTestModeLeave(ClientId);
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to setting flow transducer calibration mode.
        /// </summary>
        /// <param name="calibrationMode">Tell if calibration mode is set.</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool SetFlowTransducerCalibrationMode(bool calibrationMode)
        {
            // Both true and false go through the same command; the flag is passed as given and the
            // reply raises FlowTransducerCalibrationModeSet.
            FlowTransducerCalibrationModeSet write = new FlowTransducerCalibrationModeSet(ClientId, calibrationMode);
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to setting flow transducer legalization mode.
        /// </summary>
        /// <param name="legalizationMode">Tell if legalization mode is set.</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool SetFlowTransducerLegalizationMode(bool legalizationMode)
        {
            // Same pattern as the calibration mode setter; the reply raises
            // FlowTransducerLegalizationModeSet.
            FlowTransducerLegalizationModeSet write = new FlowTransducerLegalizationModeSet(ClientId, legalizationMode);
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to entering heat test mode.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool EnterHeatTestModeWithOneSecIntegration()
        {
            // Only ClientId is sent; the reply raises HeatTestModeEnteredWithOneSecIntegration.
            HeatTestModeEnterWithOneSecIntegration write = new HeatTestModeEnterWithOneSecIntegration(ClientId);
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to receiving received byte count.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadReceivedByteCount()
        {
            // The reply raises ReceivedByteCountRead with a long list of counters: work times,
            // pulse and byte counts, button presses, display group times, calibration and
            // legalization counts and times, and flash read and write counts.
            ReceivedByteCountRead read = new ReceivedByteCountRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to receiving crc.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadCrc()
        {
            // The reply raises ProgramCrcRead with a single CRC value.
            ProgramCrcRead programCrcRead = new ProgramCrcRead();
            Frame frame = new Frame(_networkNumber, programCrcRead);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading program version and crc.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadVersionAndCrc()
        {
            // The reply raises ProgramVersionAndCrcRead with the firmware version and CRC values.
            ProgramVersionAndCrcRead programVersionAndCrcRead = new ProgramVersionAndCrcRead();
            Frame frame = new Frame(_networkNumber, programVersionAndCrcRead);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to receiving crc32 - crc16.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadCrc32()
        {
            // The 32-bit variant; its reply raises ProgramCrc32Read.
            ProgramCrc32Read programCrcRead = new ProgramCrc32Read();
            Frame frame = new Frame(_networkNumber, programCrcRead);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading program version and crc32 - crc16.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadVersionAndCrc32()
        {
            // The reply raises ProgramVersionAndCrc32Read with the firmware version and CRC
            // values.
            ProgramVersionAndCrc32Read programVersionAndCrcRead = new ProgramVersionAndCrc32Read();
            Frame frame = new Frame(_networkNumber, programVersionAndCrcRead);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to setting virtual jumper.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool SetVirtualJumper(uint password, States state)
        {
            // password is sent as given; state uses the same States type that HasJumper compares
            // against States.On in state replies. The reply raises VirtualJumperSet.
            VirtualJumperSet write = new VirtualJumperSet(password, state);
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading diagnostic data.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadDiagnosticData()
        {
            // The reply raises DiagnosticDataRead with sensing flags, volume parts, channel
            // thresholds and statistics, several temperatures and pulse output modes.
            DiagnosticDataRead read = new DiagnosticDataRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading registers.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadRegisters()
        {
            // The reply raises RegistersRead with energy, volume, temperature, power and flow
            // registers plus the state, unit, power of ten and value of four pulse inputs.
            RegisterRead read = new RegisterRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to changing work mode.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ChangeWorkMode(HeatMeterWorkModes workMode)
        {
            // ClientId is sent with the work mode; the reply raises WorkModeChanged.
            WorkModeChange write = new WorkModeChange(ClientId, workMode);
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading work mode.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadWorkMode()
        {
            // The reply raises WorkModeRead with the button, calibration, legalization and
            // power-type flags and the state.
            WorkModeRead read = new WorkModeRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading global registers.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadGlobalRegister()
        {
            // The reply raises GlobalRegisterRead with the energy and volume register values.
            GlobalRegisterRead read = new GlobalRegisterRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to testing display.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool TestDisplay(bool allSegments, char segment1, char segment2, char segment3, char segment4, char segment5, char segment6, char segment7)
        {
            // allSegments becomes a byte, 1 for true and 0 for false; the seven characters go
            // through unchanged.
            DisplayTest write = new DisplayTest(allSegments ? (byte)1 : (byte)0, segment1, segment2, segment3, segment4, segment5, segment6, segment7);
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading display timeout.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadDisplayTimeout()
        {
            // Read and write share DisplayTimeoutReadWrite; the read differs only by passing the
            // fixed byte 255, so WriteDisplayTimeout(255) sends the very same frame.
            DisplayTimeoutReadWrite read = new DisplayTimeoutReadWrite(ClientId, (byte)255);
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to writing display timeout.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool WriteDisplayTimeout(byte timeout)
        {
            // Any byte is accepted; the reply to either this call or the read raises
            // DisplayTimeoutReadOrWritten.
            DisplayTimeoutReadWrite write = new DisplayTimeoutReadWrite(ClientId, timeout);
            Frame frame = new Frame(_networkNumber, write);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading communication modules data.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadModuleData()
        {
            // The reply raises ModuleDataRead with time stamp, error flags, energy and volume
            // values, pulse inputs, flow, power, temperatures and work times.
            ModulesDataRead read = new ModulesDataRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to  reading event counts.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadEvents()
        {
            // The reply raises EventsRead with one entry per event kind, nineteen in all.
            EventRead read = new EventRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading battery voltage.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadBatteryVoltage()
        {
            // The reply raises BatteryVoltageRead.
            BatteryVoltageRead read = new BatteryVoltageRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to event reset.
        /// </summary>
        /// <param name="checkState">Check need for jumper</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ResetEvents(bool checkState)
        {
            // Unguarded path: EventReset goes out at once with ClientId.
            if (!checkState)
            {
                EventReset write = new EventReset(ClientId);
                Frame frame = new Frame(_networkNumber, write);
                return _dataSourceManager.SendData(frame);
            }
            // Nothing is parked; StateReadToResetEvents builds the reset command when the reply
            // arrives.
            StateRead -= StateReadToResetEvents;
            StateRead += StateReadToResetEvents;
            if (ReadState())
            {
                StartTimer(CommandCodes.EventReset);
                return true;
            }

            StateRead -= StateReadToResetEvents;
            return false;
        }

        /// <summary>
        /// The method corresponds to logs size.
        /// </summary>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadLogSize()
        {
            // The reply raises LogSizeRead with the erasable and non-erasable log counts.
            LogSizeRead read = new LogSizeRead();
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// The method corresponds to reading logs.
        /// </summary>
        /// <param name="logType">Rodzaj logu.</param>
        /// <param name="logIndex">Numer (kolejność) danych w obrębie jeden rodzaj logu w zależności od rozmiaru w sekcji DATA..</param>
        /// <returns>True if command has been sent, otherwise false.</returns>
        public bool ReadLogs(LogTypes logType, ushort logIndex)
        {
            // logIndex is a ushort picking which part of the chosen log to return; the reply
            // raises LogsRead with type, index, total size and data.
            LogRead read = new LogRead(logType, logIndex);
            Frame frame = new Frame(_networkNumber, read);
            return _dataSourceManager.SendData(frame);
        }

        /// <summary>
        /// Hands a ready source to the manager; the FrameReceived and LogData subscriptions are on
        /// the manager, not on the source, so this call leaves them in place.
        /// </summary>
        public void SetDataSource(IDataSource dataSource)
        {
            _dataSourceManager.SetDataSource(dataSource);
        }

        public void CancelAll()
        {
            // The lock matches the one in StartTimer and OnOperationTimeout, so timers cannot be
            // added or removed while this loop runs.
            lock (_timers)
            {
                foreach (KeyValuePair<CommandCodes, OperationTimer> pair in _timers)
                {
                    // CancelOperation detaches the pending handler and drops its payload before
                    // the timer is stopped, so nothing is left waiting for a state reply.
                    CancelOperation(pair.Key);
                    pair.Value.Stop();
                }
                // Cleared after the loop, because removing entries from a Dictionary while
                // enumerating it throws.
                _timers.Clear();
            }
        }

        /// <summary>
        /// Anuluje subskrukcje i zwalnia zarezerwowane zasoby.
        /// </summary>
        public void Dispose()
        {
            // Standard dispose pattern: the work lives in the virtual Dispose(bool) so derived
            // classes can extend it.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Anuluje subsktkrycje i zwalnia zarezerwowane zasoby.
        /// </summary>
        /// <param name="disposing">Czy metoda wywołana jawnie.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Pending operations are cancelled first, while the handlers and timers they rely on
            // still exist.
            CancelAll();

            // The manager's events are detached before it is disposed, so nothing it raises while
            // shutting down reaches this instance.
            _dataSourceManager.LogData -= OnLogData;
            _dataSourceManager.FrameReceived -= OnFrameReceived;

            // Both managers were created by this class in its field initializers, so it owns and
            // disposes them.
            _dataSourceManager.Dispose();
            _logManager.Dispose();

            // Setting every event to null drops all subscribers, so this instance no longer holds
            // references to them and raises nothing more.
            AllThresholdEventWritten = null;
            LastArchivLastWritten = null;
            InformationSegmentWithJumperWritten = null;
            SnPrefixWritten = null;
            PropertyChanged = null;
            LogData = null;
            ActionFailed = null;
            StateRead = null;
            ProgramVersionRead = null;
            DateTimeWritten = null;
            DateTimeRead = null;
            NetworkNumberReadOrWritten = null;
            ClientNumberReadOrWritten = null;
            MetrologicParametersWritten = null;
            MetrologicParametersWrittenWithJumper = null;
            MetrologicParametersRead = null;
            PulseInputConfigurationWritten = null;
            PulseInputConfigurationRead = null;
            ArchiveConfigurationWritten = null;
            ArchiveConfigurationRead = null;
            ModbusParametersWritten = null;
            ModbusParametersRead = null;
            MbusParametersWritten = null;
            MbusParametersRead = null;
            EventThresholdsWritten = null;
            EventThresholdsRead = null;
            SerialNumberWritten = null;
            FactoryNumberWritten = null;
            ClientNumberWritten = null;
            IdentifiersRead = null;
            BatteryTypeWritten = null;
            BatteryTypeRead = null;
            EventMaskWritten = null;
            EventMaskRead = null;
            SeasonStartDateRead = null;
            NetworkNumberRead = null;
            WorkTimeReset = null;
            VolumeValueWritten = null;
            VolumeAndEnergyReset = null;
            ArchivesCleared = null;
            LatestArchiveRecordsRead = null;
            ArchiveRecordCountRead = null;
            SelectedArchiveRecordsRead = null;
            DirectRegulationModeEntered = null;
            NormalizationRegulationModeEntered = null;
            NormalizedCoefficientsRead = null;
            RegulationSegmentWritten = null;
            RegulationSegmentRead = null;
            FlowTransducerCharacteristicsWritten = null;
            FlowTransducerCharacteristicsRead = null;
            AutocalibrationRead = null;
            AutocalibrationWritten = null;
            CalibratedWithAdcParameters = null;
            CalibratedWithTemperatures = null;
            LesenseCalibrated = null;
            HeatTestModeEntered = null;
            TestVolumeHeatTestModeEntered = null;
            TestTemperatureHeatTestModeEntered = null;
            TestTemperatureHeatTestModeLeft = null;
            FlowTransducerCalibrationModeSet = null;
            FlowTransducerLegalizationModeSet = null;
            HeatTestModeEnteredWithOneSecIntegration = null;
            ReceivedByteCountRead = null;
            ProgramCrcRead = null;
            ProgramVersionAndCrcRead = null;
            ProgramCrc32Read = null;
            ProgramVersionAndCrc32Read = null;
            VirtualJumperSet = null;
            DiagnosticDataRead = null;
            RegistersRead = null;
            WorkModeChanged = null;
            WorkModeRead = null;
            DisplayTested = null;
            DisplayTimeoutReadOrWritten = null;
            ModuleDataRead = null;
            EventsRead = null;
            EventsReset = null;
            LogSizeRead = null;
            LogsRead = null;
            GlobalRegisterRead = null;
            BatteryVoltageRead = null;
        }

        private void CancelOperation(CommandCodes operationToCancel)
        {
            // Each case undoes what the matching guarded method set up: it detaches the handler
            // and clears any parked payload. A code with no case does nothing.
            switch (operationToCancel)
            {
                // The same undo the metrologic method performs itself when its state read cannot
                // be sent.
                case CommandCodes.MetrologicParametersJumperWrite:
                    StateRead -= StateReadToWriteMetrologicParameters;
                    _metrologicParameters = null;
                    break;
                case CommandCodes.BatteryTypeWrite:
                    StateRead -= StateReadToWriteBatteryType;
                    _batteryType = null;
                    break;
                case CommandCodes.EventMaskWrite:
                    StateRead -= StateReadToWriteEventMask;
                    _eventMaskToWrite = null;
                    break;
                case CommandCodes.InformationSegmentWrite:
                    StateRead -= StateReadToWriteInformationSegmentParameters;
                    _informationSegmentParameters = null;
                    break;
                case CommandCodes.AllThresholdEventWrite:
                    StateRead -= StateWriteAllThresholdEventrameters;
                    _allThresholdEventWithJumperParameters = null;
                    break;
                // These reset and clear operations parked no payload, so only the handler is
                // detached.
                case CommandCodes.WorkTimeReset:
                    StateRead -= StateReadToResetWorkTime;
                    break;
                case CommandCodes.VolumeAndEnergyReset:
                    StateRead -= StateReadToResetVolumeAndEnergy;
                    break;
                case CommandCodes.ArchiveClear:
                    StateRead -= StateReadToClearArchives;
                    break;
                case CommandCodes.FlowTransducerCharacteristicsWrite:
                    StateRead -= StateReadToWriteFlowTransducerCharacteristics;
                    _flowTransducerCharacteristics = null;
                    break;
                case CommandCodes.AutocalibrationWrite:
                    StateRead -= StateReadToWriteAutocalibration;
                    _autocalibration = null;
                    break;
                case CommandCodes.CalibrationWithAdcParameters:
                    StateRead -= StateReadToCalibrateWithAdcParameters;
                    _calibrationWithAdcParameters = null;
                    break;
                case CommandCodes.LesenseCalibration:
                    StateRead -= StateReadToCalibrateLesense;
                    break;
                case CommandCodes.CalibrationWithTemperatures:
                    StateRead -= StateReadToCalibrateWithTemperatures;
                    _calibrationWithTemperatures = null;
                    break;
                case CommandCodes.DirectRegulationModeEnter:
                    StateRead -= StateReadToEnterDirectRegulationMode;
                    break;
                case CommandCodes.NormalizationRegulationMode:
                    StateRead -= StateReadToEnterNormalizationRegulationMode;
                    break;
                case CommandCodes.NormalizedCoefficientsRead:
                    StateRead -= StateReadToReadNormalizedCoefficients;
                    break;
                // The only case not tied to StateRead: the file handler hangs on
                // RegulationSegmentRead and its parked value is the file path.
                case CommandCodes.RegulationSegmentRead:
                    RegulationSegmentRead -= WriteRegulationSegmentToFile;
                    _regulationSegmentFilePath = null;
                    break;
                // Both arrays are released together; the handler needs both and returns early if
                // either is null.
                case CommandCodes.RegulationSegmentWrite:
                    StateRead -= StateReadToWriteRegulationSegment;
                    _th = null;
                    _tl = null;
                    break;
                case CommandCodes.EventReset:
                    StateRead -= StateReadToResetEvents;
                    break;
            }
        }

        private void OnFrameReceived(object sender, AT.Protocols.FrameBase<CommandBase<object, CommandCodes>, Header> frame)
        {
            // Only response objects are handled; any other frame value returns here without
            // raising anything.
            Responses.ResponseBase response = frame.Value as Responses.ResponseBase;
            if (response == null)
                return;
            // Dispatch is by the response's command code alone; a code with no case is dropped
            // silently, and each case needing a specific response type checks it with as and
            // breaks if the cast fails.
            switch (response.CommandCode)
            {
                case CommandCodes.NetworkNumberReadOrWriteResponse:
                    // The network number comes from the frame content, so a frame without content
                    // raises nothing.
                    if (frame.Content == null)
                        break;
                    // The ?. invoke reads the event field once, so a subscriber removed between
                    // the check and the call cannot cause a null reference.
                    NetworkNumberReadOrWritten?.Invoke(this, new NetworkNumberReadOrWrittenEventArgs(frame.Content.NetworkNumber, response.StatusCode, response.Exception));
                    break;
                case CommandCodes.ProgramVersionElf1ReadResponse:
                    Responses.ProgramVersionElf1Read elf1Read = response as Responses.ProgramVersionElf1Read;
                    if (elf1Read == null)
                        break;
                    // The ELF1 version arrives as ready text, unlike the ELF2 case further down,
                    // which formats it from numbers.
                    ProgramVersionRead?.Invoke(this, new ProgramVersionReadEventArgs(elf1Read.Version, elf1Read.StatusCode, elf1Read.Exception));
                    break;
                case CommandCodes.ProgramVersionAndCrcReadResponse:
                    Responses.ProgramVersionAndCrcRead elfVersionAndCrcRead = response as Responses.ProgramVersionAndCrcRead;
                    if (elfVersionAndCrcRead == null)
                        break;
                    ProgramVersionAndCrcRead?.Invoke(this, new ProgramVersionAndCrcReadEventArgs(elfVersionAndCrcRead.FirmwareVersion, elfVersionAndCrcRead.CalculatedCrc, elfVersionAndCrcRead.FlashCrc, elfVersionAndCrcRead.StatusCode, elfVersionAndCrcRead.Exception));
                    break;
                case CommandCodes.MinThresholdTemperatureReadResponse:
                    Responses.MinThresholdTemperatureRead temperatureRead = response as Responses.MinThresholdTemperatureRead;
                    if (temperatureRead == null)
                        break;
                    MinThresholdTemperatureRead?.Invoke(this, new MinThresholdTemperatureReadEventArgs(temperatureRead.HeatThreshold, response.StatusCode, response.Exception));
                    break;
                case CommandCodes.CriticalEventThresholdReadResponse:
                    Responses.CriticalEventThresholdRead eventThresholdRead = response as Responses.CriticalEventThresholdRead;
                    if (eventThresholdRead == null)
                        break;
                    CriticalEventThresholdRead?.Invoke(this, new CriticalEventThresholdReadEventArgs(eventThresholdRead.CriticalBatteryVoltage, eventThresholdRead.RrefLow, eventThresholdRead.RrefHigh, eventThresholdRead.CriticalDamageThreshold, response.StatusCode, response.Exception));
                    break;
                case CommandCodes.FullSnReadResponse:
                    Responses.FullSnRead read = response as Responses.FullSnRead;
                    if (read == null)
                        break;
                    FullSnRead?.Invoke(this, new FullSnReadEventArgs(read.Sn, read.Fn, read.Pid, read.ClientNumber, read.Prefix, response.StatusCode, response.Exception));
                    break;
                case CommandCodes.InformationSegmentReadResponse:
                    Responses.InformationSegmentRead informationSegmentRead = response as Responses.InformationSegmentRead;
                    if (informationSegmentRead == null)
                        break;
                    InformationSegmentRead?.Invoke(this, new InformationSegmentReadEventArgs(informationSegmentRead.InformationSegment, response.StatusCode, response.Exception));
                    break;
                case CommandCodes.LastDeviceConfigurationArchivReadResponse:
                    Responses.LastDeviceConfigurationArchivRead lastDeviceConfigurationArchiv = response as Responses.LastDeviceConfigurationArchivRead;
                    if (lastDeviceConfigurationArchiv == null)
                        break;
                    LastDeviceConfigurationArchivRead?.Invoke(this, new LastDeviceConfigurationArchivReadEventArgs(lastDeviceConfigurationArchiv.ArchivType, lastDeviceConfigurationArchiv.TimeStamp, lastDeviceConfigurationArchiv.Heat, lastDeviceConfigurationArchiv.Coolness, lastDeviceConfigurationArchiv.Volume, lastDeviceConfigurationArchiv.CoolnessVolume, lastDeviceConfigurationArchiv.PulseInput1, lastDeviceConfigurationArchiv.PulseInput2, response.StatusCode, response.Exception));
                    break;
                case CommandCodes.AllThresholdEventReadResponse:
                    Responses.AllThresholdEventRead allThresholdEventRead = response as Responses.AllThresholdEventRead;
                    if (allThresholdEventRead == null)
                        break;
                    AllThresholdEventRead?.Invoke(this, new AllThresholdEventReadEventArgs(allThresholdEventRead.FlowMeterDamagedTemperatureDifferenceThreshold, allThresholdEventRead.FlowMeterDamagedDetectionTime, allThresholdEventRead.ByteCountThreshold, allThresholdEventRead.ReverseVolumeThreshold, allThresholdEventRead.Qr, allThresholdEventRead.Qmin, allThresholdEventRead.Qs, allThresholdEventRead.Qp, response.StatusCode, response.Exception));
                    break;
                case CommandCodes.FactoryParameterReadResponse:
                    Responses.FactoryParameterRead factoryParameterRead = response as Responses.FactoryParameterRead;
                    if (factoryParameterRead == null)
                        break;
                    FactoryParameterRead?.Invoke(this, new FactoryParameterReadEventArgs(factoryParameterRead.Pid, factoryParameterRead.Quartz, factoryParameterRead.TempOffset, factoryParameterRead.CRC, factoryParameterRead.JumperPassword, factoryParameterRead.AES, factoryParameterRead.LesenseExtime, factoryParameterRead.LesenseThres, factoryParameterRead.CoilTemperature, factoryParameterRead.Display, response.StatusCode, response.Exception));
                    break;
                case CommandCodes.LastArchivLastReadResponse:
                    Responses.LastArchivLastRead lastArchivLastRead = response as Responses.LastArchivLastRead;
                    if (lastArchivLastRead == null)
                        break;
                    LastArchivLastRead?.Invoke(this, new LastArchivLastReadEventArgs(lastArchivLastRead.Type, response.StatusCode, response.Exception));
                    break;
                case CommandCodes.SnPrefixWriteResponse:
                    // Write replies carry no data: listeners get only the status code and any
                    // exception.
                    SnPrefixWritten?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.InformationSegmentWrite:
                    InformationSegmentWithJumperWritten?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.LastArchivLastWriteResponse:
                    LastArchivLastWritten?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.AllThresholdEventWrite:
                    AllThresholdEventWritten?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.DateTimeWriteResponse:
                    DateTimeWritten?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.DateTimeRReadResponse:
                    Responses.DateTimeRead dateTimeRead = response as Responses.DateTimeRead;
                    if (dateTimeRead == null)
                        break;
                    DateTimeRead?.Invoke(this, new DateTimeReadEventArgs(dateTimeRead.DateTime, dateTimeRead.TimeZone, dateTimeRead.SavingTime, response.StatusCode, response.Exception));
                    break;
                case CommandCodes.ClientNumberReadResponse:
                    Responses.ClientNumberReadWrite clientNumberRead = response as Responses.ClientNumberReadWrite;
                    if (clientNumberRead == null)
                        break;
                    ClientNumberReadOrWritten?.Invoke(this, new ClientNumberReadOrWrittenEventArgs(clientNumberRead.ClientNumber, clientNumberRead.StatusCode, clientNumberRead.Exception));
                    break;
                case CommandCodes.MetrologicParametersWriteResponse:
                    MetrologicParametersWritten?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                // Reported under the command's own code; this event is raised whether the write
                // went through the guarded path or not.
                case CommandCodes.MetrologicParametersJumperWrite:
                    MetrologicParametersWrittenWithJumper?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.MetrologicParametersReadResponse:
                    Responses.MetrologicParametersRead metrologicParametersRead = response as Responses.MetrologicParametersRead;
                    if (metrologicParametersRead == null)
                        break;
                    MetrologicParametersRead?.Invoke(this, new MetrologicParametersReadEventArgs(metrologicParametersRead.Unit, metrologicParametersRead.PulseOutputType, metrologicParametersRead.Dn, metrologicParametersRead.WorkMode, metrologicParametersRead.Location, metrologicParametersRead.DtInsensitivityThreshold, metrologicParametersRead.CoolnessThreshold, metrologicParametersRead.Qp, metrologicParametersRead.Qs, metrologicParametersRead.QStart, metrologicParametersRead.MinimumFlowThreshold, metrologicParametersRead.TrunkId, metrologicParametersRead.StatusCode, metrologicParametersRead.Exception));
                    break;
                case CommandCodes.PulseInputConfigurationWriteResponse:
                    PulseInputConfigurationWritten?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.PulseInputConfigurationReadResponse:
                    Responses.PulseInputConfigurationRead pulseInputConfigurationRead = response as Responses.PulseInputConfigurationRead;
                    if (pulseInputConfigurationRead == null)
                        break;
                    PulseInputConfigurationRead?.Invoke(this, new PulseInputConfigurationReadEventArgs(pulseInputConfigurationRead.PulseInput1, pulseInputConfigurationRead.PulseInput2, pulseInputConfigurationRead.PulseInput3, pulseInputConfigurationRead.PulseInput4, pulseInputConfigurationRead.StatusCode, pulseInputConfigurationRead.Exception));
                    break;
                case CommandCodes.ArchiveConfigurationWriteResponse:
                    ArchiveConfigurationWritten?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.ArchiveConfigurationReadResponse:
                    Responses.ArchiveConfigurationRead archiveConfiguration = response as Responses.ArchiveConfigurationRead;
                    if (archiveConfiguration == null)
                        break;
                    ArchiveConfigurationRead?.Invoke(this, new ArchiveConfigurationReadEventArgs(archiveConfiguration.MinuteArchiveCycle, archiveConfiguration.HourArchiveMinute, archiveConfiguration.DayArchiveHour, archiveConfiguration.MonthArchiveDay, archiveConfiguration.YearArchiveMonth, archiveConfiguration.StatusCode, archiveConfiguration.Exception));
                    break;
                case CommandCodes.ModbusParametersWriteResponse:
                    ModbusParametersWritten?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.ModbusParametersReadResponse:
                    Responses.ModbusParametersRead modbusParameters = response as Responses.ModbusParametersRead;
                    if (modbusParameters == null)
                        break;
                    ModbusParametersRead?.Invoke(this, new ModbusParametersReadEventArgs(modbusParameters.BaudRate, modbusParameters.Address, modbusParameters.Parity, modbusParameters.StatusCode, modbusParameters.Exception));
                    break;
                case CommandCodes.MbusParametersWriteResponse:
                    MbusParametersWritten?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.MbusParametersReadResponse:
                    Responses.MbusParametersRead mbusParameters = response as Responses.MbusParametersRead;
                    if (mbusParameters == null)
                        break;
                    MbusParametersRead?.Invoke(this, new MbusParametersReadEventArgs(mbusParameters.BaudRate, mbusParameters.Address, mbusParameters.Parity, mbusParameters.StatusCode, mbusParameters.Exception));
                    break;
                case CommandCodes.EventThresholdsWriteResponse:
                    EventThresholdsWritten?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.EventThresholdsReadResponse:
                    Responses.EventThresholdsRead eventThreshold = response as Responses.EventThresholdsRead;
                    if (eventThreshold == null)
                        break;
                    EventThresholdsRead?.Invoke(this, new EventThresholdsReadEventArgs(eventThreshold.FlowMeterDamagedTemperatureDifferenceThreshold, eventThreshold.FlowMeterDamagedDetectionTime, eventThreshold.ByteCountThreshold, eventThreshold.ReverseVolumeThreshold, eventThreshold.StatusCode, eventThreshold.Exception));
                    break;
                case CommandCodes.SerialNumberWriteResponse:
                    SerialNumberWritten?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.FactoryNumberWriteResponse:
                    FactoryNumberWritten?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.ClientNumberWriteResponse:
                    ClientNumberWritten?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.IdentifierReadResponse:
                    Responses.IdentifierRead identifiers = response as Responses.IdentifierRead;
                    if (identifiers == null)
                        break;
                    IdentifiersRead?.Invoke(this, new IdentifiersReadEventArgs(identifiers.SerialNumber, identifiers.FactoryNumber, identifiers.Pid, identifiers.ClientNumber, identifiers.StatusCode, identifiers.Exception));
                    break;
                case CommandCodes.BatteryTypeWrite:
                    BatteryTypeWritten?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.BatteryTypeReadResponse:
                    Responses.BatteryTypeRead batteryType = response as Responses.BatteryTypeRead;
                    if (batteryType == null)
                        break;
                    BatteryTypeRead?.Invoke(this, new BatteryTypeReadEventArgs(batteryType.BatteryType, batteryType.LowBatteryVoltageThreshold, batteryType.WorkTimeLimit, batteryType.StatusCode, batteryType.Exception));
                    break;
                case CommandCodes.EventMaskWrite:
                    EventMaskWritten?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.EventMaskReadResponse:
                    Responses.EventMaskRead eventMask = response as Responses.EventMaskRead;
                    if (eventMask == null)
                        break;
                    EventMaskRead?.Invoke(this, new EventMaskReadEventArgs(eventMask.LcdErrorMask, eventMask.WorkTimeWithErrorMask, eventMask.EnergyIsCountedWhenTemperatureIsTooLow, eventMask.WorkWithEnergyMeasurementErrorWhenTemperatureIsTooLow, eventMask.StatusCode, eventMask.Exception));
                    break;
                case CommandCodes.NetworkNumberReadResponse:
                    Responses.NetworkNumberRead networkNumber = response as Responses.NetworkNumberRead;
                    if (networkNumber == null)
                        break;
                    // The network number again comes from the frame, the other identifiers from
                    // the response body.
                    NetworkNumberRead?.Invoke(this, new NetworkNumberReadEventArgs(frame.Content.NetworkNumber, networkNumber.Sn, networkNumber.Fn, networkNumber.Pid, networkNumber.ClientNumber, networkNumber.StatusCode, networkNumber.Exception));
                    break;
                case CommandCodes.GlobalRegisterReadResponse:
                    Responses.GlobalRegisterRead globalRegisters = response as Responses.GlobalRegisterRead;
                    if (globalRegisters == null)
                        break;
                    GlobalRegisterRead?.Invoke(this, new GlobalRegisterReadEventArgs(globalRegisters.EnergyLcd, globalRegisters.CoolnessEnergyLcd, globalRegisters.VolumeLcd, globalRegisters.CoolnessVolumeLcd, globalRegisters.StatusCode, globalRegisters.Exception));
                    break;
                case CommandCodes.SeasonStartDateReadResponse:
                    Responses.SeasonStartDateRead seasonStartDate = response as Responses.SeasonStartDateRead;
                    if (seasonStartDate == null)
                        break;
                    SeasonStartDateRead?.Invoke(this, new SeasonStartDateReadEventArgs(seasonStartDate.Date, seasonStartDate.TimeZone, seasonStartDate.IsSummertimeSupported, response.StatusCode, response.Exception));
                    break;
                case CommandCodes.WorkTimeReset:
                    WorkTimeReset?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.VolumeValueWrite:
                    VolumeValueWritten?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.VolumeAndEnergyReset:
                    VolumeAndEnergyReset?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.ArchiveClear:
                    ArchivesCleared?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.LatestArchiveRecordReadResponse:
                    Responses.LatestArchiveRecordRead latestArchiveRecordRead = response as Responses.LatestArchiveRecordRead;
                    if (latestArchiveRecordRead == null)
                        break;
                    // Both archive record reads share ArchiveRecordsReadEventArgs but raise
                    // separate events, so a listener knows from the event which request was
                    // answered.
                    LatestArchiveRecordsRead?.Invoke(this, new ArchiveRecordsReadEventArgs(latestArchiveRecordRead.LatestRecord, latestArchiveRecordRead.OptionalRecords, latestArchiveRecordRead.StatusCode, latestArchiveRecordRead.Exception));
                    break;
                case CommandCodes.ArchiveRecordCountReadResponse:
                    Responses.ArchiveRecordCountRead archiveRecordCountRead = response as Responses.ArchiveRecordCountRead;
                    if (archiveRecordCountRead == null)
                        break;
                    ArchiveRecordCountRead?.Invoke(this, new ArchiveRecordCountReadEventArgs(archiveRecordCountRead.MinuteArchiveRecordCount, archiveRecordCountRead.HourArchiveRecordCount, archiveRecordCountRead.DayArchiveRecordCount, archiveRecordCountRead.MonthArchiveRecordCount, archiveRecordCountRead.YearArchiveRecordCount, archiveRecordCountRead.StatusCode, archiveRecordCountRead.Exception));
                    break;
                case CommandCodes.SelectedArchiveRecordReadResponse:
                    Responses.SelectedArchiveRecordRead selectedArchiveRecordRead = response as Responses.SelectedArchiveRecordRead;
                    if (selectedArchiveRecordRead == null)
                        break;
                    SelectedArchiveRecordsRead?.Invoke(this, new ArchiveRecordsReadEventArgs(selectedArchiveRecordRead.LatestRecord, selectedArchiveRecordRead.OptionalRecords, selectedArchiveRecordRead.StatusCode, selectedArchiveRecordRead.Exception));
                    break;
                case CommandCodes.NormalizationRegulationMode:
                    NormalizationRegulationModeEntered?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.FlowTransducerCharacteristicsWrite:
                    FlowTransducerCharacteristicsWritten?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.FlowTransducerCharacteristicsRead:
                    Responses.FlowTransducerCharacteristicsRead flowTransducerCharacteristicsRead = response as Responses.FlowTransducerCharacteristicsRead;
                    if (flowTransducerCharacteristicsRead == null)
                        break;
                    FlowTransducerCharacteristicsRead?.Invoke(this, new FlowTransducerCharacteristicsReadEventArgs(flowTransducerCharacteristicsRead.ClientId, flowTransducerCharacteristicsRead.CharacteristicsNumber, flowTransducerCharacteristicsRead.LowerTemperature, flowTransducerCharacteristicsRead.HigherTemperature, flowTransducerCharacteristicsRead.Points, flowTransducerCharacteristicsRead.StatusCode, flowTransducerCharacteristicsRead.Exception));
                    break;
                case CommandCodes.HeatTestModeEnterWithOneSecIntegration:
                    HeatTestModeEnteredWithOneSecIntegration?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.DirectRegulationModeEnter:
                    DirectRegulationModeEntered?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.NormalizedCoefficientsRead:
                    Responses.NormalizedCoefficientsRead normalizedCoefficientsRead = response as Responses.NormalizedCoefficientsRead;
                    if (normalizedCoefficientsRead == null)
                        break;
                    NormalizedCoefficientsRead?.Invoke(this, new NormalizedCoefficientsReadEventArgs(normalizedCoefficientsRead.Th, normalizedCoefficientsRead.Tl, response.StatusCode, response.Exception));
                    break;
                case CommandCodes.RegulationSegmentWrite:
                    RegulationSegmentWritten?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.RegulationSegmentRead:
                    Responses.RegulationSegmentRead regulationSegmentRead = response as Responses.RegulationSegmentRead;
                    if (regulationSegmentRead == null)
                        break;
                    // While a file read is pending this event also drives
                    // WriteRegulationSegmentToFile; that handler detaches itself, so other
                    // subscribers keep getting every reply.
                    RegulationSegmentRead?.Invoke(this, new RegulationSegmentReadEventArgs(regulationSegmentRead.Th, regulationSegmentRead.Tl, response.StatusCode, response.Exception));
                    break;
                case CommandCodes.AutocalibrationRead:
                    Responses.AutocalibrationRead autocalibrationRead = response as Responses.AutocalibrationRead;
                    if (autocalibrationRead == null)
                        break;
                    AutocalibrationRead?.Invoke(this, new AutocalibrationReadEventArgs(autocalibrationRead.ThAdc, autocalibrationRead.TlAdc, autocalibrationRead.Th, autocalibrationRead.Tl, autocalibrationRead.TemperatureSupply, autocalibrationRead.TemperatureReturn, autocalibrationRead.R1Adc, autocalibrationRead.R2Adc, autocalibrationRead.Ca, autocalibrationRead.Cb, autocalibrationRead.RefL, autocalibrationRead.RefH, autocalibrationRead.StatusCode, autocalibrationRead.Exception));
                    break;
                case CommandCodes.AutocalibrationWrite:
                    AutocalibrationWritten?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.CalibrationWithAdcParameters:
                    CalibratedWithAdcParameters?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.LesenseCalibration:
                    LesenseCalibrated?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.CalibrationWithTemperatures:
                    CalibratedWithTemperatures?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.HeatTestModeEnter:
                    HeatTestModeEntered?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.TestVolumeHeatTestModeEnter:
                    TestVolumeHeatTestModeEntered?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.TestTemperatureHeatTestModeEnter:
                    TestTemperatureHeatTestModeEntered?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.TestTemperatureHeatTestModeLeave:
                    TestTemperatureHeatTestModeLeft?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.FlowTransducerCalibrationModeSet:
                    FlowTransducerCalibrationModeSet?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.FlowTransducerLegalizationModeSet:
                    FlowTransducerLegalizationModeSet?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.ReceivedByteCountRead:
                    Responses.ReceivedByteCountRead received = response as Responses.ReceivedByteCountRead;
                    if (received == null)
                        break;
                    ReceivedByteCountRead?.Invoke(this, new ReceivedByteCountReadEventArgs(received.WorkTime, received.WorkTimeWithError, received.WorkTimeAbnormal, received.PulseCount, received.ReceivedByteCount, received.SentByteCount, received.TotalFlowTime, received.TotalIdleTime, received.SleepModeTime, received.NormalWorkModeTime, received.CriticalModeTime, received.ShortButtonPressureCount, received.LongButtonPressureCount, received.LcdCommonGroupDisplayTime, received.LcdGroup1DisplayTime, received.LcdGroup2DisplayTime, received.LcdGroup3DisplayTime, received.LcdGroup4DisplayTime, received.LcdGroup5DisplayTime, received.LcdGroup0DisplayTime, received.Input1PulseCount, received.Input2PulseCount, received.Input3PulseCount, received.Input4PulseCount, received.HeatTestCount, received.FlowTransducerCalibrationCount, received.FlowTransducerCalibrationTime, received.FlowTransducerLegalizationCount, received.FlowTransducerLegalizationTime, received.FlashWriteCount, received.FlashReadCount, response.StatusCode, response.Exception));
                    break;
                case CommandCodes.ProgramCrcRead:
                    Responses.ProgramCrcRead crcRead = response as Responses.ProgramCrcRead;
                    if (crcRead == null)
                        break;
                    ProgramCrcRead?.Invoke(this, new ProgramCrcReadEventArgs(crcRead.Crc, response.StatusCode, response.Exception));
                    break;
                case CommandCodes.ProgramCrc32Read:
                    Responses.ProgramCrc32Read crc2Read = response as Responses.ProgramCrc32Read;
                    if (crc2Read == null)
                        break;
                    ProgramCrc32Read?.Invoke(this, new ProgramCrc32ReadEventArgs(crc2Read.Crc, response.StatusCode, response.Exception));
                    break;
                case CommandCodes.ProgramVersionAndCrc32Read:
                    Responses.ProgramVersionAndCrc32Read version2AndCrcRead = response as Responses.ProgramVersionAndCrc32Read;
                    if (version2AndCrcRead == null)
                        break;
                    ProgramVersionAndCrc32Read?.Invoke(this, new ProgramVersionAndCrc32ReadEventArgs(version2AndCrcRead.FirmwareVersion, version2AndCrcRead.CalculatedCrc, version2AndCrcRead.FlashCrc, response.StatusCode, response.Exception));
                    break;
                case CommandCodes.StateReadResponse:
                    Responses.StateRead stateRead = response as Responses.StateRead;
                    if (stateRead == null)
                        break;
                    // Every state reply raises StateRead, the event the guarded handlers hang on.
                    // Handlers detach themselves while it runs, which does not disturb the others,
                    // because the multicast delegate being invoked was read before the first
                    // handler ran.
                    StateRead?.Invoke(this, new StateReadEventArgs(stateRead.State, stateRead.Timer, stateRead.StatusCode, stateRead.Exception));
                    break;
                case CommandCodes.VirtualJumperSet:
                    VirtualJumperSet?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.DiagnosticDataRead:
                    Responses.DiagnosticDataRead diagnosticData = response as Responses.DiagnosticDataRead;
                    if (diagnosticData == null)
                        break;
                    DiagnosticDataRead?.Invoke(this, new DiagnosticDataReadEventArgs(diagnosticData.LesenseInitalizationFlag, diagnosticData.LesenseRunningFlag, diagnosticData.LesenseEnergySavingFlag, diagnosticData.LesenseDateTime, diagnosticData.RevCounter, diagnosticData.VolumeIntegerPart, diagnosticData.VolumeFractionPart, diagnosticData.Rev, diagnosticData.InstantaneousFlow, diagnosticData.ReverseFlowFlag, diagnosticData.StopFlag, diagnosticData.CalibrationModeFlag, diagnosticData.CalibrationTemperatures, diagnosticData.Channel1CurrentThreshold, diagnosticData.Channel2CurrentThreshold, diagnosticData.ComparerCurrentThreshold, diagnosticData.ExtimeParameter, diagnosticData.Channel1Min, diagnosticData.Channel1Max, diagnosticData.Channel1Delta, diagnosticData.Channel1Average, diagnosticData.Channel2Min, diagnosticData.Channel2Max, diagnosticData.Channel2Delta, diagnosticData.Channel2Average, diagnosticData.McuTemperature, diagnosticData.SupplyTemperature, diagnosticData.ReturnTemperature, diagnosticData.TrunkTemperature, diagnosticData.PulseOutputUsageMode, diagnosticData.VolumeMode, diagnosticData.PulseOutputSpecialModeFlag, response.StatusCode, response.Exception));
                    break;
                case CommandCodes.ProgramVersionElf2Read:
                    Responses.ProgramVersionElf2Read versionRead = response as Responses.ProgramVersionElf2Read;
                    if (versionRead == null)
                        break;
                    ProgramVersionRead?.Invoke(this, new ProgramVersionReadEventArgs(string.Format("{0}.{1}.{2}.{3}", versionRead.Major, versionRead.Minor, versionRead.Release, versionRead.Build), versionRead.StatusCode, versionRead.Exception));
                    break;
                case CommandCodes.RegisterRead:
                    Responses.RegisterRead registerRead = response as Responses.RegisterRead;
                    if (registerRead == null)
                        break;
                    // Each pulse input's power of ten is converted with an explicit Int6 cast
                    // before being passed on.
                    RegistersRead?.Invoke(this, new RegistersReadEventArgs(registerRead.Energy, registerRead.CoolnessEnergy, registerRead.Volume, registerRead.CoolnessVolume, registerRead.SupplyTemperature, registerRead.AverageSupplyTemperature, registerRead.ReturnTemperature, registerRead.AverageReturnTemperature, registerRead.InstantaneousPower, registerRead.AveragePower, registerRead.InstantaneousFlow, registerRead.AverageFlow, registerRead.Ca, registerRead.Cb, registerRead.MetrologicTest, registerRead.PulseInput1State, registerRead.PulseInput1Unit, (Int6)registerRead.PulseInput1PowerOfTen, registerRead.PulseInput1Value, registerRead.PulseInput2State, registerRead.PulseInput2Unit, (Int6)registerRead.PulseInput2PowerOfTen, registerRead.PulseInput2Value, registerRead.PulseInput3State, registerRead.PulseInput3Unit, (Int6)registerRead.PulseInput3PowerOfTen, registerRead.PulseInput3Value, registerRead.PulseInput4State, registerRead.PulseInput4Unit, (Int6)registerRead.PulseInput4PowerOfTen, registerRead.PulseInput4Value, registerRead.StatusCode, registerRead.Exception));
                    break;
                case CommandCodes.WorkModeChange:
                    WorkModeChanged?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.WorkModeRead:
                    Responses.WorkModeRead workMode = response as Responses.WorkModeRead;
                    if (workMode == null)
                        break;
                    WorkModeRead?.Invoke(this, new WorkModeReadEventArgs(workMode.ButtonPressed, workMode.FlowTransducerCalibrationFlag, workMode.FlowTransducerLegalizationFlag, workMode.PowerTypeMisconfigurationFlag, workMode.State, workMode.StatusCode, workMode.Exception));
                    break;
                case CommandCodes.DisplayTest:
                    DisplayTested?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.DisplayTimeoutReadWrite:
                    Responses.DisplayTimeoutReadWrite displayRead = response as Responses.DisplayTimeoutReadWrite;
                    if (displayRead == null)
                        break;
                    // Replies to both ReadDisplayTimeout and WriteDisplayTimeout arrive here.
                    DisplayTimeoutReadOrWritten?.Invoke(this, new DisplayTimeoutReadOrWrittenEventArgs(displayRead.Timeout, response.StatusCode, response.Exception));
                    break;
                case CommandCodes.ModulesDataRead:
                    Responses.ModulesDataRead moduleData = response as Responses.ModulesDataRead;
                    if (moduleData == null)
                        break;
                    ModuleDataRead?.Invoke(this, new ModuleDataReadEventArgs(moduleData.TimeStamp, moduleData.ErrorFlags, moduleData.Energy, moduleData.Volume, moduleData.CoolnessEnergy, moduleData.CoolnessVolume, moduleData.PulseInput1Value, moduleData.PulseInput2Value, moduleData.PulseInput3Value, moduleData.PulseInput4Value, moduleData.Flow, moduleData.Power, moduleData.SupplyTemperature, moduleData.ReturnTemperature, moduleData.WorkTime, moduleData.WorkWithErrorTime, moduleData.MetrologicTest, moduleData.StatusMbus, response.StatusCode, response.Exception));
                    break;
                case CommandCodes.EventRead:
                    Responses.EventRead eventRead = response as Responses.EventRead;
                    if (eventRead == null)
                        break;
                    EventsRead?.Invoke(this, new EventsReadEventArgs(eventRead.MinimumFlowEvent, eventRead.FlowMeterDamagedEvent, eventRead.ReturnTemperatureErrorEvent, eventRead.SupplyTemperatureErrorEvent, eventRead.TemperatureDifferenceErrorEvent, eventRead.MaximumFlowEvent, eventRead.MemoryDamagedEvent, eventRead.LowBatteryVoltageEvent, eventRead.DayQpOverflowEvent, eventRead.YearQpOverflowEvent, eventRead.TooLowTemperatureDifferenceEvent, eventRead.CrcErrorEvent, eventRead.FlashCrcErrorEvent, eventRead.CriticalBatteryVoltageEvent, eventRead.ProcessorTemperatureExceededEvent, eventRead.UartLimitExceededEvent, eventRead.MeasurementTrackErrorEvent, eventRead.CoilDamagedEvent, eventRead.ReverseFlowEvent, eventRead.StatusCode, eventRead.Exception));
                    break;
                case CommandCodes.BatteryVoltageRead:
                    Responses.BatteryVoltageRead batteryVoltage = response as Responses.BatteryVoltageRead;
                    if (batteryVoltage == null)
                        break;
                    BatteryVoltageRead?.Invoke(this, new BatteryVoltageReadEventArgs(batteryVoltage.BatteryVoltage, batteryVoltage.StatusCode, batteryVoltage.Exception));
                    break;
                case CommandCodes.EventReset:
                    EventsReset?.Invoke(this, new ResponseEventArgs(response.StatusCode, response.Exception));
                    break;
                case CommandCodes.LogSizeRead:
                    Responses.LogSizeRead logSize = response as Responses.LogSizeRead;
                    if (logSize == null)
                        break;
                    LogSizeRead?.Invoke(this, new LogSizeReadEventArgs(logSize.ErasableLogCount, logSize.NonErasableLogCount, logSize.StatusCode, logSize.Exception));
                    break;
                case CommandCodes.LogRead:
                    Responses.LogRead log = response as Responses.LogRead;
                    if (log == null)
                        break;
                    LogsRead?.Invoke(this, new LogsReadEventArgs(log.LogType, log.LogIndex, log.TotalSize, log.Data, log.StatusCode, log.Exception));
                    break;
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            // The ?. reads the delegate once; with no subscribers nothing is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void StateReadToWriteMetrologicParameters(object sender, StateReadEventArgs e)
        {
            // Detaching first makes the handler one-shot: whatever HasJumper decides, the next
            // state reply will not run it again.
            StateRead -= StateReadToWriteMetrologicParameters;
            // On a failed check HasJumper has already raised ActionFailed; the parked bytes stay
            // in the field until the timer clears them or a new call replaces them.
            if (!HasJumper(e, CommandCodes.MetrologicParametersJumperWrite))
                return;
            // The field is read and cleared before sending, so the same payload can never be sent
            // twice.
            byte[] writeFrame = _metrologicParameters;
            _metrologicParameters = null;
            if (writeFrame != null)
            {
                // The command is rebuilt from the bytes frozen when the request was made, but the
                // frame uses the network number current now. SendData's result is not checked, so
                // a failed send here raises no event.
                _dataSourceManager.SendData(new Frame(_networkNumber, new MetrologicParametersJumperWrite(writeFrame)));
            }
        }

        private void StateWriteAllThresholdEventrameters(object sender, StateReadEventArgs e)
        {
            // Same shape as the metrologic handler: detach, check the jumper, take and clear the
            // bytes, send.
            StateRead -= StateWriteAllThresholdEventrameters;
            // A failed check is reported to ActionFailed under AllThresholdEventWrite.
            if (!HasJumper(e, CommandCodes.AllThresholdEventWrite))
                return;
            byte[] writeFrame = _allThresholdEventWithJumperParameters;
            _allThresholdEventWithJumperParameters = null;
            if (writeFrame != null)
            {
                // Rebuilt through the byte-array AllThresholdEventWrite constructor from the bytes
                // parked by WriteAllThresholdEventWithJumper.
                _dataSourceManager.SendData(new Frame(_networkNumber, new AllThresholdEventWrite(writeFrame)));
            }
        }

        private void StateReadToWriteInformationSegmentParameters(object sender, StateReadEventArgs e)
        {
            // One-shot detach, as in the other handlers.
            StateRead -= StateReadToWriteInformationSegmentParameters;
            // Failures are reported under InformationSegmentWrite.
            if (!HasJumper(e, CommandCodes.InformationSegmentWrite))
                return;
            byte[] writeFrame = _informationSegmentParameters;
            _informationSegmentParameters = null;
            if (writeFrame != null)
            {
                // The segment bytes were frozen when WriteInformationSegmentWithJumper was called.
                _dataSourceManager.SendData(new Frame(_networkNumber, new InformationSegmentWrite(writeFrame)));
            }
        }

        private void StateReadToWriteBatteryType(object sender, StateReadEventArgs e)
        {
            // One-shot detach before the check, so a failed check also ends this request.
            StateRead -= StateReadToWriteBatteryType;
            if (!HasJumper(e, CommandCodes.BatteryTypeWrite))
                return;
            byte[] writeFrame = _batteryType;
            _batteryType = null;
            if (writeFrame != null)
            {
                // Rebuilt through the byte-array BatteryTypeWrite constructor; the ClientId inside
                // is the one current at request time.
                _dataSourceManager.SendData(new Frame(_networkNumber, new BatteryTypeWrite(writeFrame)));
            }
        }

        private void StateReadToWriteEventMask(object sender, StateReadEventArgs e)
        {
            StateRead -= StateReadToWriteEventMask;
            if (!HasJumper(e, CommandCodes.EventMaskWrite))
                return;
            // Whichever WriteEventMask overload parked the bytes, they are sent through the same
            // byte-array EventMaskWrite constructor.
            byte[] writeFrame = _eventMaskToWrite;
            _eventMaskToWrite = null;
            if (writeFrame != null)
            {
                _dataSourceManager.SendData(new Frame(_networkNumber, new EventMaskWrite(writeFrame)));
            }
        }

        private void StateReadToResetWorkTime(object sender, StateReadEventArgs e)
        {
            // One-shot detach.
            StateRead -= StateReadToResetWorkTime;
            if (!HasJumper(e, CommandCodes.WorkTimeReset))
                return;
            // No payload: WorkTimeReset is built here with the ClientId current at reply time.
            _dataSourceManager.SendData(new Frame(_networkNumber, new WorkTimeReset(ClientId)));
        }

        private void StateReadToResetVolumeAndEnergy(object sender, StateReadEventArgs e)
        {
            StateRead -= StateReadToResetVolumeAndEnergy;
            if (!HasJumper(e, CommandCodes.VolumeAndEnergyReset))
                return;
            // Built here with the ClientId current at reply time.
            _dataSourceManager.SendData(new Frame(_networkNumber, new VolumeAndEnergyReset(ClientId)));
        }

        private void StateReadToClearArchives(object sender, StateReadEventArgs e)
        {
            StateRead -= StateReadToClearArchives;
            if (!HasJumper(e, CommandCodes.ArchiveClear))
                return;
            // Built here with the ClientId current at reply time, like the other payload-free
            // handlers.
            _dataSourceManager.SendData(new Frame(_networkNumber, new ArchiveClear(ClientId)));
        }

        private void StateReadToWriteFlowTransducerCharacteristics(object sender, StateReadEventArgs e)
        {
            StateRead -= StateReadToWriteFlowTransducerCharacteristics;
            if (!HasJumper(e, CommandCodes.FlowTransducerCharacteristicsWrite))
                return;
            byte[] writeFrame = _flowTransducerCharacteristics;
            _flowTransducerCharacteristics = null;
            // A missing payload returns early here instead of wrapping the send in an if, with the
            // same effect as the earlier handlers.
            if (writeFrame == null)
                return;
            _dataSourceManager.SendData(new Frame(_networkNumber, new FlowTransducerCharacteristicsWrite(writeFrame)));
        }

        private void StateReadToWriteAutocalibration(object sender, StateReadEventArgs e)
        {
            StateRead -= StateReadToWriteAutocalibration;
            if (!HasJumper(e, CommandCodes.AutocalibrationWrite))
                return;
            byte[] writeFrame = _autocalibration;
            _autocalibration = null;
            if (writeFrame == null)
                return;
            // The ClientId in these bytes is the one current when WriteAutocalibration was called.
            _dataSourceManager.SendData(new Frame(_networkNumber, new AutocalibrationWrite(writeFrame)));
        }

        private void StateReadToCalibrateWithAdcParameters(object sender, StateReadEventArgs e)
        {
            StateRead -= StateReadToCalibrateWithAdcParameters;
            if (!HasJumper(e, CommandCodes.CalibrationWithAdcParameters))
                return;
            // Bytes parked by CalibrateWithAdcParameters; they are taken and cleared before
            // sending, so they go out at most once.
            byte[] writeFrame = _calibrationWithAdcParameters;
            _calibrationWithAdcParameters = null;
            if (writeFrame == null)
                return;
            _dataSourceManager.SendData(new Frame(_networkNumber, new CalibrationWithAdcParameters(writeFrame)));
        }

        private void StateReadToCalibrateLesense(object sender, StateReadEventArgs e)
        {
            StateRead -= StateReadToCalibrateLesense;
            if (!HasJumper(e, CommandCodes.LesenseCalibration))
                return;
            // A fresh LesenseCalibration is built, since that command carries no data.
            _dataSourceManager.SendData(new Frame(_networkNumber, new LesenseCalibration()));
        }

        private void StateReadToCalibrateWithTemperatures(object sender, StateReadEventArgs e)
        {
            StateRead -= StateReadToCalibrateWithTemperatures;
            if (!HasJumper(e, CommandCodes.CalibrationWithTemperatures))
                return;
            // Bytes parked by CalibrateWithTemperatures, taken and cleared before sending.
            byte[] writeFrame = _calibrationWithTemperatures;
            _calibrationWithTemperatures = null;
            if (writeFrame == null)
                return;
            _dataSourceManager.SendData(new Frame(_networkNumber, new CalibrationWithTemperatures(writeFrame)));
        }

        private void StateReadToEnterDirectRegulationMode(object sender, StateReadEventArgs e)
        {

            StateRead -= StateReadToEnterDirectRegulationMode;
            if (!HasJumper(e, CommandCodes.DirectRegulationModeEnter))
                return;
            // Built here with the ClientId current at reply time.
            _dataSourceManager.SendData(new Frame(_networkNumber, new DirectRegulationModeEnter(ClientId)));
        }

        private void StateReadToEnterNormalizationRegulationMode(object sender, StateReadEventArgs e)
        {
            StateRead -= StateReadToEnterNormalizationRegulationMode;
            if (!HasJumper(e, CommandCodes.NormalizationRegulationMode))
                return;
            // Built without ClientId, matching the unguarded path of
            // EnterNormalizationRegulationMode.
            _dataSourceManager.SendData(new Frame(_networkNumber, new NormalizationRegulationMode()));
        }

        private void StateReadToReadNormalizedCoefficients(object sender, StateReadEventArgs e)
        {
            StateRead -= StateReadToReadNormalizedCoefficients;
            if (!HasJumper(e, CommandCodes.NormalizedCoefficientsRead))
                return;
            // A guarded read: on success the coefficients request itself goes out and its reply
            // raises NormalizedCoefficientsRead.
            _dataSourceManager.SendData(new Frame(_networkNumber, new NormalizedCoefficientsRead(ClientId)));
        }

        private void StateReadToWriteRegulationSegment(object sender, StateReadEventArgs e)
        {
            StateRead -= StateReadToWriteRegulationSegment;
            // Both arrays are taken and cleared before the jumper check, so they are released even
            // when the check fails.
            uint[] th = _th;
            _th = null;
            uint[] tl = _tl;
            _tl = null;
            // If either array is null the method returns before HasJumper, so in that case no
            // ActionFailed is raised.
            if (th == null || tl == null)
                return;
            if (!HasJumper(e, CommandCodes.RegulationSegmentWrite))
                return;
            // The command is built only now, from the arrays as they are at this moment and the
            // current ClientId.
            _dataSourceManager.SendData(new Frame(_networkNumber, new RegulationSegmentWrite(ClientId, th, tl)));
        }

        private void StateReadToResetEvents(object sender, StateReadEventArgs e)
        {
            StateRead -= StateReadToResetEvents;
            if (!HasJumper(e, CommandCodes.EventReset))
                return;
            _dataSourceManager.SendData(new Frame(_networkNumber, new EventReset()));
        }

        private void WriteRegulationSegmentToFile(object state, RegulationSegmentReadEventArgs e)
        {
            // One-shot: detached before anything else, so a later plain ReadRegulationSegment does
            // not rewrite the file.
            RegulationSegmentRead -= WriteRegulationSegmentToFile;
            string filePath = _regulationSegmentFilePath;
            _regulationSegmentFilePath = null;
            // Nothing is written for an empty or whitespace path, a status other than Ok, or an
            // exception; the path is already cleared, so the request simply ends.
            if (string.IsNullOrWhiteSpace(filePath) || e.ErrorCode != ErrorCodes.Ok || e.Exception != null)
                return;
            // The array holds 38 lines, Th values first then Tl, so Th and Tl together must not
            // exceed 38 entries. With 19 each, index 19 holds Tl[0], the layout the file overload
            // of WriteRegulationSegment reads.
            string[] lines = new string[38];
            for (int i = 0; i < e.Th.Length; i++)
            {
                lines[i] = e.Th[i].ToString();
            }
            for (int j = 0; j < e.Tl.Length; j++)
            {
                // Tl entries start right after the last Th entry, at index e.Th.Length.
                lines[j + e.Th.Length] = e.Tl[j].ToString();
            }
            // File.WriteAllLines overwrites an existing file; an exception from it propagates out
            // of this event handler.
            File.WriteAllLines(filePath, lines);
        }

        private void StartTimer(CommandCodes operation)
        {
            lock (_timers)
            {
                // At most one timer per command code: a previous timer for the same operation is
                // removed and stopped, so only the newest request's timer can cancel this
                // operation.
                if (_timers.ContainsKey(operation))
                {
                    OperationTimer timer = _timers[operation];
                    _timers.Remove(operation);
                    timer.Stop();
                }
                // The timer remembers its operation code, which OnOperationTimeout reads back to
                // know what to cancel.
                OperationTimer savedFile = new OperationTimer(operation);
                savedFile.Tick += OnOperationTimeout;
                _timers.Add(operation, savedFile);
                // Runs with the controller's current Timeout; the timer is added to the dictionary
                // before it is started, so its expiry finds its entry.
                savedFile.Run(Timeout, -1);
            }
        }

        private void OnOperationTimeout(object sender, System.EventArgs args)
        {
            // The sender is first taken as the base timer type, so Tick can be detached and the
            // timer stopped even when it is not an OperationTimer.
            AT.Threading.Timer timer = sender as AT.Threading.Timer;
            if (timer != null)
            {
                // Detaching and stopping make this handler run once per timer.
                timer.Tick -= OnOperationTimeout;
                timer.Stop();
            }
            OperationTimer operationTimer = timer as OperationTimer;
            // Only an OperationTimer carries the operation code; any other sender stops here.
            if (operationTimer == null)
                return;
            // Called outside the lock; CancelOperation touches only event subscriptions and
            // payload fields, not _timers.
            CancelOperation(operationTimer.Operation);
            lock (_timers)
            {
                // Removes the entry for this code under the same lock StartTimer and CancelAll
                // use.
                _timers.Remove(operationTimer.Operation);
            }
        }

        private void OnLogData(object sender, LogEventArgs args)
        {
            // Only records with a frame are forwarded to LogData subscribers; exception-only and
            // raw-data records are logged locally but not raised.
            if (args.Frame != null)
            {
                LogData?.Invoke(this, args);
            }
            // The branch order sets priority: an exception wins over a frame, a frame over raw
            // data, so each record is logged once. For example, an exception with a frame uses the
            // three-argument Log, while raw data alone uses Log(RawData, Time).
            if (args.Exception != null)
            {
                if (args.Frame != null)
                {
                    _logManager.Log(args.Frame, args.Exception, args.Time);
                }
                else
                {
                    _logManager.Log(args.Exception, args.Time);
                }
            }
            else if (args.Frame != null)
            {
                _logManager.Log(args.Frame, args.Time);
            }
            else if (args.RawData != null)
            {
                _logManager.Log(args.RawData, args.Time);
            }
        }

        private bool HasJumper(StateReadEventArgs stateReadEventArgs, CommandCodes action)
        {
            // An exception or a non-Ok error code in the state reply means the state is unknown,
            // reported as CouldNotReadState, and the parked operation is not sent.
            if (stateReadEventArgs.Exception != null || stateReadEventArgs.ErrorCode != ErrorCodes.Ok)
            {
                // ActionFailed carries the code passed in by the calling handler, which is how
                // listeners tell which operation failed.
                ActionFailed?.Invoke(this, new ActionFailedEventArgs(action, FailureCauses.CouldNotReadState));
                return false;
            }
            // Only States.On counts as the jumper being set; any other state falls through to
            // ActionFailed with HasNoJumper.
            if (stateReadEventArgs.State == States.On)
            {
                return true;
            }
            ActionFailed?.Invoke(this, new ActionFailedEventArgs(action, FailureCauses.HasNoJumper));
            return false;
        }
    }
}
