/*
 * Tests ElfController end to end, one protocol job after another, against a MeterServer in the
 * same process. Each test sends requests through the Wait and Ok helpers, which attach a handler
 * to the job's event, send, and block until the event arrives. Most tests write values and then
 * read them back to prove the meter stored them. Guarded writes need the virtual jumper, which
 * SetJumper sets using the password from the factory parameters. The last tests show that guarded
 * writes fail without it and that timed-out requests are dropped.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Enums;
using Elf2.Core;
using Elf2.Core.EventArgs;
using Elf2.Core.Models;
using MeterStandIn;
using Xunit;

namespace Elf2Core.Tests
{
    /// <summary>
    /// Each test runs ElfController's jobs over TCP against a fresh meter stand-in on a free loopback port.
    /// </summary>
    public class ElfControllerTests : IDisposable
    {
        /// <summary>
        /// Port 0 lets the operating system choose a free port, read back through Port in the
        /// constructor. xUnit builds a new instance for every test, so each test starts from the
        /// meter's initial state.
        /// </summary>
        readonly MeterServer _meter = new MeterServer(0);
        /// <summary>
        /// Network number 1 is the one the meter answers on. The timeout test switches to 2 to get
        /// no replies.
        /// </summary>
        readonly ElfController _elf = new ElfController { NetworkNumber = 1 };

        public ElfControllerTests()
        {
            _elf.Address = new IPEndPoint(IPAddress.Loopback, _meter.Port);
            // The constructor fails the test at once if the TCP connection is not made, so no test
            // body runs unconnected.
            Assert.True(_elf.Connect());
        }

        public void Dispose()
        {
            // The controller is closed before the meter it is talking to.
            _elf.Dispose();
            _meter.Dispose();
        }

        /// <summary>Sends one request and returns the event it raises.</summary>
        static T Wait<T>(Action<EventHandler<T>> attach, Func<bool> send)
        {
            // Handlers are never detached, so an earlier Wait's handler stays on the event.
            // TrySetResult lets such a stale handler fire again without throwing on a completed
            // task.
            var raised = new TaskCompletionSource<T>();
            // The handler is attached before sending, so a reply that arrives at once is not
            // missed.
            attach((sender, e) => raised.TrySetResult(e));
            // A false return means the controller did not accept the request, and no event would
            // follow.
            Assert.True(send());
            // Waits at most 5000 ms. The message names the event type that never arrived.
            Assert.True(raised.Task.Wait(5000), typeof(T).Name + " was not raised");
            return raised.Task.Result;
        }

        /// <summary>Sends one write and checks that its status-only reply is Ok.</summary>
        static void Ok(Action<EventHandler<ResponseEventArgs>> attach, Func<bool> send)
        {
            Assert.Equal(ErrorCodes.Ok, Wait(attach, send).ErrorCode);
        }

        static string[] ReadShared(string file)
        {
            // FileShare.ReadWrite lets this read succeed while the controller still has the file
            // open for writing.
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        void SetJumper()
        {
            // The jumper password is taken from the meter's own factory parameters, so SetJumper
            // works whatever password the meter holds.
            var password = Wait<FactoryParameterReadEventArgs>(h => _elf.FactoryParameterRead += h, _elf.ReadFactoryParameter).JumperPassword;
            Ok(h => _elf.VirtualJumperSet += h, () => _elf.SetVirtualJumper(password, States.On));
        }

        [Fact]
        public void VersionIdentityAndDiagnosticsAreRead()
        {
            // ReadVersion and ReadShortVersion both report through ProgramVersionRead.
            Assert.Equal("4.2.0.11", Wait<ProgramVersionReadEventArgs>(h => _elf.ProgramVersionRead += h, _elf.ReadVersion).ProgramVersion);
            Assert.Equal("4.2.0.11", Wait<ProgramVersionReadEventArgs>(h => _elf.ProgramVersionRead += h, _elf.ReadShortVersion).ProgramVersion);
            Assert.Equal(0x3A7C, Wait<ProgramCrcReadEventArgs>(h => _elf.ProgramCrcRead += h, _elf.ReadCrc).Crc);
            Assert.Equal(0x9C41E2D5u, Wait<ProgramCrc32ReadEventArgs>(h => _elf.ProgramCrc32Read += h, _elf.ReadCrc32).Crc);
            var crc = Wait<ProgramVersionAndCrcReadEventArgs>(h => _elf.ProgramVersionAndCrcRead += h, _elf.ReadVersionAndCrc);
            // Both CRCs go into one int array so a failure shows both values.
            Assert.Equal(new[] { 0x3A7C, 0x3A7E }, new int[] { crc.CalculatedCrc, crc.FlashCrc });
            Assert.Equal(0x9C41E2D7u, Wait<ProgramVersionAndCrc32ReadEventArgs>(h => _elf.ProgramVersionAndCrc32Read += h, _elf.ReadVersionAndCrc32).FlashCrc);
            Assert.Equal(21000017u, Wait<IdentifiersReadEventArgs>(h => _elf.IdentifiersRead += h, _elf.ReadIdentifiers).SerialNumber);
            Assert.Equal(States.Open, Wait<StateReadEventArgs>(h => _elf.StateRead += h, _elf.ReadState).State);
            Assert.Equal(70f, Wait<DiagnosticDataReadEventArgs>(h => _elf.DiagnosticDataRead += h, _elf.ReadDiagnosticData).SupplyTemperature);
            // The byte count grows with traffic, so only a positive value is checked.
            Assert.True(Wait<ReceivedByteCountReadEventArgs>(h => _elf.ReceivedByteCountRead += h, _elf.ReadReceivedByteCount).ReceivedByteCount > 0);
            Assert.Equal(3580, Wait<BatteryVoltageReadEventArgs>(h => _elf.BatteryVoltageRead += h, _elf.ReadBatteryVoltage).BatteryVoltage);
            Assert.Equal(200, Wait<MinThresholdTemperatureReadEventArgs>(h => _elf.MinThresholdTemperatureRead += h, _elf.ReadMinThresholdTemperature).HeatThreshold);
            Ok(h => _elf.DisplayTested += h, () => _elf.TestDisplay(true, '8', '8', '8', '8', '8', '8', '8'));
        }

        [Fact]
        public void NumbersWrittenAreReadBack()
        {
            Ok(h => _elf.SerialNumberWritten += h, () => _elf.WriteSerialNumber(21000099));
            Ok(h => _elf.FactoryNumberWritten += h, () => _elf.WriteFactoryNumber(21000098));
            Ok(h => _elf.ClientNumberWritten += h, () => _elf.WriteClientNumber(777u));
            var ids = Wait<IdentifiersReadEventArgs>(h => _elf.IdentifiersRead += h, _elf.ReadIdentifiers);
            Assert.Equal(new[] { 21000099u, 21000098u, 777u }, new[] { ids.SerialNumber, ids.FactoryNumber, ids.ClientNumber });
            // This overload addresses the meter by serial number, so it must use 21000099, the
            // serial written above, not the initial one.
            Assert.Equal(778u, Wait<ClientNumberReadOrWrittenEventArgs>(h => _elf.ClientNumberReadOrWritten += h, () => _elf.WriteClientNumber(21000099u, 778u)).ClientNumber);
            Assert.Equal(778u, Wait<ClientNumberReadOrWrittenEventArgs>(h => _elf.ClientNumberReadOrWritten += h, () => _elf.ReadClientNumber(21000099u)).ClientNumber);
            // The network number read by serial is 1, the number the fixture gave the controller.
            Assert.Equal(1, Wait<NetworkNumberReadOrWrittenEventArgs>(h => _elf.NetworkNumberReadOrWritten += h, () => _elf.ReadNetworkNumber(21000099u)).NetworkNumber);
            Ok(h => _elf.SnPrefixWritten += h, () => _elf.WriteSnPrefix(Obis.Elf21Type3, "XYZ", 2, 0x1234));
            Assert.Equal("XYZ", Wait<FullSnReadEventArgs>(h => _elf.FullSnRead += h, _elf.ReadFullSn).Prefixes.ProducerCodeAscii);
            // Once the meter has taken network number 7, it answers only on 7.
            Assert.Equal(7, Wait<NetworkNumberReadOrWrittenEventArgs>(h => _elf.NetworkNumberReadOrWritten += h, () => _elf.WriteNetworkNumber(21000099, 7)).NetworkNumber);
            // The controller must switch to 7 before the next read, or that read goes to a number
            // nobody answers.
            _elf.NetworkNumber = 7;
            Assert.Equal(7, Wait<NetworkNumberReadEventArgs>(h => _elf.NetworkNumberRead += h, _elf.ReadNetworkNumber).NetworkNumber);
        }

        [Fact]
        public void DateAndTimeWrittenAreReadBack()
        {
            // The meter's clock keeps running after the write.
            var time = new DateTime(2030, 5, 6, 7, 8, 9, DateTimeKind.Utc);
            Ok(h => _elf.DateTimeWritten += h, () => _elf.WriteDateTime(time, 2, false));
            var read = Wait<DateTimeReadEventArgs>(h => _elf.DateTimeRead += h, _elf.ReadDateTime);
            // This allows the read time to be up to five seconds later than the written time.
            Assert.InRange((read.DateTime - time).TotalSeconds, 0, 5);
            Assert.Equal(2, read.TimeZone);
            Assert.False(read.SavingTime);
            Assert.Equal(new DateTime(2029, 9, 1), Wait<SeasonStartDateReadEventArgs>(h => _elf.SeasonStartDateRead += h, _elf.ReadSeasonStartDate).Date);
        }

        [Fact]
        public void MetrologicParametersWrittenAreReadBack()
        {
            Ok(h => _elf.MetrologicParametersWritten += h, () => _elf.WriteMetrologicParameters(PulseOutputUnits.Gcal, PulseOutputTypes.Volume));
            // This write succeeds without SetJumper because its last argument is false. A guarded
            // write with true and no jumper fails, as
            // AGuardedWriteWithoutTheJumperFailsAndIsNotSent shows.
            Ok(h => _elf.MetrologicParametersWrittenWithJumper += h, () => _elf.WriteMetrologicParameters(DnValues.Twenty, WorkModes.HeatAndCoolnessMeter, Locations.Supply, 4, 1900, 2500, 2600, 5, 7, 0x12, false));
            var read = Wait<MetrologicParametersReadEventArgs>(h => _elf.MetrologicParametersRead += h, _elf.ReadMetrologicParameters);
            // One read returns the values of both writes: unit and pulse type from the first, DN
            // and location from the second.
            Assert.Equal((PulseOutputUnits.Gcal, PulseOutputTypes.Volume, DnValues.Twenty, Locations.Supply), (read.Unit, read.PulseOutputType, read.Dn, read.Location));
            Assert.Equal(new[] { 1900, 2500, 2600, 5, 7, 0x12 }, new int[] { read.CoolnessThreshold, read.Qp, read.Qs, read.QStart, read.MinimumFlowThreshold, read.TrunkId });
        }

        [Fact]
        public void PulseInputConfigurationWrittenIsReadBack()
        {
            // The configuration is passed as the second pulse input. The defaults in the other
            // places leave pulse input 1 switched off, which the last assertion checks.
            var input = new PulseInputConfiguration(true, PulseInputUnits.Kwh, (sbyte)-2, 10, 1);
            Ok(h => _elf.PulseInputConfigurationWritten += h, () => _elf.WritePulseInputConfiguration(default, input, default, default));
            var read = Wait<PulseInputConfigurationReadEventArgs>(h => _elf.PulseInputConfigurationRead += h, _elf.ReadPulseInputConfiguration);
            // PowerOfTen is cast to sbyte so that -2 is compared as a signed value.
            Assert.Equal((true, PulseInputUnits.Kwh, (sbyte)-2), (read.PulseInput2.InputState, read.PulseInput2.Unit, (sbyte)read.PulseInput2.PowerOfTen));
            Assert.False(read.PulseInput1.InputState);
        }

        [Fact]
        public void ArchiveConfigurationWrittenIsReadBack()
        {
            Ok(h => _elf.ArchiveConfigurationWritten += h, () => _elf.WriteArchiveConfiguration(30, 5, 6, 7, 8));
            var read = Wait<ArchiveConfigurationReadEventArgs>(h => _elf.ArchiveConfigurationRead += h, _elf.ReadArchiveConfiguration);
            Assert.Equal(new[] { 30, 5, 6, 7, 8 }, new int[] { read.MinuteArchiveCycle, read.HourArchiveMinute, read.DayArchiveHour, read.MonthArchiveDay, read.YearArchiveMonth });
        }

        [Fact]
        public void ModbusAndMbusParametersWrittenAreReadBackSeparately()
        {
            // Different baud rates and addresses (9 and 11) on the two buses make a swap or shared
            // storage show up in the reads below.
            Ok(h => _elf.ModbusParametersWritten += h, () => _elf.WriteModbusParameters(ModbusBaudRates.BaudRate19200, 9, Parities.Even));
            Ok(h => _elf.MbusParametersWritten += h, () => _elf.WriteMbusParameters(MbusBaudRates.BaudRate300, 11, Parities.Even));
            var modbus = Wait<ModbusParametersReadEventArgs>(h => _elf.ModbusParametersRead += h, _elf.ReadModbusParameters);
            Assert.Equal((ModbusBaudRates.BaudRate19200, (byte)9, Parities.Even), (modbus.BaudRate, modbus.Address, modbus.Parity));
            var mbus = Wait<MbusParametersReadEventArgs>(h => _elf.MbusParametersRead += h, _elf.ReadMbusParameters);
            Assert.Equal((MbusBaudRates.BaudRate300, (byte)11, Parities.Even), (mbus.BaudRate, mbus.Address, mbus.Parity));
        }

        [Fact]
        public void EventThresholdsWrittenAreReadBack()
        {
            Ok(h => _elf.EventThresholdsWritten += h, () => _elf.WriteEventThresholds(4, 20, 5000, 33));
            var read = Wait<EventThresholdsReadEventArgs>(h => _elf.EventThresholdsRead += h, _elf.ReadEventThresholds);
            Assert.Equal(new[] { 4u, 20u, 5000u, 33u }, new uint[] { read.FlowMeterDamagedTemperatureDifferenceThreshold, read.FlowMeterDamagedDuration, read.ByteCountThreshold, read.ReverseVolumeThreshold });
        }

        [Fact]
        public void AllThresholdEventsWrittenAreReadBack()
        {
            // The read returns the last eight arguments in order. The first argument is not among
            // the values read back.
            Ok(h => _elf.AllThresholdEventWritten += h, () => _elf.WriteAllThresholdEvent(1, 5, 21, 6000, 34, 40, 16, 3100, 1600));
            var read = Wait<AllThresholdEventReadEventArgs>(h => _elf.AllThresholdEventRead += h, _elf.ReadAllThresholdEvent);
            Assert.Equal(new[] { 5u, 21u, 6000u, 34u, 40u, 16u, 3100u, 1600u }, new uint[] { read.FlowMeterDamagedTemperatureDifferenceThreshold, read.FlowMeterDamagedDetectionTime, read.ByteCountThreshold, read.ReverseVolumeThreshold, read.Qr, read.Qmin, read.Qs, read.Qp });
            SetJumper();
            // With the jumper set, the guarded write passes its check, and the new byte count
            // threshold replaces the 6000 written above.
            Ok(h => _elf.AllThresholdEventWritten += h, () => _elf.WriteAllThresholdEventWithJumper(7000, true));
            Assert.Equal(7000u, Wait<AllThresholdEventReadEventArgs>(h => _elf.AllThresholdEventRead += h, _elf.ReadAllThresholdEvent).ByteCountThreshold);
        }

        [Fact]
        public void CriticalEventThresholdWrittenIsReadBack()
        {
            // No event reports this write; the read that follows is answered after it.
            Assert.True(_elf.WriteCriticalEventThreshold(2800, 1001, 1386, 6));
            // Wait's timeout covers the unreported write as well, because its reply comes first.
            var read = Wait<CriticalEventThresholdReadEventArgs>(h => _elf.CriticalEventThresholdRead += h, _elf.ReadCriticalEventThreshold);
            Assert.Equal(new[] { 2800, 1001, 1386, 6 }, new int[] { read.CriticalBatteryVoltage, read.RrefLow, read.RrefHigh, read.CriticalDamageThreshold });
        }

        [Fact]
        public void BatteryTypeWrittenIsReadBack()
        {
            // The final false sends the write without the jumper check that fails in
            // AGuardedWriteWithoutTheJumperFailsAndIsNotSent.
            Ok(h => _elf.BatteryTypeWritten += h, () => _elf.WriteBatteryType(2, 3000, 1825, false));
            var read = Wait<BatteryTypeReadEventArgs>(h => _elf.BatteryTypeRead += h, _elf.ReadBatteryType);
            Assert.Equal(new[] { 2, 3000, 1825 }, new int[] { read.BatteryType, read.LowBatteryVoltageThreshold, read.WorkTimeLimit });
        }

        [Fact]
        public void EventMaskWrittenIsReadBack()
        {
            // The first flag set goes to the LCD error mask and the second to the work-with-error
            // mask.
            Ok(h => _elf.EventMaskWritten += h, () => _elf.WriteEventMask(EventFlags.MinimumFlow, EventFlags.FlowMeterDamaged, false));
            var read = Wait<EventMaskReadEventArgs>(h => _elf.EventMaskRead += h, _elf.ReadEventMask);
            Assert.Equal((EventFlags.MinimumFlow, EventFlags.FlowMeterDamaged), (read.LcdErrorMask, read.WorkWithErrorMask));
        }

        [Fact]
        public void InformationSegmentWrittenIsReadBack()
        {
            // The segment holds three dates. The test compares two of its values and the third
            // date after the write.
            var segment = new InformationSegment(new DateTime(2031, 2, 3), false, 7, 8, 9, new DateTime(2031, 2, 4), true, 4, 5, 6, new DateTime(2031, 2, 5), false);
            Ok(h => _elf.InformationSegmentWithJumperWritten += h, () => _elf.WriteInformationSegmentWithJumper(segment, false));
            var read = Wait<InformationSegmentReadEventArgs>(h => _elf.InformationSegmentRead += h, _elf.ReadInformationSegment);
            Assert.Equal((segment.EqiWz, segment.ResultWc, segment.DatePp), (read.InformationSegment.EqiWz, read.InformationSegment.ResultWc, read.InformationSegment.DatePp));
        }

        [Fact]
        public void LastArchiveTypeAndDisplayTimeoutWrittenAreReadBack()
        {
            Ok(h => _elf.LastArchivLastWritten += h, () => _elf.WriteLastArchivLast(LastArchivType.MonthArchive));
            Assert.Equal(LastArchivType.MonthArchive, Wait<LastArchivLastReadEventArgs>(h => _elf.LastArchivLastRead += h, _elf.ReadLastArchivLast).Type);
            // A write reports the stored timeout through the same event that the read below
            // raises.
            Assert.Equal(45, Wait<DisplayTimeoutReadOrWrittenEventArgs>(h => _elf.DisplayTimeoutReadOrWritten += h, () => _elf.WriteDisplayTimeout(45)).Timeout);
            Assert.Equal(45, Wait<DisplayTimeoutReadOrWrittenEventArgs>(h => _elf.DisplayTimeoutReadOrWritten += h, _elf.ReadDisplayTimeout).Timeout);
        }

        [Fact]
        public void ArchivesAreCountedReadAndCleared()
        {
            // The meter starts with three hour-archive records.
            Assert.Equal(3, Wait<ArchiveRecordCountReadEventArgs>(h => _elf.ArchiveRecordCountRead += h, _elf.ReadArchiveRecordCount).HourArchiveRecordCount);
            // Asking for the latest two hour records gives a first record and one optional record.
            var latest = Wait<ArchiveRecordsReadEventArgs>(h => _elf.LatestArchiveRecordsRead += h, () => _elf.ReadLatestArchiveRecords(ArchiveRecordTypes.HourArchive, 2));
            // The records come newest first.
            Assert.True(latest.FirstArchiveRecord.DateTime > latest.OptionalArchiveRecords.Single().DateTime);
            // Reading day records from 1 to 2 gives one optional record beyond the first.
            var selected = Wait<ArchiveRecordsReadEventArgs>(h => _elf.SelectedArchiveRecordsRead += h, () => _elf.ReadSelectedArchiveRecords(ArchiveRecordTypes.DayArchive, 1, 2));
            Assert.Equal(ArchiveRecordTypes.DayArchive, selected.OptionalArchiveRecords.Single().Type);
            // The last configuration archive read is a day archive.
            Assert.Equal(ArchivType.DayArchive, Wait<LastDeviceConfigurationArchivReadEventArgs>(h => _elf.LastDeviceConfigurationArchivRead += h, _elf.ReadLastDeviceConfigurationArchiv).ArchivType);
            Ok(h => _elf.ArchivesCleared += h, () => _elf.ClearArchives(false));
            // After clearing, no day archive records remain.
            Assert.Equal(0, Wait<ArchiveRecordCountReadEventArgs>(h => _elf.ArchiveRecordCountRead += h, _elf.ReadArchiveRecordCount).DayArchiveRecordCount);
        }

        [Fact]
        public void EventsAreReadAndResetAndTheResetIsLogged()
        {
            // The meter starts with two minimum-flow events.
            Assert.Equal(2, Wait<EventsReadEventArgs>(h => _elf.EventsRead += h, _elf.ReadEvents).MinimumFlowEvent.Count);
            Ok(h => _elf.EventsReset += h, () => _elf.ResetEvents(false));
            Assert.Equal(0, Wait<EventsReadEventArgs>(h => _elf.EventsRead += h, _elf.ReadEvents).MinimumFlowEvent.Count);
            // Resetting the events leaves one entry in the erasable log.
            Assert.Equal(1u, Wait<LogSizeReadEventArgs>(h => _elf.LogSizeRead += h, _elf.ReadLogSize).ErasableLogCount);
            var log = Wait<LogsReadEventArgs>(h => _elf.LogsRead += h, () => _elf.ReadLogs(LogTypes.ErasableLog, 0));
            // The first data byte of that entry is the EventReset command code.
            Assert.Equal((byte)CommandCodes.EventReset, log.Data[0]);
        }

        [Fact]
        public void VolumeIsWrittenAndRegistersAreResetBehindTheJumper()
        {
            SetJumper();
            Ok(h => _elf.VolumeValueWritten += h, () => _elf.WriteVolume(VolumeRegisters.PulseInput2, 1234));
            // The same written volume appears as a decimal in the register read and as a uint in
            // the module data.
            Assert.Equal(1234m, Wait<RegistersReadEventArgs>(h => _elf.RegistersRead += h, _elf.ReadRegisters).PulseInput2Value);
            Assert.Equal(1234u, Wait<ModuleDataReadEventArgs>(h => _elf.ModuleDataRead += h, _elf.ReadModuleData).PulseInput2Value);
            Ok(h => _elf.VolumeAndEnergyReset += h, () => _elf.ResetVolumeAndEnergy(true));
            var global = Wait<GlobalRegisterReadEventArgs>(h => _elf.GlobalRegisterRead += h, _elf.ReadGlobalRegister);
            // Resetting volume and energy zeroes both LCD totals.
            Assert.Equal(new[] { 0u, 0u }, new[] { global.EnergyLcd, global.VolumeLcd });
            Ok(h => _elf.WorkTimeReset += h, () => _elf.ResetWorkTime(true));
            // Resetting the work time brings it back to zero in the byte-count read.
            Assert.Equal(0u, Wait<ReceivedByteCountReadEventArgs>(h => _elf.ReceivedByteCountRead += h, _elf.ReadReceivedByteCount).WorkTime);
        }

        [Fact]
        public void CalibrationAndRegulationRunBehindTheJumper()
        {
            SetJumper();
            Ok(h => _elf.AutocalibrationWritten += h, () => _elf.WriteAutocalibration(1010, 1390, 999, -5, true));
            Ok(h => _elf.CalibratedWithTemperatures += h, () => _elf.CalibrateWithTemperatures(6000, 4000, true));
            var calibration = Wait<AutocalibrationReadEventArgs>(h => _elf.AutocalibrationRead += h, _elf.ReadAutocalibration);
            // The calibration read returns values from both writes: RefH and Cb from the
            // autocalibration, TemperatureSupply from the temperature calibration.
            Assert.Equal((1390u, -5, 6000u), (calibration.RefH, calibration.Cb, calibration.TemperatureSupply));
            Ok(h => _elf.CalibratedWithAdcParameters += h, () => _elf.CalibrateWithAdcParameters(710, 660, true));
            // A later ADC calibration replaces Tl in the same calibration data.
            Assert.Equal(660u, Wait<AutocalibrationReadEventArgs>(h => _elf.AutocalibrationRead += h, _elf.ReadAutocalibration).Tl);
            Ok(h => _elf.LesenseCalibrated += h, () => _elf.CalibrateLesense(true));
            var points = new[] { new Point(1.5f, 2.5f), new Point(3f, 4f) };
            Ok(h => _elf.FlowTransducerCharacteristicsWritten += h, () => _elf.WriteFlowTransducerCharacteristics(3, 10, 80, points, true));
            // The two characteristic points written to transducer 3 are read back unchanged,
            // compared element by element.
            Assert.Equal(points, Wait<FlowTransducerCharacteristicsReadEventArgs>(h => _elf.FlowTransducerCharacteristicsRead += h, () => _elf.ReadFlowTransducerCharacteristics(3)).Points);

            // th holds 1 to 19 and tl holds 100 to 1900. The file is expected to hold all 38
            // values, th first, one per line.
            var th = Enumerable.Range(1, 19).Select(i => (uint)i).ToArray();
            var tl = th.Select(i => i * 100).ToArray();
            Ok(h => _elf.RegulationSegmentWritten += h, () => _elf.WriteRegulationSegment(th, tl, true));
            var file = Path.GetTempFileName();
            Assert.Equal(tl, Wait<RegulationSegmentReadEventArgs>(h => _elf.RegulationSegmentRead += h, () => _elf.ReadRegulationSegment(file)).Tl);
            // The controller writes the file after the event's other handlers: read it shared, so the
            // check never keeps the writer out.
            var expected = th.Concat(tl).Select(v => v.ToString()).ToArray();
            // SpinUntil polls for up to 2000 ms and returns quietly on timeout. The Assert.Equal
            // after it then reports any remaining difference.
            SpinWait.SpinUntil(() => ReadShared(file).SequenceEqual(expected), 2000);
            Assert.Equal(expected, ReadShared(file));
            // The temporary file is deleted only after a passing check.
            File.Delete(file);
            Ok(h => _elf.DirectRegulationModeEntered += h, () => _elf.EnterDirectRegulationMode(true));
            Ok(h => _elf.NormalizationRegulationModeEntered += h, () => _elf.EnterNormalizationRegulationMode(true));
            // The meter reports a normalized Th of 512.
            Assert.Equal(512u, Wait<NormalizedCoefficientsReadEventArgs>(h => _elf.NormalizedCoefficientsRead += h, () => _elf.ReadNormalizedCoefficients(true)).Th);
        }

        [Fact]
        public void TestAndWorkModesChangeWhatTheMeterReports()
        {
            Ok(h => _elf.TestTemperatureHeatTestModeEntered += h, () => _elf.EnterTestTemperatureHeatTestMode(5000, 3000));
            // In test temperature mode the meter reports the supplied 5000 as the supply
            // temperature. Leaving the mode brings back its own 7000.
            Assert.Equal(5000u, Wait<RegistersReadEventArgs>(h => _elf.RegistersRead += h, _elf.ReadRegisters).SupplyTemperature);
            Ok(h => _elf.TestTemperatureHeatTestModeLeft += h, _elf.LeaveTestTemperatureHeatTestMode);
            Assert.Equal(7000u, Wait<RegistersReadEventArgs>(h => _elf.RegistersRead += h, _elf.ReadRegisters).SupplyTemperature);
            Ok(h => _elf.HeatTestModeEntered += h, _elf.EnterHeatTestMode);
            Ok(h => _elf.TestVolumeHeatTestModeEntered += h, () => _elf.EnterHeatTestMode(3, 2));
            // The single-argument overload also reports through TestVolumeHeatTestModeEntered.
            Ok(h => _elf.TestVolumeHeatTestModeEntered += h, () => _elf.EnterHeatTestMode(3));
            Ok(h => _elf.HeatTestModeEnteredWithOneSecIntegration += h, _elf.EnterHeatTestModeWithOneSecIntegration);
            // Four heat test modes were entered above, one per call, so HeatTestCount is 4.
            Assert.Equal(4u, Wait<ReceivedByteCountReadEventArgs>(h => _elf.ReceivedByteCountRead += h, _elf.ReadReceivedByteCount).HeatTestCount);
            Ok(h => _elf.FlowTransducerCalibrationModeSet += h, () => _elf.SetFlowTransducerCalibrationMode(true));
            Ok(h => _elf.FlowTransducerLegalizationModeSet += h, () => _elf.SetFlowTransducerLegalizationMode(true));
            Ok(h => _elf.WorkModeChanged += h, () => _elf.ChangeWorkMode(HeatMeterWorkModes.Sleep));
            var mode = Wait<WorkModeReadEventArgs>(h => _elf.WorkModeRead += h, _elf.ReadWorkMode);
            // The calibration and legalization flags set before the work mode change are still set
            // afterwards.
            Assert.Equal((true, true, HeatMeterWorkModes.Sleep), (mode.FlowTransducerCalibrationFlag, mode.FlowTransducerLegalizationFlag, mode.State));
        }

        [Fact]
        public void AWrongJumperPasswordGetsAnErrorReply()
        {
            // Password 1 is rejected with InvalidPassword.
            Assert.Equal(ErrorCodes.InvalidPassword, Wait<ResponseEventArgs>(h => _elf.VirtualJumperSet += h, () => _elf.SetVirtualJumper(1, States.On)).ErrorCode);
            // The state stays Open, as it was when the test started.
            Assert.Equal(States.Open, Wait<StateReadEventArgs>(h => _elf.StateRead += h, _elf.ReadState).State);
        }

        [Fact]
        public void AGuardedWriteWithoutTheJumperFailsAndIsNotSent()
        {
            // With true and no jumper, the controller reports the failure itself through
            // ActionFailed.
            var failed = Wait<ActionFailedEventArgs>(h => _elf.ActionFailed += h, () => _elf.WriteBatteryType(2, 3000, 1825, true));
            Assert.Equal((CommandCodes.BatteryTypeWrite, FailureCauses.HasNoJumper), (failed.FailedAction, failed.FailureCause));
            // Battery type 1, the meter's initial value, is still read, proving the write never
            // reached the meter.
            Assert.Equal(1, Wait<BatteryTypeReadEventArgs>(h => _elf.BatteryTypeRead += h, _elf.ReadBatteryType).BatteryType);
        }

        [Fact]
        public void AGuardedCalibrationWithoutTheJumperReportsItsOwnCode()
        {
            // Each guarded calibration names its own command code in the failure.
            Assert.Equal(CommandCodes.CalibrationWithAdcParameters, Wait<ActionFailedEventArgs>(h => _elf.ActionFailed += h, () => _elf.CalibrateWithAdcParameters(710, 660, true)).FailedAction);
            Assert.Equal(CommandCodes.CalibrationWithTemperatures, Wait<ActionFailedEventArgs>(h => _elf.ActionFailed += h, () => _elf.CalibrateWithTemperatures(6000, 4000, true)).FailedAction);
        }

        [Fact]
        public void GuardedWritesWhoseStateReadTimesOutAreNotSentLater()
        {
            SetJumper();
            var segment = new InformationSegment(new DateTime(2031, 2, 3), false, 7, 8, 9, new DateTime(2031, 2, 4), true, 4, 5, 6, new DateTime(2031, 2, 5), false);
            // A 300 ms timeout lets both requests time out well within the one-second sleep below.
            _elf.Timeout = 300;
            // No meter answers on this number.
            _elf.NetworkNumber = 2;
            // Both guarded calls still return true, because sending has not failed.
            Assert.True(_elf.WriteInformationSegmentWithJumper(segment, true));
            Assert.True(_elf.WriteAllThresholdEventWithJumper(7000, true));
            Thread.Sleep(1000);
            _elf.NetworkNumber = 1;
            // The jumper set at the start is still on, so nothing here changed the state.
            Assert.Equal(States.On, Wait<StateReadEventArgs>(h => _elf.StateRead += h, _elf.ReadState).State);
            // The threshold is still the meter's initial 1000, so the timed-out threshold write
            // was never sent later.
            Assert.Equal(1000u, Wait<AllThresholdEventReadEventArgs>(h => _elf.AllThresholdEventRead += h, _elf.ReadAllThresholdEvent).ByteCountThreshold);
            // The information segment likewise does not hold the date written above.
            Assert.NotEqual(segment.DatePp, Wait<InformationSegmentReadEventArgs>(h => _elf.InformationSegmentRead += h, _elf.ReadInformationSegment).InformationSegment.DatePp);
        }

        [Fact]
        public void AClosedPortIsReported()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Binding port 0 and stopping again yields a port number that nothing listens on
            // afterwards.
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            using (var elf = new ElfController { Address = new IPEndPoint(IPAddress.Loopback, port) })
            {
                Assert.False(elf.Connect());
                // When not connected, a request is refused with false rather than raising an
                // event.
                Assert.False(elf.ReadVersion());
                Assert.False(elf.IsConnected);
            }
        }
    }
}
