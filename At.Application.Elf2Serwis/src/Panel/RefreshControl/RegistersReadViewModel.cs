/*
 * Turns register and metrologic readings from the heat meter manager into localized display
 * strings for a registers panel. The constructor subscribes to two service events. The metrologic
 * event records the meter's energy unit in _heatMeterUnit and _unit. The registers event uses that
 * shared state to scale the energy values, formats every other register, pushes the pulse input
 * settings to another view model and then raises change notifications. OnAcceptCommand only asks
 * the manager to refresh, so results come back later through the event handler, and Cleanup
 * detaches both handlers from the manager's services.
 */
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using System;
using AT.Protocols.Pt012018.Enums;
using System.Globalization;
using Elf2.Core.EventArgs;
using At.Application.Elf2Serwis.Enums;
using At.Application.Elf2Serwis.IoC;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Elf2Serwis.ViewModels;

namespace At.Application.Elf2Serwis.Panel.RefreshControl
{
    class RegistersReadViewModel : FrameViewModel<RegistersReadModel>
    {
        #region Name

        /// <summary>
        /// The header text is resolved once, when the instance is created, because the property is
        /// get-only with an initializer.
        /// </summary>
        public override string Name { get; } = LanguageManager.Current.GetString("Control_RegistersReadControl_Header");

        #endregion
        /// <summary>
        /// These display properties have private setters that raise no notifications themselves;
        /// bindings see new values only when Raise runs at the end of the registers handler.
        /// </summary>
        public string Energy { get; private set; }

        public string CoolnessEnergy { get; private set; }

        public string Volume { get; private set; }

        public string CoolnessVolume { get; private set; }

        public string SupplyTemperature { get; private set; }

        public string ReturnTemperature { get; private set; }

        public string InstantaneousPower { get; private set; }

        public string AveragePower { get; private set; }

        public string InstantaneousFlow { get; private set; }

        public string AverageFlow { get; private set; }

        public string Ca { get; private set; }

        public string Cb { get; private set; }

        public string MetrologicTest { get; private set; }

        public string PulseInput1 { get; private set; }
        public string PulseInput2 { get; private set; }
        public string PulseInput3 { get; private set; }
        public string PulseInput4 { get; private set; }



        /// <summary>
        /// Localized label appended to both energy strings; it stays empty until a metrologic
        /// reading has arrived.
        /// </summary>
        private string _heatMeterUnit = string.Empty;

        /// <summary>
        /// Unit used by GetValue to scale energy registers; it defaults to Gcal until GetUnit
        /// overwrites it from a metrologic reading.
        /// </summary>
        private PulseOutputUnits _unit = PulseOutputUnits.Gcal;

        public RegistersReadViewModel()
        {
            #region Services events registration

            // Removing before adding keeps this instance's handler attached at most once to each
            // service event.
            HeatMeterManager.Current.RegistersReadService.ReadParameter -= RegistersReadService_ReadParameter;
            HeatMeterManager.Current.RegistersReadService.ReadParameter += RegistersReadService_ReadParameter;

            HeatMeterManager.Current.RegistersMetrologicService.ReadParameter -= RegistersMetrologicService_ReadParameter;
            HeatMeterManager.Current.RegistersMetrologicService.ReadParameter += RegistersMetrologicService_ReadParameter;

            #endregion
        }

        private void RegistersReadService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            if (responseEventArgs is RegistersReadEventArgs obj)
            {
                // Energy uses the unit last reported by the metrologic service, so a registers
                // reading that arrives before any metrologic reading is scaled as Gcal and gets no
                // unit label.
                Energy = string.Format(string.Format(
                        "{0} {1}", GetValue(obj.Energy, _unit), _heatMeterUnit), string.Empty);

                CoolnessEnergy = string.Format(string.Format(
                        "{0} {1}", GetValue(obj.CoolnessEnergy, _unit), _heatMeterUnit), string.Empty);

                // GetNumber splits the raw register into whole and three-digit fractional parts
                // before the localized litre label is appended.
                Volume = $"{string.Format(GetNumber((obj.Volume), 3, (decimal) 0.001) ?? "", string.Empty)} {LanguageManager.Current.GetString("Unit_l")}";

                CoolnessVolume = $"{string.Format(GetNumber((obj.CoolnessVolume), 3, (decimal) 0.001) ?? "", string.Empty)} {LanguageManager.Current.GetString("Unit_l")}";

                // Raw temperatures are scaled by 0.001, e.g. 45250 becomes 45.250 before the
                // Celsius label is added.
                SupplyTemperature =
                    $"{string.Format(string.Format("{0}", (decimal)obj.SupplyTemperature * (decimal)0.001), string.Empty)} {LanguageManager.Current.GetString("Unit_C")}";

                ReturnTemperature = $"{string.Format(string.Format("{0}", (decimal)obj.ReturnTemperature * (decimal)0.001), string.Empty)} {LanguageManager.Current.GetString("Unit_C")}";

                // Power registers always go through the Kwh power branch of GetValue (multiplied
                // by the GJ-to-MWh factor), whatever unit the meter reports, and are labelled in
                // MW.
                InstantaneousPower = $"{string.Format(string.Format("{0} {1}", GetValue(obj.InstantaneousPower, PulseOutputUnits.Kwh, true), LanguageManager.Current.GetString("Unit_MW")), string.Empty)}";

                AveragePower = $"{string.Format(string.Format("{0} {1}", GetValue(obj.AveragePower, PulseOutputUnits.Kwh, true), LanguageManager.Current.GetString("Unit_MW")), string.Empty)}";

                InstantaneousFlow = $"{string.Format(string.Format("{0} {1}", obj.InstantaneousFlow, LanguageManager.Current.GetString("Unit_lh")), string.Empty)}";

                AverageFlow = $"{obj.AverageFlow} {LanguageManager.Current.GetString("Unit_lh")}";

                Ca = obj.Ca.ToString();

                Cb = obj.Cb.ToString();

                MetrologicTest =$"{string.Format($"{obj.MetrologicTest}", String.Empty)} {LanguageManager.Current.GetString("Unit_MJm")}";

                // Each pulse value is scaled by 0.001 before CalculateImpulse applies the input's
                // power of ten.
                PulseInput1 = CalculateImpulse(obj.PulseInput1PowerOfTen, obj.PulseInput1Value * (decimal)0.001, (int)obj.PulseInput1Unit, obj.PulseInput1State);

                PulseInput2 = CalculateImpulse(obj.PulseInput2PowerOfTen, obj.PulseInput2Value * (decimal)0.001, (int)obj.PulseInput2Unit, obj.PulseInput2State);

                PulseInput3 = CalculateImpulse(obj.PulseInput3PowerOfTen, obj.PulseInput3Value * (decimal)0.001, (int)obj.PulseInput3Unit, obj.PulseInput3State);

                PulseInput4 = CalculateImpulse(obj.PulseInput4PowerOfTen, obj.PulseInput4Value * (decimal)0.001, (int)obj.PulseInput4Unit, obj.PulseInput4State);


                // Forwards each input's device-reported unit, state and power of ten to the
                // container-resolved pulse info view model, paired with the constant currently
                // selected for that input in the locator's unit view model.
                IoCConteiner.Resolve<IEntryImpulsInfoViewModel>().SetUnits(
                    CreateEntryImpulsElementInfo(obj.PulseInput1Unit, obj.PulseInput1State, obj.PulseInput1PowerOfTen,
                        ViewModelLocator.Current.EntryImpulsUnitViewModel.ImpulsOne.SelectedConstant),
                    CreateEntryImpulsElementInfo(obj.PulseInput2Unit, obj.PulseInput2State, obj.PulseInput2PowerOfTen,
                        ViewModelLocator.Current.EntryImpulsUnitViewModel.ImpulsTwo.SelectedConstant),
                    CreateEntryImpulsElementInfo(obj.PulseInput3Unit, obj.PulseInput3State, obj.PulseInput3PowerOfTen,
                        ViewModelLocator.Current.EntryImpulsUnitViewModel.ImpulsThree.SelectedConstant),
                    CreateEntryImpulsElementInfo(obj.PulseInput4Unit, obj.PulseInput4State, obj.PulseInput4PowerOfTen,
                        ViewModelLocator.Current.EntryImpulsUnitViewModel.ImpulsFour.SelectedConstant));

                // Runs only after every property has been assigned, so bindings refresh against a
                // complete set of values.
                Raise();
            }
        }

        private EntryImpulsElementInfo CreateEntryImpulsElementInfo(PulseInputUnits pulseInput1Unit, bool pulseInput1State,
            sbyte pulseInput1PowerOfTen, decimal constant)
        {
            // Only Kwh maps to KwH; any other pulse input unit is treated as M3.
            return new EntryImpulsElementInfo(pulseInput1Unit == PulseInputUnits.Kwh ? Unit.KwH : Unit.M3,
                pulseInput1State ? State.Activ : State.InActiv,
                GetPowerOfTenn(pulseInput1PowerOfTen),
                constant);
        }

        private PowerOfTen GetPowerOfTenn(sbyte pulseInput1PowerOfTen)
        {
            // Exponents from -3 to 3 map one-to-one; any other value falls back to PowerOfTen.Zero
            // below.
            switch (pulseInput1PowerOfTen)
            {
                case -3:
                    return PowerOfTen.MinusThree;
                case -2:
                    return PowerOfTen.MinusTwo;
                case -1:
                    return PowerOfTen.MinusOne;
                case 0:
                    return PowerOfTen.Zero;
                case 1:
                    return PowerOfTen.One;
                case 2:
                    return PowerOfTen.Two;
                case 3:
                    return PowerOfTen.Three;
            }

            return PowerOfTen.Zero;
        }

        #region GJ Conversion

        /// <summary>
        /// Przelicznik na Gcal
        /// </summary>
        private static readonly decimal gigacaloriesConversion = 0.00023900573613767m;

        /// <summary>
        /// Przelicznik z GJ na MWh
        /// </summary>
        private static readonly decimal megawattHoursConversion = (decimal)0.277777778;

        /// <summary>
        /// Converts a raw register to the display unit, rounding to 9 decimals except in the Gj
        /// cases. With IsPower the raw value takes only the unit factor, e.g. Kwh gives 1000 ×
        /// 0.277777778 = 277.777778. Otherwise it is first scaled down by a fixed power of ten. An
        /// unknown unit yields 0.
        /// </summary>
        private decimal GetValue(decimal energy, PulseOutputUnits unit, bool IsPower = false)
        {
            if (IsPower)
            {
                switch (unit)
                {
                    case PulseOutputUnits.Gcal:
                        return Math.Round(
                            energy * gigacaloriesConversion,
                            9
                        );

                    case PulseOutputUnits.Gj:
                        return (energy * (decimal)0.001);

                    case PulseOutputUnits.Kwh:
                        return Math.Round(energy * megawattHoursConversion, 9);

                    default:
                        return 0;
                }
            }

            switch (unit)
            {
                case PulseOutputUnits.Gcal:
                    return Math.Round(
                            energy * (decimal)0.00000001 * gigacaloriesConversion,
                            9
                        );

                case PulseOutputUnits.Gj:
                    return (energy * (decimal)0.00000000001);

                case PulseOutputUnits.Kwh:
                    return Math.Round(energy * (decimal)0.00000000001 * megawattHoursConversion, 9);

                default:
                    return 0;
            }
        }
        #endregion

        /// <summary>
        /// Readings of any other event type are ignored; a metrologic reading updates both
        /// _heatMeterUnit and, through GetUnit, _unit.
        /// </summary>
        private void RegistersMetrologicService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            if (responseEventArgs is MetrologicParametersReadEventArgs obj)
            {
                _heatMeterUnit = GetUnit(obj.Unit);
            }
        }

        /// <summary>
        /// Besides returning the label, this stores the unit in _unit as a side effect. An
        /// unrecognised unit still gets stored but yields an empty label, and GetValue then returns
        /// 0 for energy.
        /// </summary>
        private string GetUnit(PulseOutputUnits unit)
        {
            var result = string.Empty;
            _unit = unit;

            switch (unit)
            {
                case PulseOutputUnits.Gcal:
                    result = LanguageManager.Current.GetString("Unit_Gcal");
                    break;
                case PulseOutputUnits.Gj:
                    result = LanguageManager.Current.GetString("Unit_GJ");
                    break;
                case PulseOutputUnits.Kwh:
                    result = LanguageManager.Current.GetString("Unit_MWh");
                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// A disabled input returns the localized off text without any calculation. Otherwise the
        /// value is scaled by 10 raised to the exponent and rounded to as many decimals as the
        /// negative exponent calls for. Example: exponent -2 and a scaled value of 12.345 give
        /// 0.12345, shown as 0.12. Non-negative exponents round to whole numbers.
        /// </summary>
        private string CalculateImpulse(sbyte pulseInput1PowerOfTen, decimal pulseInputValue, int pulseInputUnit, bool pulseInput1State)
        {
            if (!pulseInput1State)
                return LanguageManager.Current.GetString("impuls_off");

            // Math.Pow returns a double, which is cast to decimal so the product stays in decimal
            // arithmetic.
            var multiple = (decimal)Math.Pow(10, pulseInput1PowerOfTen);

            byte precision = 0;
            switch (pulseInput1PowerOfTen)
            {
                case -3:
                    precision = 3;
                    break;
                case -2:
                    precision = 2;
                    break;
                case -1:
                    precision = 1;
                    break;
                default:
                    break;
            }

            var impulsValue = Math.Round(pulseInputValue * multiple, precision);

            // Unit code 0 is labelled as cubic metres; any other code is labelled kWh.
            return $""+$"{string.Format($"{impulsValue} ", string.Empty)}{(pulseInputUnit == 0 ? LanguageManager.Current.GetString("Unit_m3") : LanguageManager.Current.GetString("Unit_kWh"))}";
        }

        private void Raise()
        {
            RaisePropertyChanged(nameof(Energy));

            RaisePropertyChanged(nameof(CoolnessEnergy));

            RaisePropertyChanged(nameof(Volume));

            RaisePropertyChanged(nameof(CoolnessVolume));

            RaisePropertyChanged(nameof(SupplyTemperature));

            RaisePropertyChanged(nameof(ReturnTemperature));

            RaisePropertyChanged(nameof(InstantaneousPower));

            RaisePropertyChanged(nameof(AveragePower));

            RaisePropertyChanged(nameof(InstantaneousFlow));

            RaisePropertyChanged(nameof(AverageFlow));

            RaisePropertyChanged(nameof(Ca));

            RaisePropertyChanged(nameof(Cb));

            RaisePropertyChanged(nameof(MetrologicTest));

            RaisePropertyChanged(nameof(PulseInput1));
            RaisePropertyChanged(nameof(PulseInput2));
            RaisePropertyChanged(nameof(PulseInput3));
            RaisePropertyChanged(nameof(PulseInput4));
        }

        /// <summary>
        /// Treats the last lenght digits of the invariant string as the fractional part. Example
        /// with 12345, 3 and 0.001: floor is 345, digit becomes 12000, then 12, and the result is
        /// "12.345" with the UI culture's decimal separator. A short value such as 7 is zero-padded
        /// to "007", giving "0.007".
        /// </summary>
        private string GetNumber(decimal digit, int lenght, decimal Notation)
        {
            var str = digit.ToString(CultureInfo.InvariantCulture).PadLeft(lenght, '0');

            var floor = uint.Parse(str.Substring(str.Length - lenght));

            digit -= floor;

            digit *= Notation;

            // Only the whole part remains after subtracting floor and scaling, so rounding to 0
            // decimals removes any trailing decimal zeros left by the multiplication.
            digit = Math.Round(digit, 0);

            var numberFormat = new CultureInfo(LanguageManager.UiCulture.Name).NumberFormat;

            return $"{digit}{numberFormat.NumberDecimalSeparator}{floor.ToString("D" + lenght, CultureInfo.InvariantCulture)}";
        }

        /// <summary>
        /// Any exception from the refresh request is discarded, so the command never reports a
        /// failure. New values reach the panel through RegistersReadService_ReadParameter.
        /// </summary>
        protected override void OnAcceptCommand()
        {
            try
            {
                HeatMeterManager.Current.RefreshRegistersRead();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns a fresh, empty model each time rather than one filled from the last reading.
        /// </summary>
        public override ParameterCloneable GetFrame()
        {
            return new RegistersReadModel();
        }

        #region Cleanup


        /// <summary>
        /// Both handlers must be detached here; otherwise the manager's services keep referencing
        /// this view model and keep driving its handlers after the panel is gone.
        /// </summary>
        public override void Cleanup()
        {
            HeatMeterManager.Current.RegistersMetrologicService.ReadParameter -= RegistersMetrologicService_ReadParameter;
            HeatMeterManager.Current.RegistersReadService.ReadParameter -= RegistersReadService_ReadParameter;

            base.Cleanup();
        }


        #endregion Cleanup
    }
}
