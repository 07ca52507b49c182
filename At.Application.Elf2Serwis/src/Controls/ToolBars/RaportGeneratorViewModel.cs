/*
 * Builds a plain-text report of a connected heat meter's identity, configuration and register
 * readings, and appends it to a monthly file. The constructor attaches one handler to the read
 * event of each of the HeatMeterManager services, and each handler turns its typed response into
 * localized key/value pairs in the shared _reportContent dictionary. The identifier handlers and
 * the device-change handler replace that dictionary with a new one, so entries added before them
 * are dropped. GenerateCommand seeds the dictionary on a new thread and calls ReadRaportData; on a
 * successful callback SaveReport writes out whatever the handlers have gathered. Some handlers
 * depend on state left by others: the register values use the unit stored by the metrologic
 * handler, and both identifier handlers and the device-change handler reuse the jumper state
 * stored by the state handler. Cleanup detaches every handler and empties the dictionary.
 */
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Enums;
using Elf2.Core.EventArgs;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Manager.Interfaces;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.Services;
using At.Application.Elf2Serwis.Utility;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Enums;

namespace At.Application.Elf2Serwis.Controls.ToolBars
{
    public partial class RaportGeneratorViewModel : ViewModelBase
    {                
        /// <summary>
        /// Energy unit from the last metrologic response; the register handler passes it to
        /// GetValue to scale both energy registers. Until a metrologic response arrives, it holds
        /// the enum's default value.
        /// </summary>
        private PulseOutputUnits _unit;
        /// <summary>
        /// Report rows keyed by localized label, written out in enumeration order by SaveReport.
        /// Most handlers use Add, which throws if the label is already present, so each of those
        /// handlers expects to run at most once between resets of this dictionary.
        /// </summary>
        private Dictionary<string, string> _reportContent;
        /// <summary>
        /// Serial number padded to eight digits with leading zeros, for example 1234 becomes
        /// "00001234". It is set by the identifier and device-change handlers and re-added by
        /// GenerateCommand when it is known.
        /// </summary>
        private string _serialNumber;
        /// <summary>
        /// Localized open/closed text from the last state response; it stays null until one
        /// arrives.
        /// </summary>
        private string _jumperState;
        /// <summary>
        /// Localized unit label matching _unit, appended to both energy rows; it stays empty until
        /// a metrologic response has been handled.
        /// </summary>
        private string _heatUnit = string.Empty;
        /// <summary>
        /// A new RelayCommand is created each time the property is read.
        /// </summary>
        public ICommand GenerateRaportCommand => new RelayCommand(GenerateCommand);
        /// <summary>
        /// Used by GetValue to turn the scaled energy or power into gigacalories.
        /// </summary>
        private const decimal GigaCaloriesConversion = 0.00023900573613767m;
        /// <summary>
        /// Used by GetValue to turn the scaled energy or power into the MWh or MW figure.
        /// </summary>
        private const decimal MegaWattHoursConversion = 0.277777778m;
        /// <summary>
        /// Pulse-output descriptions for each energy unit, indexed by the PulseOutputTypes byte
        /// value 0 to 5. The first three entries are the same in all three arrays. The strings are
        /// resolved once, when the instance is built, so a language change made afterwards does not
        /// show in them.
        /// </summary>
        private readonly string[] _kwhArray = new[] { LanguageManager.Current.GetString("impuls_off"), LanguageManager.Current.GetString("impuls_impobr"),
        LanguageManager.Current.GetString("impuls_volume100imp"),LanguageManager.Current.GetString("impuls_1kwh"),LanguageManager.Current.GetString("impuls_01kwh"),LanguageManager.Current.GetString("impuls_001kwh") };
        private readonly string[] _gjArray = new[] { LanguageManager.Current.GetString("impuls_off"),LanguageManager.Current.GetString("impuls_impobr"),
        LanguageManager.Current.GetString("impuls_volume100imp"),LanguageManager.Current.GetString("impuls_001GJ"),LanguageManager.Current.GetString("impuls_0001GJ"),LanguageManager.Current.GetString("impuls_00001GJ") };

        private readonly string[] _gcalArray = new[] { LanguageManager.Current.GetString("impuls_off"),LanguageManager.Current.GetString("impuls_impobr"),
        LanguageManager.Current.GetString("impuls_volume100imp"),LanguageManager.Current.GetString("impul_001Gcal"),LanguageManager.Current.GetString("impuls_0001Gcal"),LanguageManager.Current.GetString("impuls_00001Gcal") };

        /// <summary>
        /// Removing each handler before adding it keeps at most one copy of this instance's handler
        /// on each event. Each handler attached here is detached again in Cleanup.
        /// </summary>
        public RaportGeneratorViewModel()
        {
            _reportContent = new Dictionary<string, string>();
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            HeatMeterManager.Current.DeviceChange += Current_DeviceChange;
            HeatMeterManager.Current.ReadStateService.ReadParameter -= ReadStateService_ReadParameter;
            HeatMeterManager.Current.ReadStateService.ReadParameter += ReadStateService_ReadParameter;
            HeatMeterManager.Current.IdentifierService.ReadParameter -= IdentifierService_ReadParameter;
            HeatMeterManager.Current.IdentifierService.ReadParameter += IdentifierService_ReadParameter;
            HeatMeterManager.Current.IdentifierElf21Service.ReadParameter -= IdentifierElf21Service_ReadParameter;
            HeatMeterManager.Current.IdentifierElf21Service.ReadParameter += IdentifierElf21Service_ReadParameter;
            HeatMeterManager.Current.ArchiveTypeService.ReadParameter -= ArchiveTypeService_ReadParameter;
            HeatMeterManager.Current.ArchiveTypeService.ReadParameter += ArchiveTypeService_ReadParameter;
            HeatMeterManager.Current.ReportMetrologicService.ReadParameter -= MetrologicService_ReadParameter;
            HeatMeterManager.Current.ReportMetrologicService.ReadParameter += MetrologicService_ReadParameter;
            HeatMeterManager.Current.ReportHeatThresholdService.ReadParameter -= ReadHeatThresholdService_ReadParameter;
            HeatMeterManager.Current.ReportHeatThresholdService.ReadParameter += ReadHeatThresholdService_ReadParameter;
            HeatMeterManager.Current.ReportMBusConfigurationService.ReadParameter -= MBusConfigurationService_ReadParameter;
            HeatMeterManager.Current.ReportMBusConfigurationService.ReadParameter += MBusConfigurationService_ReadParameter;
            HeatMeterManager.Current.ReportModBusConfigurationService.ReadParameter -=ModBusConfigurationService_ReadParameter;
            HeatMeterManager.Current.ReportModBusConfigurationService.ReadParameter +=ModBusConfigurationService_ReadParameter;
            HeatMeterManager.Current.ReportDateTimeService.ReadParameter -= DateTimeService_ReadParameter;
            HeatMeterManager.Current.ReportDateTimeService.ReadParameter += DateTimeService_ReadParameter;
            HeatMeterManager.Current.ReportEntryImpulsService.ReadParameter -=EntryImpulseService_ReadParameter;
            HeatMeterManager.Current.ReportEntryImpulsService.ReadParameter +=EntryImpulseService_ReadParameter;
            HeatMeterManager.Current.ReportRegistersReadService.ReadParameter -= RegistersReadService_ReadParameter;
            HeatMeterManager.Current.ReportRegistersReadService.ReadParameter += RegistersReadService_ReadParameter;
            HeatMeterManager.Current.ReportCriticalEventThresholdsService.ReadParameter -= ReportCriticalEventThresholdsService_ReadParameter;
            HeatMeterManager.Current.ReportCriticalEventThresholdsService.ReadParameter += ReportCriticalEventThresholdsService_ReadParameter;
            HeatMeterManager.Current.ReportInformationSegmentService.ReadParameter -= ReportInformationSegmentService_ReadParameter;
            HeatMeterManager.Current.ReportInformationSegmentService.ReadParameter += ReportInformationSegmentService_ReadParameter;
        }

        /// <summary>
        /// Runs on a new thread. It rebuilds the dictionary with the serial number and jumper state
        /// when the serial number is already known, then asks the manager to read the report data.
        /// </summary>
        private void GenerateCommand()
        {
            new Thread(() =>
            {
                try
                {
                    // A fresh dictionary is needed here because the handlers use Add and would
                    // throw on labels left over from a previous report.
                    _reportContent = new Dictionary<string, string>();
                    if (_serialNumber != null)
                    {
                        _reportContent.Add(LanguageManager.Current.GetString("Raport_SerialNumber"), _serialNumber);
                        _reportContent.Add(LanguageManager.Current.GetString("Raport_JumperState"), _jumperState);
                    }
                    // When the callback reports failure, nothing is saved and no message is shown.
                    HeatMeterManager.Current.ReadRaportData(isSuccess =>
                    {
                        if (!isSuccess)
                            return;
                        SaveReport();
                        DialogManager.Current.OnShowMessage(string.Empty, LanguageManager.String("Message_SucessTitleMessage"));
                    });
                }
                catch (Exception e)
                {
                    // Only exceptions thrown on this thread before or during the ReadRaportData
                    // call reach this handler. It logs the message and shows a generic
                    // fatal-response alert.
                    LogManager.Current.OnTraceLogSend(nameof(RaportGeneratorViewModel),
                        "GenerateCommand Exception: " + Environment.NewLine + e.Message);
                    DialogManager.Current.OnShowAlert(
                        LanguageManager.String(ErrorCodes.CommandReturnWrongResponseFatalError),
                        LanguageManager.String("Warning"));
                }
            }).Start();
        }

        /// <summary>
        /// Appends the current dictionary as "label: value" lines, each report preceded by a dashed
        /// separator line, so every report made in the same month goes into one file.
        /// </summary>
        private void SaveReport()
        {
            // The month is not zero-padded, so month three gives a name ending in "-3-
            // raport.txt".
            var nameFile = DateTime.Now.Year + "-" + DateTime.Now.Month + "- raport.txt";
            var path = ApplicationManager.Current.ApplicationPublicFilesPath + "\\Raport";
            // Creates the Raport folder under the public files path on first use.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            using (var sw = File.AppendText(path + "\\" + nameFile))
            {
                sw.WriteLine("-----------------------------------------------------");
                foreach (var valuePair in _reportContent)
                {
                    sw.WriteLine(valuePair.Key + ": " + valuePair.Value);
                }
                // Reattaches the device-change handler that the identifier handlers detach, so a
                // later device change resets the report again.
                HeatMeterManager.Current.DeviceChange += Current_DeviceChange;
            }
        }

        /// <summary>
        /// Uses the indexer rather than Add, so a repeated archive-type response overwrites the row
        /// instead of throwing.
        /// </summary>
        private void ArchiveTypeService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            if (!(responseEventArgs is LastArchivLastReadEventArgs lastArchive))
            {
                return;
            }
            _reportContent[LanguageManager.Current.GetString("Raport_LastArchiveType")] = lastArchive.Type.ToString();
        }

        /// <summary>
        /// Adds a header row with an empty value, then one row per pulse input holding the constant
        /// found by GetImpulseConst. That constant is empty when no catalogue entry matches the
        /// input.
        /// </summary>
        private void EntryImpulseService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            if (!(responseEventArgs is PulseInputConfigurationReadEventArgs pulseInputs))
            {
                return;
            }
                _reportContent.Add(LanguageManager.Current.GetString("Raport_EntryImpulsConst"), "");
                _reportContent.Add(LanguageManager.Current.GetString("Raport_EntryOneConst"),GetImpulseConst(pulseInputs.PulseInput1));               
                _reportContent.Add(LanguageManager.Current.GetString("Raport_EntryTwoConst"), GetImpulseConst(pulseInputs.PulseInput2));               
                _reportContent.Add(LanguageManager.Current.GetString("Raport_EntryThreeConst"), GetImpulseConst(pulseInputs.PulseInput3));               
                _reportContent.Add(LanguageManager.Current.GetString("Raport_EntryFourConst"),GetImpulseConst(pulseInputs.PulseInput4));               
        }

        /// <summary>
        /// Starts a new report for the identified meter. It detaches the device-change handler, so
        /// device changes stop resetting the report until SaveReport reattaches it. Rows collected
        /// earlier are discarded.
        /// </summary>
        private void IdentifierService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            if (!(responseEventArgs is IdentifiersReadEventArgs identifiers))
            {
                return;
            }
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            _reportContent = new Dictionary<string, string>();
            _serialNumber = identifiers.SerialNumber.ToString().PadLeft(8, '0');
            _reportContent.Add(LanguageManager.Current.GetString("Raport_SerialNumber"), _serialNumber);
            _reportContent.Add(LanguageManager.Current.GetString("FactoryNumber"), identifiers.FactoryNumber.ToString());
            string jumpevrState = LanguageManager.Current.GetString("Raport_JumperState");
            // The jumper row is added only if a state response has already set _jumperState;
            // otherwise ReadStateService_ReadParameter adds it when its response arrives.
            if (!string.IsNullOrEmpty(_jumperState) && !_reportContent.ContainsKey(jumpevrState))
            {
                _reportContent.Add(jumpevrState, _jumperState);
            }

            string clientNumber = LanguageManager.Current.GetString("Raport_ClientId");
            // Right after the reset this key can only be present if its localized text equals one
            // of the labels added just above.
            if (!_reportContent.Select(x => x.Key).Contains(clientNumber))
            {
                _reportContent.Add(clientNumber, $"{identifiers.ClientNumber}");
            }

        }

        /// <summary>
        /// Same reset as IdentifierService_ReadParameter for the meter type that reports a full
        /// serial number. It adds the serial prefix from PrefixConverter but not the jumper state.
        /// </summary>
        private void IdentifierElf21Service_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            if (!(responseEventArgs is FullSnReadEventArgs identifiers))
            {
                return;
            }
            HeatMeterManager.Current.DeviceChange -= Current_DeviceChange;
            _reportContent = new Dictionary<string, string>();
            _serialNumber = identifiers.Sn.ToString().PadLeft(8, '0');
            _reportContent.Add(LanguageManager.Current.GetString("Raport_SerialNumber"), _serialNumber);
            _reportContent.Add(LanguageManager.Current.GetString("Label_PrefixSn"), PrefixConverter.ObjectToString(identifiers));
            _reportContent.Add(LanguageManager.Current.GetString("FactoryNumber"), identifiers.Fn.ToString());

            string clientNumber = LanguageManager.Current.GetString("Raport_ClientId");
            if (!_reportContent.Select(x => x.Key).Contains(clientNumber))
            {
                _reportContent.Add(clientNumber, $"{identifiers.ClientNumber}");
            }
        }

        /// <summary>
        /// Stores the jumper state for later resets. It adds the row only when the label is
        /// missing, so an existing jumper row keeps its earlier value even if this response
        /// differs.
        /// </summary>
        private void ReadStateService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            if (!(responseEventArgs is StateReadEventArgs state))
            {
                return;
            }
            _jumperState= state.State==States.OPEN? LanguageManager.Current.GetString("Raport_JumperOpen") : LanguageManager.Current.GetString("Raport_JumperClose");
            
            var jumperState = LanguageManager.Current.GetString("Raport_JumperState");
            if (!_reportContent.ContainsKey(jumperState))
            {
                _reportContent.Add(jumperState, _jumperState);
            }
        }

        /// <summary>
        /// Looks up the pulse constant for one input in PulseInputManager's catalogue. The input is
        /// first converted to the app's model: unit kWh maps to 1 and every other unit to 0, and
        /// the input state maps to 1 when set. The catalogue entries are then filtered by unit and
        /// power of ten, and the first one that also matches divisor and weight gives the constant.
        /// An empty string is returned when either filter finds nothing.
        /// </summary>
        private string GetImpulseConst(AT.Protocols.Pt012018.Data.PulseInputConfiguration pulseInput)
        {
            string result = string.Empty;
            PulsInput newPulseInput = new PulsInput();
            newPulseInput.InputStateStat = (Enums.State)(pulseInput.InputState ? 1 : 0);
            newPulseInput.PowerOfTen = GetPowerOfTen(pulseInput.PowerOfTen);
            newPulseInput.PulseDivisor = pulseInput.PulseDivisor;
            newPulseInput.PulseWeight = pulseInput.PulseWeight;
            newPulseInput.Unit = (Enums.Unit)(pulseInput.Unit == AT.Protocols.Pt012018.Enums.PulseInputUnits.Kwh ? 1 : 0);

            if (!PulseInputManager.Current.ImpulsList.Any(s => s.Unit == newPulseInput.Unit && s.PowerOfTen ==newPulseInput.PowerOfTen))
            {
                return result;
            }
            var pulsInputModel = PulseInputManager.Current.ImpulsList.Where(s => s.Unit == newPulseInput.Unit && s.PowerOfTen == newPulseInput.PowerOfTen);

            if (pulsInputModel.Any(impulse =>
                impulse.PulseInput.PulseDivisor == newPulseInput.PulseDivisor &&
                impulse.PulseInput.PulseWeight == newPulseInput.PulseWeight))
            {
                result = pulsInputModel.Where(impulse =>
                        impulse.PulseInput.PulseDivisor == newPulseInput.PulseDivisor &&
                        impulse.PulseInput.PulseWeight == newPulseInput.PulseWeight).Select(s => s.PulseInput.Constant)
                    .First().ToString();
            }

            return result;
        }

        /// <summary>
        /// Maps exponents -3 to 3 to their enum members. Any other value, for example 5, falls back
        /// to Zero.
        /// </summary>
        private Enums.PowerOfTen GetPowerOfTen(sbyte powerOfTen)
        {
            switch (powerOfTen)
            {
                case -3:
                    return Enums.PowerOfTen.MinusThree;
                case -2:
                    return Enums.PowerOfTen.MinusTwo;
                case -1:
                    return Enums.PowerOfTen.MinusOne;
                case 0:
                    return Enums.PowerOfTen.Zero;
                case 1:
                    return Enums.PowerOfTen.One;
                case 2:
                    return Enums.PowerOfTen.Two;
                case 3:
                    return Enums.PowerOfTen.Three;
                default:
                    return Enums.PowerOfTen.Zero;
            }
        }


        /// <summary>
        /// Formats the meter clock with the current culture and shows the daylight-saving flag as a
        /// localized yes or no.
        /// </summary>
        private void DateTimeService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            if (responseEventArgs is DateTimeReadEventArgs dateTimeParameters)
            {
                _reportContent.Add(LanguageManager.Current.GetString("Raport_Elf2Time"), dateTimeParameters.DateTime.ToString(CultureInfo.CurrentCulture));
                _reportContent.Add(LanguageManager.Current.GetString("Raport_SavingTime"),
                    dateTimeParameters.SavingTime ? LanguageManager.Current.GetString("Yes") : LanguageManager.Current.GetString("No"));
            }
        }

        /// <summary>
        /// Adds the Modbus address, the baud rate decoded by GetSpeed, and parity shown as on only
        /// for Even; every other parity is shown as off.
        /// </summary>
        private void ModBusConfigurationService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            if (responseEventArgs is ModbusParametersReadEventArgs modBus)
            {
                _reportContent.Add(LanguageManager.Current.GetString("Raport_ModBusNetwork"), modBus.Address.ToString());
                _reportContent.Add(LanguageManager.Current.GetString("Raport_ModBusSpeed"), GetSpeed((int)modBus.BaudRate));
                _reportContent.Add(LanguageManager.Current.GetString("Label_ParityModBus"), modBus.Parity == Parities.Even
                    ? LanguageManager.Current.GetString("Raport_EvenOn")
                    : LanguageManager.Current.GetString("Raport_EvenOff"));
            }
        }

        /// <summary>
        /// Same three rows as the Modbus handler, under the M-Bus labels.
        /// </summary>
        private void MBusConfigurationService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            if (!(responseEventArgs is MbusParametersReadEventArgs mbus))
            {
                return;
            }
            _reportContent.Add(LanguageManager.Current.GetString("Raport_MBusNetwork"), mbus.Address.ToString());
            _reportContent.Add(LanguageManager.Current.GetString("Raport_MBusSpeed"), GetSpeed((int)mbus.BaudRate));
            _reportContent.Add(LanguageManager.Current.GetString("Label_ParityMBus"), mbus.Parity == Parities.Even? LanguageManager.Current.GetString("Raport_EvenOn"): LanguageManager.Current.GetString("Raport_EvenOff"));
        
        }


        /// <summary>
        /// Only the battery voltage gets a unit (mV); the other three thresholds are written as raw
        /// numbers.
        /// </summary>
        private void ReportCriticalEventThresholdsService_ReadParameter(ResponseEventArgs eventArgs)
        {
            if (!(eventArgs is CriticalEventThresholdReadEventArgs criticalEventThreshold))
            {
                return;
            }

            _reportContent.Add(LanguageManager.Current.GetString("Label_BatteryVoltage"), string.Format($"{criticalEventThreshold.CriticalBatteryVoltage} {LanguageManager.Current.GetString("Unit_mV")}"));
            _reportContent.Add(LanguageManager.Current.GetString("Label_AdcLow"), string.Format($"{criticalEventThreshold.RrefLow}"));
            _reportContent.Add(LanguageManager.Current.GetString("Label_AdcHigh"), string.Format($"{criticalEventThreshold.RrefHigh}"));
            _reportContent.Add(LanguageManager.Current.GetString("Label_CoilDamage"), string.Format($"{criticalEventThreshold.CriticalDamageThreshold}"));
        }

        /// <summary>
        /// A response without a segment adds nothing. Otherwise it adds three groups of rows, each
        /// starting with a date in "dd.MM.yyyy HH:mm" format, then the OK/NOK results, the stored
        /// values and the CRC.
        /// </summary>
        private void ReportInformationSegmentService_ReadParameter(ResponseEventArgs eventArgs)
        {
            if (!(eventArgs is InformationSegmentReadEventArgs informationSegment))
            {
                return;
            }

            if (informationSegment.InformationSegment == null)
            {
                return;
            }

            const string dateStringFormatt = "dd.MM.yyyy HH:mm";

            _reportContent.Add(LanguageManager.Current.GetString("Label_DateWz"), string.Format($"{informationSegment.InformationSegment.DateWz.ToString(dateStringFormatt)}"));
            _reportContent.Add(LanguageManager.Current.GetString("Label_ResultWz"), string.Format($"{ConvertBoolResult(informationSegment.InformationSegment.ResultWz)}"));
            _reportContent.Add(LanguageManager.Current.GetString("Label_EqiWz"), string.Format($"{informationSegment.InformationSegment.EqiWz}"));
            _reportContent.Add(LanguageManager.Current.GetString("Label_EqpWz"), string.Format($"{informationSegment.InformationSegment.EqpWz}"));
            _reportContent.Add(LanguageManager.Current.GetString("Label_E01QiWz"), string.Format($"{informationSegment.InformationSegment.E01QiWz}"));

            _reportContent.Add(LanguageManager.Current.GetString("Label_DateWc"), string.Format($"{informationSegment.InformationSegment.DateWc.ToString(dateStringFormatt)}"));
            _reportContent.Add(LanguageManager.Current.GetString("Label_ResultWc"), string.Format($"{ConvertBoolResult(informationSegment.InformationSegment.ResultWc)}"));
            _reportContent.Add(LanguageManager.Current.GetString("Label_EqiWc"), string.Format($"{informationSegment.InformationSegment.EqiWc}"));
            _reportContent.Add(LanguageManager.Current.GetString("Label_EqpWc"), string.Format($"{informationSegment.InformationSegment.EqpWc}"));
            _reportContent.Add(LanguageManager.Current.GetString("Label_E01QiWc"), string.Format($"{informationSegment.InformationSegment.E01QiWc}"));

            _reportContent.Add(LanguageManager.Current.GetString("Label_DatePp"), string.Format($"{informationSegment.InformationSegment.DatePp.ToString(dateStringFormatt)}"));
            _reportContent.Add(LanguageManager.Current.GetString("Label_ResultPp"), string.Format($"{ConvertBoolResult(informationSegment.InformationSegment.ResultPp)}"));
            _reportContent.Add(LanguageManager.Current.GetString("Label_Crc"), string.Format($"{informationSegment.InformationSegment.Crc}"));
        }

        /// <summary>
        /// Turns a test result into "OK" when true and "NOK" when false.
        /// </summary>
        private static string ConvertBoolResult(bool result)
        {
            if (result)
            {
                return "OK";
            }
            return "NOK";
        }
       

        /// <summary>
        /// Decodes the baud-rate code into a speed, for example 6 gives "9600". Codes outside 0 to
        /// 7 give "-".
        /// </summary>
        private static string GetSpeed(int baudRate)
        {
           return baudRate switch
            {
                0 => "150",
                1 => "300",
                2 => "600",
                3 => "1200",
                4 => "2400",
                5 => "4800",
                6 => "9600",
                7 => "19200",
                _ => "-"
            };
        }

        /// <summary>
        /// Adds the report creation time, then looks for a body type whose Dn, Qp and Qstart match
        /// the response. Its name is shown, or "??" when none matches. The Dn enum is mapped to 15
        /// or 20, and any other value to 69, before comparing. This handler also stores the unit
        /// and unit label that the register handler needs later.
        /// </summary>
        private void MetrologicService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            if (!(responseEventArgs is MetrologicParametersReadEventArgs response))
            {
                return;
            }
                _reportContent.Add(LanguageManager.Current.GetString("Raport_CreateDate"), DateTime.Now.ToString(CultureInfo.CurrentCulture));
                var korpusType = "??";
                if (HeatMeterManager.GetAvailableTrunk().Any() && HeatMeterManager.GetAvailableTrunk().Any(trunk =>
                    trunk.Dn == (response.Dn == DnValues.Fifteen? 15:response.Dn ==DnValues.Twenty? 20: 69) &&
                    trunk.Qp == response.Qp && trunk.Qstart == response.QStart))
                {
                    korpusType = HeatMeterManager.GetAvailableTrunk().First(trunk =>
                        trunk.Dn == (response.Dn == DnValues.Fifteen? 15: response.Dn == DnValues.Twenty ? 20 : 69) &&
                        trunk.Qp == response.Qp && trunk.Qstart == response.QStart).TrunkName;
                }
                _reportContent.Add(LanguageManager.Current.GetString("Label_KorpusType"), korpusType);
                // Thresholds arrive in tenths of a degree, so a raw 25 is shown as 2.5 °C.
                var deltaT = (response.DtInsensitivityThreshold / 10f);
                _reportContent.Add(LanguageManager.Current.GetString("Raport_dt"), string.Format($"{deltaT} {LanguageManager.Current.GetString("Unit_C")}"));
                var cooldeltaT = (response.CoolnessThreshold / 10f);
                _reportContent.Add(LanguageManager.Current.GetString("Raport_CoolnessThreshold"), string.Format($"{cooldeltaT} {LanguageManager.Current.GetString("Unit_C")}"));
                _reportContent.Add(LanguageManager.Current.GetString("Raport_MinimumFlowThreshold"), string.Format($"{response.MinimumFlowThreshold} {LanguageManager.Current.GetString("Unit_lh")}"));
                _reportContent.Add(LanguageManager.Current.GetString("Raport_Qs"), string.Format($"{response.Qs} {LanguageManager.Current.GetString("Unit_lh")}"));
                // Any work mode other than the two cooling modes is reported as a heat meter.
                _reportContent.Add(LanguageManager.Current.GetString("Label_WorkCogs"), $"{(response.WorkMode== WorkModes.CoolnessMeter? LanguageManager.Current.GetString("ColdMeater"): response.WorkMode == WorkModes.HeatAndCoolnessMeter? LanguageManager.Current.GetString("Heat_Cold_Meater"): LanguageManager.Current.GetString("HeatMeater"))}");
                _reportContent.Add(LanguageManager.Current.GetString("Raport_Lokalization"), $"{(response.Location == Locations.Return? LanguageManager.Current.GetString("Return"): LanguageManager.Current.GetString("Supply"))}");
                // These fields must be set before RegistersReadService_ReadParameter runs, or the
                // energy rows are scaled with the old unit and shown without a unit label.
                _unit = response.Unit;
                _heatUnit = GetUnit(response.Unit);
                _reportContent.Add(LanguageManager.Current.GetString("Label_HeatUnit"), _heatUnit);
                string impulst = GetEntryImpulseData(response.Unit, response.PulseOutputType);
                _reportContent.Add(LanguageManager.Current.GetString("Label_Impuls"), impulst);                
        }
        /// <summary>
        /// The heat threshold is also in tenths of a degree, so a raw 40 is shown as 4 °C.
        /// </summary>
        private void ReadHeatThresholdService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            if (!(responseEventArgs is MinThresholdTemperatureReadEventArgs threshold))
            {
                return;
            }
                var heatThreshold = (threshold.HeatThreshold / 10f);
                _reportContent.Add(LanguageManager.Current.GetString("Raport_HeatThreshold"), string.Format($"{heatThreshold} {LanguageManager.Current.GetString("Unit_C")}"));
        }
        
        /// <summary>
        /// Returns null for any unit other than the three handled. The kWh setting is labelled MWh
        /// because GetValue scales kWh readings to the MWh figure.
        /// </summary>
        private string? GetUnit(PulseOutputUnits unit)
        {
            string result = null;
            switch (unit)
            {
                case PulseOutputUnits.Gcal:
                    result = LanguageManager.Current.GetString("Unit_Gcal"); break;
                case PulseOutputUnits.Gj:
                    result = LanguageManager.Current.GetString("Unit_GJ"); break;
                case PulseOutputUnits.Kwh:
                    result = LanguageManager.Current.GetString("Unit_MWh"); break;
            }
            return result;
        }

        /// <summary>
        /// Picks the description for the pulse output type from the array for the unit. A type byte
        /// above 5 would index past the six-entry arrays, so it returns empty instead; a unit
        /// outside the three cases also returns empty.
        /// </summary>
        private string GetEntryImpulseData(PulseOutputUnits unit, PulseOutputTypes pulseOutputType)
        {
            var result = string.Empty;
            if ((byte)pulseOutputType > 5)
                return string.Empty;

            switch (unit)
            {
                case PulseOutputUnits.Gcal:
                    result = _gcalArray[(byte) pulseOutputType];
                    break;
                case PulseOutputUnits.Gj:
                    result = _gjArray[(byte) pulseOutputType];
                    break;
                case PulseOutputUnits.Kwh:
                    result = _kwhArray[(byte) pulseOutputType];
                    break;
            }
            return result;
        }

        /// <summary>
        /// A null device is ignored. Otherwise it starts a new report holding only the padded
        /// serial number and the current jumper state, which may still be null.
        /// </summary>
        private void Current_DeviceChange(HeatMeterManager sender, HeatMeter device)
        {
            
            if (device == null)
                return;
            _reportContent = new Dictionary<string, string>();
            _serialNumber = device.SerialNumber.ToString().PadLeft(8, '0');
            _reportContent.Add(LanguageManager.Current.GetString("Raport_SerialNumber"), _serialNumber);
            _reportContent.Add(LanguageManager.Current.GetString("Raport_JumperState"), _jumperState);
           
        }

        /// <summary>
        /// Builds the register rows. Energy uses the unit from the metrologic response, while both
        /// power rows are always converted as kWh and labelled MW. Volumes are split into whole and
        /// thousandths parts by GetNumber, temperatures are raw thousandths (65432 gives 65.432
        /// °C), and flows and the remaining registers are written unscaled.
        /// </summary>
        private void RegistersReadService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            if (!(responseEventArgs is RegistersReadEventArgs registers))
            {
                return;
            }
                _reportContent.Add(LanguageManager.Current.GetString("Label_HeatEnergy"), $"{GetValue(registers.Energy, _unit)} {_heatUnit}");
                _reportContent.Add(LanguageManager.Current.GetString("Label_ColdEnergy"), $"{GetValue(registers.CoolnessEnergy, _unit)} {_heatUnit}");
                _reportContent.Add(LanguageManager.Current.GetString("Label_HeatVolume"), GetNumber(registers.Volume, 3, 0.001m, LanguageManager.Current.GetString("Unit_l")));
                _reportContent.Add(LanguageManager.Current.GetString("Label_ColdVolume"), GetNumber(registers.CoolnessVolume, 3, 0.001m, LanguageManager.Current.GetString("Unit_l")));
                _reportContent.Add(LanguageManager.Current.GetString("Label_SupplyTemperature"), ((decimal)registers.SupplyTemperature * 0.001m) + " " + LanguageManager.Current.GetString("Unit_C")) ;
                _reportContent.Add(LanguageManager.Current.GetString("Label_ReturnTemperature"), ((decimal)registers.ReturnTemperature * 0.001m) + " " + LanguageManager.Current.GetString("Unit_C"));
                _reportContent.Add(LanguageManager.Current.GetString("Label_InstantaneousPower"), $"{GetValue((decimal)registers.InstantaneousPower, PulseOutputUnits.Kwh,true)} {LanguageManager.Current.GetString("Unit_MW")}");
                _reportContent.Add(LanguageManager.Current.GetString("Label_AveragePower"), $"{GetValue((decimal)registers.AveragePower, PulseOutputUnits.Kwh,true)} {LanguageManager.Current.GetString("Unit_MW")}");
                _reportContent.Add(LanguageManager.Current.GetString("Label_InstantaneousFlow"), $"{registers.InstantaneousFlow} {LanguageManager.Current.GetString("Unit_lh")}");
                _reportContent.Add(LanguageManager.Current.GetString("Label_AverageFlow"), $"{registers.AverageFlow} {LanguageManager.Current.GetString("Unit_lh")}");
                _reportContent.Add(LanguageManager.Current.GetString("Label_CA"), $"{registers.Ca}");
                _reportContent.Add(LanguageManager.Current.GetString("Label_CB"), $"{registers.Cb}");
                _reportContent.Add(LanguageManager.Current.GetString("Label_MetrologicTest"), $"{registers.MetrologicTest} {LanguageManager.Current.GetString("Unit_MJm")}");
                // Each pulse-input value is scaled by 0.001 here and again inside
                // CalculateImpulse.
                _reportContent.Add(LanguageManager.Current.GetString("Valid_EntryOne"), CalculateImpulse(registers.PulseInput1PowerOfTen, registers.PulseInput1Value * 0.001m, (int)registers.PulseInput1Unit));
                _reportContent.Add(LanguageManager.Current.GetString("Valid_EntryTwo"), CalculateImpulse(registers.PulseInput2PowerOfTen, registers.PulseInput2Value * 0.001m, (int)registers.PulseInput2Unit));
                _reportContent.Add(LanguageManager.Current.GetString("Valid_EntryThree"), CalculateImpulse(registers.PulseInput3PowerOfTen, registers.PulseInput3Value * 0.001m, (int)registers.PulseInput3Unit));
                _reportContent.Add(LanguageManager.Current.GetString("Valid_EntryFour"), CalculateImpulse(registers.PulseInput4PowerOfTen, registers.PulseInput4Value * 0.001m, (int)registers.PulseInput4Unit));
           
        }
        /// <summary>
        /// Scales a raw register to the display unit and rounds Gcal and kWh results to 9 decimals.
        /// For energy, a raw 100000000000 gives 1 for Gj, 0.277777778 for kWh and 0.239005736 for
        /// Gcal. For power, kWh multiplies by MegaWattHoursConversion directly, so 36 gives
        /// 10.000000008, and Gj multiplies by 0.001. Units other than these three return 0.
        /// </summary>
        private static decimal GetValue(decimal energy, PulseOutputUnits unit, bool isPower = false)
        {
            if (isPower)
            {
                switch (unit)
                {
                    case PulseOutputUnits.Gcal:
                        return Math.Round(energy * GigaCaloriesConversion, 9);
                    case PulseOutputUnits.Gj:
                        return energy * 0.001m;
                    case PulseOutputUnits.Kwh:
                        return Math.Round(energy * MegaWattHoursConversion, 9);
                    default:
                        return 0;
                }
            }
            else
            {
                switch (unit)
                {
                    case PulseOutputUnits.Gcal:
                        return Math.Round((energy * 0.00000001m) * GigaCaloriesConversion, 9);
                    case PulseOutputUnits.Gj:
                        return energy * 0.00000000001m;
                    case PulseOutputUnits.Kwh:
                        return Math.Round((energy * 0.00000000001m) * MegaWattHoursConversion, 9);
                    default:
                        return 0;
                }
            }
            
        }
        /// <summary>
        /// Splits a whole number into integer and fractional text. With digit 12345, length 3 and
        /// notation 0.001, the last three digits give 345, the rest becomes 12000 × 0.001 = 12, and
        /// the result is "12.345 l". Padding makes small values work too: 7 becomes "007", giving
        /// "0.007".
        /// </summary>
        private static string GetNumber(decimal digit, int lenght, decimal notation, string unit)
        {
            var number = digit.ToString(CultureInfo.InvariantCulture).PadLeft(lenght, '0');
            var fraction = uint.Parse((number.Substring(number.Length - lenght)));
            digit -= fraction;
            return  Math.Round(digit * notation, 0) + "." + fraction.ToString("D" + lenght, CultureInfo.InvariantCulture) + " " + unit;
        }

        /// <summary>
        /// Scales the value by 0.001 and rounds to three decimals; with the caller's 0.001 scaling,
        /// a raw 1234567 becomes 1.235. Unit code 0 is labelled m³ and any other code kWh.
        /// </summary>
        private static string CalculateImpulse(sbyte pulseInput1PowerOfTen, decimal pulseInputValue, int pulseInputUnit)
        {
            var impulseResult = Math.Round(pulseInputValue * 0.001m, 3);
            return string.Format($"{impulseResult} ") + (pulseInputUnit == 0 ? LanguageManager.Current.GetString("Unit_m3") : LanguageManager.Current.GetString("Unit_kWh"));
        }

        /// <summary>
        /// Detaches every handler attached in the constructor, plus the device-change handler that
        /// SaveReport attaches, so this instance no longer receives events after cleanup.
        /// </summary>
        public override void Cleanup()
        {
            HeatMeterManager.Current.ReportRegistersReadService.ReadParameter  -=RegistersReadService_ReadParameter;
            HeatMeterManager.Current.ReportEntryImpulsService.ReadParameter    -=EntryImpulseService_ReadParameter;
            HeatMeterManager.Current.ReportDateTimeService.ReadParameter       -=DateTimeService_ReadParameter;
            HeatMeterManager.Current.ReportModBusConfigurationService.ReadParameter  -=ModBusConfigurationService_ReadParameter;
            HeatMeterManager.Current.ReportMBusConfigurationService.ReadParameter    -=MBusConfigurationService_ReadParameter;
            HeatMeterManager.Current.ReportMetrologicService.ReadParameter     -= MetrologicService_ReadParameter;
            HeatMeterManager.Current.ReportHeatThresholdService.ReadParameter  -= ReadHeatThresholdService_ReadParameter;
            HeatMeterManager.Current.IdentifierService.ReadParameter           -= IdentifierService_ReadParameter;
            HeatMeterManager.Current.IdentifierElf21Service.ReadParameter      -= IdentifierElf21Service_ReadParameter;
            HeatMeterManager.Current.ArchiveTypeService.ReadParameter          -=ArchiveTypeService_ReadParameter;
            HeatMeterManager.Current.ReportCriticalEventThresholdsService.ReadParameter -=ReportCriticalEventThresholdsService_ReadParameter;
            HeatMeterManager.Current.ReportInformationSegmentService.ReadParameter -=ReportInformationSegmentService_ReadParameter; 
            HeatMeterManager.Current.DeviceChange                              -= Current_DeviceChange ;
            _reportContent.Clear();
            base.Cleanup();
        }
    }
}
