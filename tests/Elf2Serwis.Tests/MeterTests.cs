/*
 * Drives HeatMeterManager.Current and its services against a MeterServer on a local TCP port. Each
 * test starts a read or a write and blocks on a ManualResetEventSlim until the matching reply
 * event fires. The constructor points CommunicationManager.Current at the server and resets the
 * meter's network number before every test. Writes are checked by reading the same frame back.
 * Tests that change the meter's network number put 254 back in a finally block, because every test
 * shares one server.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using At.Application.Elf2Serwis.Enums;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Elf2Serwis.Services.Models;
using At.Application.Elf2Serwis.Panel.SerialOperations.DataAccess;
using At.Application.Elf2Serwis.Panel.SerialOperations.Model;
using At.Application.Elf2Serwis.Panel.SerialOperations.Model.Enums;
using At.Application.Elf2Serwis.Panel.SerialOperations.Views;
using At.Application.Elf2Serwis.Services;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Enums;
using Elf2.Core.EventArgs;
using Elf2Serwis.Models;
using MeterStandIn;
using Xunit;

namespace Elf2Serwis.Tests
{
    // The plug-in's jobs below its view models (HeatMeterManager and its services) against the meter
    // stand-in over TCP on this machine.
    public class MeterTests
    {
        // One meter for all: HeatMeterManager keeps its connection.
        private static readonly MeterServer _meter = new MeterServer(0);

        /// <summary>
        /// xUnit builds a new instance for each test, so these settings are applied again before
        /// every test. The port is read from _meter.Port rather than fixed, since the server was
        /// created with 0.
        /// </summary>
        public MeterTests()
        {
            // Over TCP the plug-in addresses the meter with network number 254.
            _meter.Meter.NetworkNumber = 254;
            var settings = CommunicationManager.Current;
            settings.TransmissionType = TransmissionTypes.Internet;
            settings.IpAddress = "127.0.0.1";
            settings.InternetPort = (ushort)_meter.Port;
            settings.ResponseTimeout = 3000;
            settings.SendingInterval = 20;
        }

        /// <summary>
        /// Subscribes before calling start so that a reply raised while start runs is still caught.
        /// It then waits up to 10 s for the first ReadParameter event whose type is T or derives
        /// from it, and ignores events of other types. The handler is removed even when the wait
        /// fails. Because any derived type matches, Read&lt;ResponseEventArgs&gt; takes the first
        /// reply of any kind the service raises.
        /// </summary>
        private static T Read<T>(BaseService service, Action start) where T : ResponseEventArgs
        {
            T result = null;
            var done = new ManualResetEventSlim();
            BaseService.ReadParameterEventHandler handler = e => { if (e is T t) { result = t; done.Set(); } };
            service.ReadParameter += handler;
            try
            {
                start();
                Assert.True(done.Wait(10000), typeof(T).Name + " not received");
            }
            finally
            {
                service.ReadParameter -= handler;
            }
            // Checked only after unsubscribing: the matched reply must carry NoError and no
            // exception.
            Assert.Equal(ErrorCodes.NoError, result.ErrorCode);
            Assert.Null(result.Exception);
            return result;
        }

        /// <summary>
        /// Waits on the Completed event of the operation that start returns, instead of on a
        /// service event, for up to 10 s. It requires NoError and returns the reply.
        /// </summary>
        private static ResponseEventArgs Write(Func<ResponseEventArgsOperation> start)
        {
            ResponseEventArgs written = null;
            var done = new ManualResetEventSlim();
            start().Completed += e => { written = e; done.Set(); };
            Assert.True(done.Wait(10000), "no reply to the write");
            Assert.Equal(ErrorCodes.NoError, written.ErrorCode);
            return written;
        }

        /// <summary>
        /// Performs the same global register read through the manager that most tests run before
        /// their own frames.
        /// </summary>
        private static void Connect()
        {
            var manager = HeatMeterManager.Current;
            Read<GlobalRegisterReadEventArgs>(manager.ReadGlobalRegisterService, manager.ReadGlobalRegisters);
        }

        [Fact]
        public void Each_configuration_and_diagnostics_frame_reads_the_meter()
        {
            Connect();
            var m = HeatMeterManager.Current;
            // Eighteen services, each read once through its own ReadDevice.
            // Read<ResponseEventArgs> accepts whichever reply each service raises first, so only
            // the error code and the exception are checked, not the frame contents.
            foreach (var service in new BaseService[]
            {
                m.CrcService, m.ReceivedByteService, m.ReadWriteEventMaskService, m.BatteryTypeService, m.CriticalThresholdsService,
                m.DateTimeService, m.ArchivesConfigService, m.ModBusConfigurationService, m.MBusConfigurationService, m.ArchiveTypeService,
                m.EventThresholdsService, m.MetrologicService, m.ReadHeatThresholdService,
                m.VolumeDiagnosticDataService, m.RegistersReadService, m.ReadArchiveService, m.Crc32Service, m.InformationSegmentService
            })
            {
                Read<ResponseEventArgs>(service, service.ReadDevice);
            }
        }

        [Fact]
        public void Bus_battery_and_event_mask_frames_written_through_the_manager_are_read_back()
        {
            Connect();
            var m = HeatMeterManager.Current;
            // Parity unticked is written as Off.
            Write(() => m.SetMbusModel(new MBusModel { UartSpeed = MbusBaudRates.BaudRate4800, NetworkNumber = 203, Parity = false }));
            // Reads the M-Bus frame back. Baud rate, address 203 and parity must all match what
            // was just written.
            var mbus = Read<MbusParametersReadEventArgs>(m.MBusConfigurationService, m.MBusConfigurationService.ReadDevice);
            Assert.Equal((MbusBaudRates.BaudRate4800, (byte)203, Parities.Off), (mbus.BaudRate, mbus.Address, mbus.Parity));

            Write(() => m.SetBatterytypeModel(new BatteryTypeModel { BatteryType = 0, LowBatteryVoltageThreshold = 3000, WorkTimeLimit = 2190 }));
            var battery = Read<BatteryTypeReadEventArgs>(m.BatteryTypeService, m.BatteryTypeService.ReadDevice);
            Assert.Equal((0, 3000, 2190), (battery.BatteryType, battery.LowBatteryVoltageThreshold, battery.WorkTimeLimit));

            // ReadEventMask is passed to Write like the other setters, and its reply is checked
            // the same way. The frame read after it must show exactly the two LCD flags and the
            // low-temperature option set.
            Write(() => m.ReadEventMask(new EventMaskModel { LcdErrorMask = EventFlags.ReverseFlow | EventFlags.CrcError, EnergyIsCountedWhenTemperatureIsTooLow = true }));
            var mask = Read<EventMaskReadEventArgs>(m.ReadWriteEventMaskService, m.ReadWriteEventMaskService.ReadDevice);
            Assert.Equal(EventFlags.ReverseFlow | EventFlags.CrcError, mask.LcdErrorMask);
            Assert.True(mask.EnergyIsCountedWhenTemperatureIsTooLow);
        }

        [Fact]
        public void Global_counters_are_read_through_the_manager()
        {
            var manager = HeatMeterManager.Current;
            // This is the same read Connect performs, but without a Connect beforehand. The
            // counter it checks, VolumeLcd, must be the 83 the meter holds.
            var counters = Read<GlobalRegisterReadEventArgs>(manager.ReadGlobalRegisterService, manager.ReadGlobalRegisters);
            Assert.Equal(83u, counters.VolumeLcd);
        }

        [Fact]
        public void Pulse_inputs_written_through_the_manager_are_read_back()
        {
            var manager = HeatMeterManager.Current;
            Connect();
            // kWh, power of ten -2, as the pulse-type byte of the pulse types list holds it.
            var active = new EntryPulsInputModel(new PulseInputComponent { PulsType = 0b0111_1110, PulseDivisor = 10, PulseWeight = 3 });
            // The other three inputs are written inactive with default components. Only input 2 is
            // checked afterwards, and it must read back as off.
            var inactive = new EntryPulsInputModel(new PulseInputComponent()) { State = State.InActiv };
            ResponseEventArgs written = null;
            var done = new ManualResetEventSlim();
            // Waits inline rather than through Write, with the same 10 s limit and NoError check.
            manager.SetEntryImpulsModel(new EntryImpulsModel { ImpulsOne = active, ImpulsTwo = inactive, ImpulsThree = inactive, ImpulsFour = inactive })
                .Completed += e => { written = e; done.Set(); };
            Assert.True(done.Wait(10000));
            Assert.Equal(ErrorCodes.NoError, written.ErrorCode);

            var read = Read<PulseInputConfigurationReadEventArgs>(manager.EntryImpulsService, manager.EntryImpulsService.ReadDevice);
            Assert.True(read.PulseInput1.InputState);
            // The single PulsType byte comes back split into two fields, Unit Kwh and PowerOfTen
            // -2. Divisor 10 and weight 3 return unchanged.
            Assert.Equal((PulseInputUnits.Kwh, (sbyte)-2, (ushort)10, (ushort)3),
                (read.PulseInput1.Unit, read.PulseInput1.PowerOfTen, read.PulseInput1.PulseDivisor, read.PulseInput1.PulseWeight));
            Assert.False(read.PulseInput2.InputState);
        }

        [Fact]
        public void Device_logs_are_counted_read_by_index_and_written_as_monthly_log_files()
        {
            Connect();
            var m = HeatMeterManager.Current;
            // A battery frame is written before the log size is read. The test then needs at least
            // one log of either kind.
            Write(() => m.SetBatterytypeModel(new BatteryTypeModel { BatteryType = 1, LowBatteryVoltageThreshold = 3100, WorkTimeLimit = 3650 }));
            var size = Read<LogSizeReadEventArgs>(m.ReadLogsSizeService, m.ReadLogsSize);
            Assert.True(size.ErasableLogCount + size.NonErasableLogCount > 0);
            // Prefers erasable logs and falls back to non-erasable ones. For example, counts of 0
            // erasable and 3 non-erasable pick NonErasableLog.
            var type = size.ErasableLogCount > 0 ? LogTypes.ErasableLog : LogTypes.NonErasableLog;

            // Reads index 0 of the chosen type. The callback handed to ReadLog does nothing, and
            // the result is taken from the service event instead.
            var log = Read<LogsReadEventArgs>(m.ReadLogsService, () => m.ReadLog(type, 0, ok => { }));
            Assert.Equal((type, (ushort)0), (log.LogType, log.LogIndex));
            // Builds a log file from the reply with 21000017 as the serial text and 0 as the last
            // argument. The file must be split by month and contain the localized name of the log
            // type.
            var file = new LogDevice(log, "21000017", 0);
            Assert.Equal(At.Application.Model.Logs.LogFragmentationType.Month, file.LogFragmentationType);
            Assert.Contains(LogDevice.LogTypeLanguageConvert(type), file.Content);
        }

        [Fact]
        public void A_flow_characteristic_and_the_regulation_segment_written_through_the_manager_are_read_back()
        {
            Connect();
            var m = HeatMeterManager.Current;
            var points = new[] { new CharacteristicPoint(10f, 1.5f), new CharacteristicPoint(20f, 3.25f) };
            // The calibration panel writes the four characteristics one after another.
            for (byte number = 0; number < 4; number++)
                Write(() => m.SetFlowTransducerCharacteristicsModel(new FlowTransducerCharacteristicElement(0, number, 5, 40, points)));
            // Only one characteristic is read back. It must be number 0 with temperatures 5 and 40
            // and both written points.
            var characteristic = Read<FlowTransducerCharacteristicsReadEventArgs>(m.FlowTransducerCharacteristicsService, m.FlowTransducerCharacteristicsRead);
            Assert.Equal(((byte)0, (sbyte)5, (sbyte)40), (characteristic.CharacteristicsNumber, characteristic.LowerTemperature, characteristic.HigherTemperature));
            // Each read point's Rev and Volume are rebuilt into a CharacteristicPoint so the
            // sequence can be compared with the written array.
            Assert.Equal(points, characteristic.Points.Select(p => new CharacteristicPoint(p.Rev, p.Volume)));

            // Higher values run 701 to 719 and lower values 601 to 619. Because they differ,
            // swapping Th and Tl anywhere would fail the checks below.
            var th = Enumerable.Range(1, 19).Select(i => new At.Application.Elf2Serwis.Models.FrameEditModels.KeyValuePair<int, uint>(i, (uint)(700 + i))).ToArray();
            var tl = Enumerable.Range(1, 19).Select(i => new At.Application.Elf2Serwis.Models.FrameEditModels.KeyValuePair<int, uint>(i, (uint)(600 + i))).ToArray();
            Write(() => m.SerRegulationSegmentModel(new RegulationSegmentModel { FlowTransducerHigherTemperature = th, FlowTransducerLowerTemperature = tl }));
            // The segment is read back through ReadTemperatureCalibration. Only the values are
            // compared, in key order 1 to 19.
            var segment = Read<RegulationSegmentReadEventArgs>(m.RegulationSegmentService, m.ReadTemperatureCalibration);
            Assert.Equal(th.Select(p => p.Value), segment.Th);
            Assert.Equal(tl.Select(p => p.Value), segment.Tl);
        }

        [Fact]
        public void Events_are_read_and_their_details_reset()
        {
            Connect();
            var m = HeatMeterManager.Current;
            // Expects the two minimum-flow events the meter reports before a reset. After
            // ResetEventDetails, which is read as any reply, the same read must give 0.
            var events = Read<EventsReadEventArgs>(m.EventService, m.EventService.ReadDevice);
            Assert.Equal((ushort)2, events.MinimumFlowEvent.Count);
            Read<ResponseEventArgs>(m.ResetEventDetailsService, m.ResetEventDetails);
            events = Read<EventsReadEventArgs>(m.EventService, m.EventService.ReadDevice);
            Assert.Equal((ushort)0, events.MinimumFlowEvent.Count);
        }

        [Fact]
        public void Side_panels_read_and_write_network_and_customer_numbers_by_serial_number()
        {
            Connect();
            var m = HeatMeterManager.Current;
            // The customer number is zeroed after the write, so the 4321 seen after the read can
            // only have come from the meter.
            var customer = new SideCustomerkNumberModel { SerialNumber = 21000017, CustomerNumber = 4321 };
            // No wait follows WriteByFactoryNumber or the model-based ReadDevice. The assertions
            // right after them rely on these calls having finished when they return.
            m.WriteByFactoryNumber(customer);
            customer.CustomerNumber = 0;
            m.SerialNumberService.ReadDevice(customer);
            Assert.Equal(4321u, customer.CustomerNumber);

            var network = new SideNetworkNumberModel { SerialNumber = 21000017 };
            m.SerialNumberService.ReadDevice(network);
            // The network number read by serial number must be the 254 the constructor set.
            Assert.Equal(254, network.NetworkNumber);
            network.NetworkNumber = 9;
            try
            {
                // This changes the number on the shared server itself, checked through
                // _meter.Meter. The finally block therefore restores 254 for the tests that
                // follow.
                m.WriteByFactoryNumber(network);
                Assert.Equal(9, _meter.Meter.NetworkNumber);
            }
            finally
            {
                _meter.Meter.NetworkNumber = 254;
            }
        }

        [Fact]
        public void Selected_archive_records_are_read_within_the_record_count()
        {
            var service = HeatMeterManager.Current.ArchiveService;
            service.ArchiveRecordType = ArchiveRecordTypes.DayArchive;
            service.RequestedRecordId = 1;
            // Asks for 5 day records starting at id 1, more than are stored. The reply is cut to
            // what exists instead of failing: a first record plus exactly one optional record.
            service.RequestedRecordCount = 5;
            var records = Read<ArchiveRecordsReadEventArgs>(service, service.ReadDevice);
            Assert.NotNull(records.FirstArchiveRecord);
            // Three day records are kept: from the second on only two can be read.
            Assert.Single(records.OptionalArchiveRecords);
        }

        [Fact]
        public void Serial_operations_change_the_network_and_customer_numbers_of_the_meter_with_that_serial_number()
        {
            var path = Path.Combine(Path.GetTempPath(), "elf2-serial.csv");
            // The header uses the localized column names from LanguageManager, separated by ';'.
            // The customer file holds a single row for serial 21000017.
            File.WriteAllText(path, LanguageManager.String("Valid_SerialNumber") + ";" + LanguageManager.String("Valid_CustomerNumber") + "\n21000017;880044\n");
            // The customer row is read before the same path is overwritten with the network rows
            // below.
            var customer = new SerialOperationsRepositoryGeneric<CustomerChangeItem>().ReadData(path).Select(row => new CustomerChangeItemViewModel(row)).Single();
            File.WriteAllText(path, LanguageManager.String("Valid_SerialNumber") + ";" + LanguageManager.String("Valid_NetworkNumber") + "\n21000099;8\n21000017;7\n");
            // ConfigControler is called before any WriteData. The service is built on the same
            // CommunicationManager settings, so it reaches the same server.
            var service = new SerialOperationsService(CommunicationManager.Current);
            service.ConfigControler();
            // ToList reads every row before File.Delete removes the file.
            var items = new SerialOperationsRepositoryGeneric<NetworkChangeItem>().ReadData(path).Select(row => new NetworkChangeItemViewModel(row)).ToList();
            File.Delete(path);
            try
            {
                service.WriteData(customer);
                // The status must be Done. ErrorList is the message shown if it is not.
                Assert.True(customer.Status == SerialOperationStatus.Done, customer.ErrorList);
                foreach (var item in items)
                    service.WriteData(item);
                // No meter has the first serial number.
                Assert.Equal(SerialOperationStatus.Fail, items[0].Status);
                Assert.True(items[1].Status == SerialOperationStatus.Done, items[1].ErrorList);
                // The second row, serial 21000017, set the server's network number to 7. The
                // finally block puts 254 back.
                Assert.Equal(7, _meter.Meter.NetworkNumber);
            }
            finally
            {
                _meter.Meter.NetworkNumber = 254;
            }
            // Connects again after the serial operations. The customer number they wrote, 880044,
            // must then be readable by serial number through the side-panel read.
            Connect();
            var read = new SideCustomerkNumberModel { SerialNumber = 21000017 };
            HeatMeterManager.Current.SerialNumberService.ReadDevice(read);
            Assert.Equal(880044u, read.CustomerNumber);
        }

        [Fact]
        public void Serial_operation_files_refuse_a_fractional_serial_number_and_a_negative_begin_state()
        {
            // Both would pass the file and then fail in the write, leaving the row in progress.
            var path = Path.Combine(Path.GetTempPath(), "elf2-refused.csv");
            // The separator comes from the current culture, so the row below holds a fractional
            // serial wherever the test runs. For example, it is 21000017.5 or 21000017,5 depending
            // on the culture.
            var separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            try
            {
                File.WriteAllText(path, LanguageManager.String("Valid_SerialNumber") + ";" + LanguageManager.String("Valid_CustomerNumber") + "\n21000017" + separator + "5;880044\n");
                // ToList forces the read, so the ArgumentException from the row check is raised
                // inside Assert.Throws.
                Assert.Throws<ArgumentException>(() => new SerialOperationsRepositoryGeneric<CustomerChangeItem>().ReadData(path).ToList());
                // Five localized headers, with a begin state of -5 for the first entry. This row
                // must also be refused while the file is read.
                File.WriteAllText(path, string.Join(";", new[] { "Valid_NetworkNumber", "Valid_EntryOne", "Valid_EntryTwo", "Valid_EntryThree", "Valid_EntryFour" }.Select(key => LanguageManager.String(key))) + "\n7;-5;0;0;0\n");
                Assert.Throws<ArgumentException>(() => new SerialOperationsRepositoryGeneric<EntryImpulsChangeItem>().ReadData(path).ToList());
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
