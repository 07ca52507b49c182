/*
 * Stands in for the heat meter device: one meter's state held in memory, changed by the write
 * commands of the AT.Protocols.Pt012018 protocol and read back by its read commands, each
 * answered with that protocol's own reply class. Status-only replies, and every error reply, go
 * through Status. The state starts as a meter fresh from the factory with some history (archives, events).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Commands.Commands;
using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Data.Events;
using AT.Protocols.Pt012018.Enums;
using R = AT.Protocols.Pt012018.Commands.Responses;

namespace MeterStandIn
{
    public class Meter
    {
        // Identity
        public byte NetworkNumber = 1;
        uint _serialNumber = 21000017, _factoryNumber = 21000017, _pid = 3615, _clientNumber;
        Prefix _prefix = new Prefix(Obis.Elf21Type1, "APT", 1, 0x0430);

        // Firmware: the program CRCs the meter calculated at its last reset and those in its flash
        byte _major = 4, _minor = 2, _release = 0, _build = 11;
        ushort _crc16 = 0x3A7C, _flashCrc16 = 0x3A7E;
        uint _crc32 = 0x9C41E2D5, _flashCrc32 = 0x9C41E2D7;

        // Factory parameters, jumper, modes
        public uint JumperPassword = 0x2F4A61C3;
        public States Jumper = States.Open;
        byte[] _aesKey = new byte[16];
        HeatMeterWorkModes _workMode = HeatMeterWorkModes.Normal;
        bool _calibrationMode, _legalizationMode;
        ushort? _testSupplyTemperature, _testReturnTemperature;
        uint _heatTestCount, _calibrationCount, _legalizationCount;
        byte _displayTimeout = 30;

        // Clock
        TimeSpan _clockOffset;
        sbyte _timeZone = 1;
        bool _savingTime = true;
        DateTime Now => DateTime.UtcNow + _clockOffset;

        // Metrologic parameters and thresholds
        PulseOutputUnits _unit = PulseOutputUnits.Kwh;
        PulseOutputTypes _pulseOutputType = PulseOutputTypes.Off;
        DnValues _dn = DnValues.Fifteen;
        WorkModes _meterType = WorkModes.HeatMeter;
        Locations _location = Locations.Return;
        byte _dtInsensitivityThreshold = 3, _flowMeterDamagedTemperatureDifference = 2, _flowMeterDamagedTime = 10, _criticalDamageThreshold = 5;
        ushort _coolnessThreshold = 1800, _qp = 1500, _qs = 3000, _qStart = 4, _minimumFlowThreshold = 6, _trunkId, _qr = 30, _qMin = 15;
        ushort _reverseVolumeThreshold = 10, _minHeatThreshold = 200, _criticalBatteryVoltage = 2900, _refLow = 1000, _refHigh = 1385;
        uint _byteCountThreshold = 1000;
        EventFlags _lcdErrorMask, _workWithErrorMask;
        bool _energyCountedWhenTooCold, _workWithErrorWhenTooCold;
        InformationSegment _informationSegment = new InformationSegment(new DateTime(2026, 1, 1), true, 1, 2, 3, new DateTime(2026, 1, 2), true, 1, 2, 3, new DateTime(2026, 1, 3), true);

        // Battery, interfaces, archive configuration
        byte _batteryType = 1;
        ushort _lowBatteryVoltageThreshold = 3100, _batteryWorkTimeLimit = 3650, _minuteArchiveCycle = 15;
        int _batteryVoltage = 3580;
        byte _hourArchiveMinute, _dayArchiveHour, _monthArchiveDay = 1, _yearArchiveMonth = 1, _modbusAddress = 1, _mbusAddress = 1;
        ModbusBaudRates _modbusBaudRate = ModbusBaudRates.BaudRate9600;
        MbusBaudRates _mbusBaudRate = MbusBaudRates.BaudRate2400;
        Parities _modbusParity = Parities.Even, _mbusParity = Parities.Even;
        LastArchivType _lastArchivType = LastArchivType.DayArchive;

        // Registers and measurements (temperatures in 1/100 °C)
        decimal _energy = 1250.5m, _coolnessEnergy;
        uint _volume = 83, _coolnessVolume, _workTime = 8760, _workWithErrorTime = 12, _power = 1200, _flow = 350;
        ushort _supplyTemperature = 7000, _returnTemperature = 4500;
        readonly PulseInputConfiguration[] _pulseInputs = new PulseInputConfiguration[4];
        readonly uint[] _pulseInputValues = new uint[4];
        public uint ReceivedByteCount, SentByteCount;

        // Calibration and regulation
        uint _thAdc = 41000, _tlAdc = 39000, _th = 700, _tl = 650, _temperatureSupply = 7000, _temperatureReturn = 4500, _r1Adc = 1000, _r2Adc = 1385, _ca = 1000, _refL = 1000, _refH = 1385;
        int _cb;
        uint[] _regulationTh = new uint[19], _regulationTl = new uint[19];
        uint _normalizedTh = 512, _normalizedTl = 488;
        readonly Dictionary<byte, FlowTransducerCharacteristicsWrite> _characteristics = new Dictionary<byte, FlowTransducerCharacteristicsWrite>();

        // History: archives per ArchiveRecordTypes, events, logs per LogTypes (each write is logged)
        readonly List<ShortArchiveRecord>[] _archives = new List<ShortArchiveRecord>[5];
        MinimumFlowEvent _minimumFlowEvent;
        ReverseFlowEvent _reverseFlowEvent;
        readonly List<byte[]>[] _logs = { new List<byte[]>(), new List<byte[]>() };

        public Meter()
        {
            for (var type = 0; type < _archives.Length; type++)
                _archives[type] = Enumerable.Range(1, 3).Select(i => Record((ArchiveRecordTypes)type, Now.AddHours(-i), (uint)(_energy - i))).Reverse().ToList();
            _minimumFlowEvent = new MinimumFlowEvent(Now.AddDays(-20), Now.AddDays(-2), Now.AddDays(-1), 2, 40, 3);
            _reverseFlowEvent = new ReverseFlowEvent(Now.AddDays(-9), Now.AddDays(-9), Now.AddDays(-8), 1, 1);
        }

        /// <summary>
        /// The reply frame to one request, or null when the request is for another meter. Only the
        /// network and customer number requests, which name the meter by its serial number, are taken
        /// whatever the address.
        /// </summary>
        public Frame Answer(byte networkNumber, CommandBase request)
        {
            if (request == null || (networkNumber != NetworkNumber && !(request is NetworkNumberReadWrite || request is ClientNumberReadWrite))) return null;
            var reply = Dispatch(request);
            return new Frame(NetworkNumber, reply);
        }

        R.ResponseBase Dispatch(CommandBase request)
        {
            // A request whose data does not decode is refused.
            if (request.HasError) return Status(request, ErrorCodes.DataInError);
            switch (request)
            {
                // Version, identity, diagnostics
                case ProgramVersionElf1Read _: return new R.ProgramVersionElf1Read($"{_major}.{_minor}.{_release}.{_build}");
                case ProgramVersionElf2Read _: return new R.ProgramVersionElf2Read(_major, _minor, _release, _build);
                case ProgramVersionAndCrcRead _: return new R.ProgramVersionAndCrcRead(FirmwareVersion, _crc16, _flashCrc16);
                case ProgramVersionAndCrc32Read _: return new R.ProgramVersionAndCrc32Read(FirmwareVersion, _crc32, _flashCrc32);
                case ProgramCrcRead _: return new R.ProgramCrcRead(_crc16);
                case ProgramCrc32Read _: return new R.ProgramCrc32Read(_crc32);
                case StateRead _: return new R.StateRead(Jumper, 0);
                case FactoryParameterRead _: return new R.FactoryParameterRead(_pid, 32768, 0, _crc32, JumperPassword, _aesKey, 5, 1200, 7f, new FactoryParameterDisplayRecord(20, true));
                case IdentifierRead _: return new R.IdentifierRead(_serialNumber, _factoryNumber, _pid, _clientNumber);
                case NetworkNumberRead _: return new R.NetworkNumberRead(_serialNumber, _factoryNumber, _pid, _clientNumber);
                case FullSnRead _: return new R.FullSnRead(_serialNumber, _factoryNumber, _pid, _clientNumber, _prefix);
                case BatteryVoltageRead _: return new R.BatteryVoltageRead(_batteryVoltage);
                case ReceivedByteCountRead _:
                    return new R.ReceivedByteCountRead(_workTime, _workWithErrorTime, 0, (ulong)_pulseInputValues.Sum(v => (long)v), ReceivedByteCount, SentByteCount, _workTime, 0, 0, _workTime, _workWithErrorTime, 0, 0, 0, 0, 0, 0, 0, 0, 0,
                        _pulseInputValues[0], _pulseInputValues[1], _pulseInputValues[2], _pulseInputValues[3], _heatTestCount, _calibrationCount, 0, _legalizationCount, 0, (uint)_logs[1].Count, 0);
                case DiagnosticDataRead _:
                    return new R.DiagnosticDataRead(1, 1, 0, Now, 0, (int)_volume, 0, 0, _flow, 0, 0, default, null, 0, 0, 0, 5, 0, 0, 0, 0, 0, 0, 0, 0, 25, SupplyTemperature / 100f, ReturnTemperature / 100f, 0, default, default, default);
                case RegisterRead _:
                    return new R.RegisterRead(_energy, _coolnessEnergy, _volume, _coolnessVolume, SupplyTemperature, SupplyTemperature, ReturnTemperature, ReturnTemperature, _power, _power, _flow, _flow, _ca, _cb, 0,
                        _pulseInputs[0].InputState, _pulseInputs[0].Unit, _pulseInputs[0].PowerOfTen, _pulseInputValues[0], _pulseInputs[1].InputState, _pulseInputs[1].Unit, _pulseInputs[1].PowerOfTen, _pulseInputValues[1],
                        _pulseInputs[2].InputState, _pulseInputs[2].Unit, _pulseInputs[2].PowerOfTen, _pulseInputValues[2], _pulseInputs[3].InputState, _pulseInputs[3].Unit, _pulseInputs[3].PowerOfTen, _pulseInputValues[3]);
                case GlobalRegisterRead _: return new R.GlobalRegisterRead((uint)_energy, (uint)_coolnessEnergy, _volume, _coolnessVolume);
                case ModulesDataRead _:
                    return new R.ModulesDataRead((uint)(Now - new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds, 0, _energy, _volume, _coolnessEnergy, _coolnessVolume, _pulseInputValues[0], _pulseInputValues[1], _pulseInputValues[2], _pulseInputValues[3],
                        (ushort)_flow, (ushort)_power, SupplyTemperature, ReturnTemperature, _workTime, _workWithErrorTime, 0, 0);
                case DisplayTest _: return Done(request);
                case DisplayTimeoutReadWrite w:
                    if (w.Timeout != 255) _displayTimeout = w.Timeout;
                    return new R.DisplayTimeoutReadWrite(_displayTimeout);
                case VirtualJumperSet w:
                    if (w.Password != JumperPassword) return Status(request, ErrorCodes.InvalidPassword);
                    Jumper = w.State;
                    return Done(request);

                // Numbers
                case SerialNumberWrite w: _serialNumber = w.SerialNumber; return Done(request);
                case FactoryNumberWrite w: _factoryNumber = w.FactoryNumber; return Done(request);
                case ClientNumberWrite w: _clientNumber = w.ClientNumber; return Done(request);
                case SnPrefixWrite w: _prefix = new Prefix(w.OBIS, w.KodProducentaASCII, w.BlokProdukcyjny, w.KodProducentaBinarny); return Done(request);
                case ClientNumberReadWrite w:
                    if (w.SerialNumber != _serialNumber) return Status(request, ErrorCodes.InvalidSerialNumber);
                    if (w.ClientNumber == null) return new R.ClientNumberReadWrite(_clientNumber);
                    _clientNumber = w.ClientNumber.Value;
                    Log(request);
                    return new R.ClientNumberReadWrite(w.ClientId ?? 0, _clientNumber);
                case NetworkNumberReadWrite w:
                    if (w.SerialNumber != _serialNumber) return Status(request, ErrorCodes.InvalidSerialNumber);
                    if (w.NetworkNumber == null) return Status(request);
                    NetworkNumber = w.NetworkNumber.Value;
                    return Done(request);

                // Date and time
                case DateTimeWrite w:
                    _clockOffset = w.DateTime.ToUniversalTime() - DateTime.UtcNow;
                    _timeZone = w.TimeZone;
                    _savingTime = w.SavingTime;
                    return Done(request);
                case DateTimeRead _: return new R.DateTimeRead(Now, _timeZone, _savingTime);
                case SeasonStartDateRead _: return new R.SeasonStartDateRead(new DateTime(Now.Month >= 9 ? Now.Year : Now.Year - 1, 9, 1, 0, 0, 0, DateTimeKind.Utc), (byte)_timeZone, _savingTime);

                // Configuration
                case MetrologicParametersWrite w: _unit = w.Unit; _pulseOutputType = w.PulseOutputType; return Done(request);
                case MetrologicParametersJumperWrite w:
                    _dn = w.Dn; _meterType = w.WorkMode; _location = w.Location; _dtInsensitivityThreshold = w.DtInsensitivityThreshold; _coolnessThreshold = w.CoolnessThreshold;
                    _qp = w.Qp; _qs = w.Qs; _qStart = w.QStart; _minimumFlowThreshold = w.MinimumFlowThreshold; _trunkId = w.TrunkId;
                    return Done(request);
                case MetrologicParametersRead _:
                    return new R.MetrologicParametersRead(_unit, _pulseOutputType, _dn, _meterType, _location, _dtInsensitivityThreshold, _coolnessThreshold, _qp, _qs, _qStart, _minimumFlowThreshold, _trunkId);
                case PulseInputConfigurationWrite w:
                    _pulseInputs[0] = w.PulseInput1; _pulseInputs[1] = w.PulseInput2; _pulseInputs[2] = w.PulseInput3; _pulseInputs[3] = w.PulseInput4;
                    return Done(request);
                case PulseInputConfigurationRead _: return new R.PulseInputConfigurationRead(_pulseInputs[0], _pulseInputs[1], _pulseInputs[2], _pulseInputs[3]);
                case ArchiveConfigurationWrite w:
                    _minuteArchiveCycle = w.MinuteArchiveCycle; _hourArchiveMinute = w.HourArchiveMinute; _dayArchiveHour = w.DayArchiveHour; _monthArchiveDay = w.MonthArchiveDay; _yearArchiveMonth = w.YearArchiveMonth;
                    return Done(request);
                case ArchiveConfigurationRead _: return new R.ArchiveConfigurationRead(_minuteArchiveCycle, _hourArchiveMinute, _dayArchiveHour, _monthArchiveDay, _yearArchiveMonth);
                case ModbusParametersWrite w: _modbusBaudRate = w.BaudRate; _modbusAddress = w.Address; _modbusParity = w.Parity; return Done(request);
                case ModbusParametersRead _: return new R.ModbusParametersRead(_modbusBaudRate, _modbusAddress, _modbusParity);
                case MbusParametersWrite w: _mbusBaudRate = w.BaudRate; _mbusAddress = w.Address; _mbusParity = w.Parity; return Done(request);
                case MbusParametersRead _: return new R.MbusParametersRead(_mbusBaudRate, _mbusAddress, _mbusParity);
                case EventThresholdsWrite w:
                    _flowMeterDamagedTemperatureDifference = w.FlowMeterDamagedTemperatureDifferenceThreshold; _flowMeterDamagedTime = w.FlowMeterDamagedDetectionTime;
                    _byteCountThreshold = w.ByteCountThreshold; _reverseVolumeThreshold = w.ReverseVolumeThreshold;
                    return Done(request);
                case EventThresholdsRead _: return new R.EventThresholdsRead(_flowMeterDamagedTemperatureDifference, _flowMeterDamagedTime, _byteCountThreshold, _reverseVolumeThreshold);
                case AllThresholdEventWrite w:
                    _flowMeterDamagedTemperatureDifference = w.FlowMeterDamagedTemperatureDifferenceThreshold; _flowMeterDamagedTime = w.FlowMeterDamagedDetectionTime;
                    _byteCountThreshold = w.ByteCountThreshold; _reverseVolumeThreshold = w.ReverseVolumeThreshold; _qr = w.Qr; _qMin = w.Qmin; _qs = w.Qs; _qp = w.Qp;
                    return Done(request);
                case AllThresholdEventRead _: return new R.AllThresholdEventRead(_flowMeterDamagedTemperatureDifference, _flowMeterDamagedTime, _byteCountThreshold, _reverseVolumeThreshold, _qr, _qMin, _qs, _qp);
                case CriticalEventThresholdWrite w:
                    _criticalBatteryVoltage = w.CriticalBatteryVoltage; _refLow = w.RefLow; _refHigh = w.RefHigh; _criticalDamageThreshold = w.CriticalDamageThreshold;
                    return Done(request);
                case CriticalEventThresholdRead _: return new R.CriticalEventThresholdRead(_criticalBatteryVoltage, _refLow, _refHigh, _criticalDamageThreshold);
                case MinThresholdTemperatureRead _: return new R.MinThresholdTemperatureRead(_minHeatThreshold);
                case BatteryTypeWrite w: _batteryType = w.BatteryType; _lowBatteryVoltageThreshold = w.LowBatteryVoltageThreshold; _batteryWorkTimeLimit = w.WorkTimeLimit; return Done(request);
                case BatteryTypeRead _: return new R.BatteryTypeRead(_batteryType, _lowBatteryVoltageThreshold, _batteryWorkTimeLimit);
                case EventMaskWrite w:
                    _lcdErrorMask = w.LcdErrorMask; _workWithErrorMask = w.WorkWithErrorMask;
                    _energyCountedWhenTooCold = w.EnergyIsCountedWhenTemperatureIsTooLow; _workWithErrorWhenTooCold = w.WorkWithEnergyMeasurementErrorWhenTemperatureIsTooLow;
                    return Done(request);
                case EventMaskRead _: return new R.EventMaskRead(_lcdErrorMask, _workWithErrorMask, _energyCountedWhenTooCold, _workWithErrorWhenTooCold);
                case InformationSegmentWrite w: _informationSegment = w.InformationSegment; return Done(request);
                case InformationSegmentRead _: return new R.InformationSegmentRead(_informationSegment);
                case LastArchivLastWrite w: _lastArchivType = w.Type; return Done(request);
                case LastArchivLastRead _: return new R.LastArchivLastRead(_lastArchivType);

                // Archives, events, logs
                case ArchiveRecordCountRead _: return new R.ArchiveRecordCountRead((ushort)_archives[0].Count, (ushort)_archives[1].Count, (ushort)_archives[2].Count, (ushort)_archives[3].Count, (ushort)_archives[4].Count);
                case LatestArchiveRecordRead w:
                {
                    var records = _archives[(int)w.Type];
                    if (records.Count == 0) return Status(request, ErrorCodes.NoArchiveData);
                    var older = records.Take(records.Count - 1).Reverse().Take(Math.Max(w.RecordCount - 1, 0)).ToArray();
                    return new R.LatestArchiveRecordRead(records[records.Count - 1], older);
                }
                case SelectedArchiveRecordRead w:
                {
                    // A read that runs past the records kept is refused, as ArchiveService's count limit expects.
                    var kept = _archives[(int)w.Type];
                    var count = Math.Max((int)w.RecordCount, 1);
                    if (w.FirstRecordIndex + count > kept.Count) return Status(request, ErrorCodes.NoArchiveData);
                    var records = kept.Skip(w.FirstRecordIndex).Take(count).ToArray();
                    return new R.SelectedArchiveRecordRead(records[0], records.Skip(1).ToArray());
                }
                case LastDeviceConfigurationArchivRead _:
                {
                    var day = _archives[(int)ArchiveRecordTypes.DayArchive].LastOrDefault();
                    return new R.LastDeviceConfigurationArchivRead(ArchivType.DayArchive, day.DateTime, day.Heat, day.Coolness, day.Volume, day.CoolnessVolume,
                        new PulseInputArchivConfiguration(day.AuxiliaryPulseInput1State, day.AuxiliaryPulseInput1Unit, day.AuxiliaryPulseInput1PowerOfTen, day.AuxiliaryPulseInput1Value),
                        new PulseInputArchivConfiguration(day.AuxiliaryPulseInput2State, day.AuxiliaryPulseInput2Unit, day.AuxiliaryPulseInput2PowerOfTen, day.AuxiliaryPulseInput2Value));
                }
                case ArchiveClear _: foreach (var records in _archives) records.Clear(); return Done(request);
                case EventRead _:
                    return new R.EventRead(_minimumFlowEvent, default, default, default, default, default, default, default, default, default, default, default, default, default, default, default, default, default, _reverseFlowEvent);
                case EventReset _: _minimumFlowEvent = default; _reverseFlowEvent = default; return Done(request);
                case LogSizeRead _: return new R.LogSizeRead((ushort)_logs[(int)LogTypes.ErasableLog].Count, (ushort)_logs[(int)LogTypes.NonErasableLog].Count);
                case LogRead w:
                {
                    var log = _logs[(int)w.LogType];
                    if (w.LogIndex >= log.Count) return Status(request, ErrorCodes.NoArchiveData);
                    return new R.LogRead(w.LogType, w.LogIndex, (ushort)log.Count, log[w.LogIndex]);
                }

                // Resets and volume
                case WorkTimeReset _: _workTime = 0; _workWithErrorTime = 0; return Done(request);
                case VolumeAndEnergyReset _: _energy = 0; _coolnessEnergy = 0; _volume = 0; _coolnessVolume = 0; return Done(request);
                case VolumeValueWrite w: _pulseInputValues[w.Register - VolumeRegisters.PulseInput1] = w.Volume; return Done(request);

                // Calibration and regulation
                case AutocalibrationWrite w: _refL = w.RefL; _refH = w.RefH; _ca = w.Ca; _cb = w.Cb; return Done(request);
                case AutocalibrationRead _: return new R.AutocalibrationRead(_thAdc, _tlAdc, _th, _tl, _temperatureSupply, _temperatureReturn, _r1Adc, _r2Adc, _ca, _cb, _refL, _refH);
                case CalibrationWithAdcParameters w:
                    _th = w.Th; _tl = w.Tl; Log(request);
                    return new R.CalibrationWithAdcParameters(_thAdc, _tlAdc, _th, _tl, _temperatureSupply, _temperatureReturn, _r1Adc, _r2Adc, _ca, _cb, _refL, _refH);
                case CalibrationWithTemperatures w:
                    _temperatureSupply = w.Th; _temperatureReturn = w.Tl; Log(request);
                    return new R.CalibrationWithTemperatures(_thAdc, _tlAdc, _th, _tl, _temperatureSupply, _temperatureReturn, _r1Adc, _r2Adc, _ca, _cb, _refL, _refH);
                case LesenseCalibration _: return Done(request);
                case FlowTransducerCharacteristicsWrite w: _characteristics[w.CharacteristicsNumber] = w; return Done(request);
                case FlowTransducerCharacteristicsRead w:
                    if (!_characteristics.TryGetValue(w.CharacteristicsNumber, out var c)) return Status(request, ErrorCodes.DataInError);
                    return new R.FlowTransducerCharacteristicsRead(c.ClientId, c.CharacteristicsNumber, c.LowerTemperature, c.HigherTemperature, c.Points);
                case DirectRegulationModeEnter _: return Done(request);
                case NormalizationRegulationMode _: return Done(request);
                case NormalizedCoefficientsRead _: return new R.NormalizedCoefficientsRead(_normalizedTh, _normalizedTl);
                case RegulationSegmentWrite w: _regulationTh = w.Th; _regulationTl = w.Tl; return Done(request);
                case RegulationSegmentRead _: return new R.RegulationSegmentRead(_regulationTh, _regulationTl);

                // Test and work modes
                case HeatTestModeEnter _: case HeatTestModeEnterWithOneSecIntegration _: case TestVolumeHeatTestModeEnter _:
                    _heatTestCount++; return Done(request);
                case TestTemperatureHeatTestModeEnter w: _testSupplyTemperature = w.SupplyTemperature; _testReturnTemperature = w.ReturnTemperature; return Done(request);
                case TestTemperatureHeatTestModeLeave _: _testSupplyTemperature = null; _testReturnTemperature = null; return Done(request);
                case FlowTransducerCalibrationModeSet w: if (_calibrationMode = w.CalibrationMode) _calibrationCount++; return Done(request);
                case FlowTransducerLegalizationModeSet w: if (_legalizationMode = w.LegalizationMode) _legalizationCount++; return Done(request);
                case WorkModeChange w: _workMode = w.WorkMode; return Done(request);
                case WorkModeRead _: return new R.WorkModeRead(false, _calibrationMode, _legalizationMode, false, _workMode);
            }

            return Status(request, ErrorCodes.CommandNotSupported);
        }

        uint FirmwareVersion => (uint)(_major << 24 | _minor << 16 | _release << 8 | _build);

        ushort SupplyTemperature => _testSupplyTemperature ?? _supplyTemperature;

        ushort ReturnTemperature => _testReturnTemperature ?? _returnTemperature;

        /// <summary>
        /// A reply that carries only a status: the protocol's reply class of the same name as the request.
        /// </summary>
        static R.ResponseBase Status(CommandBase request, ErrorCodes status = ErrorCodes.NoError)
        {
            var replyType = typeof(R.ResponseBase).Assembly.GetType(typeof(R.ResponseBase).Namespace + "." + request.GetType().Name);
            return (R.ResponseBase)Activator.CreateInstance(replyType, status);
        }

        /// <summary>A write that was carried out: logged, then answered with its status.</summary>
        R.ResponseBase Done(CommandBase request)
        {
            Log(request);
            return Status(request);
        }

        /// <summary>
        /// Every write goes to the erasable log; one made with the jumper on goes to the non-erasable
        /// log too. An entry is the command code and the meter's time in seconds since 2000.
        /// </summary>
        void Log(CommandBase request)
        {
            var entry = new byte[5];
            entry[0] = (byte)request.CommandCode;
            BitConverter.GetBytes((uint)(Now - new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds).CopyTo(entry, 1);
            _logs[(int)LogTypes.ErasableLog].Add(entry);
            if (Jumper == States.On) _logs[(int)LogTypes.NonErasableLog].Add(entry);
        }

        ShortArchiveRecord Record(ArchiveRecordTypes type, DateTime time, uint heat) =>
            new ShortArchiveRecord(time, type, heat, 0, _volume, 0, _workTime, _workWithErrorTime, false, false, false, false, PulseInputUnits.M3, PulseInputUnits.M3, PulseInputUnits.M3, PulseInputUnits.M3,
                0, 0, 0, 0, 0, 0, 0, 0, (ushort)_power, (ushort)_flow, _supplyTemperature, _returnTemperature);
    }
}
