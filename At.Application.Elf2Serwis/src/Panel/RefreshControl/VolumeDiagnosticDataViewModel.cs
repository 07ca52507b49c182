/*
 * Shows the flow sensor's diagnostic readings in a refreshable panel. Accepting the panel asks
 * HeatMeterManager for a refresh. The values come back later through the shared
 * VolumeDiagnosticDataService's ReadParameter event, whose handler formats every reading into text
 * and raises change notifications one property at a time. Mode and calibration values are stored
 * as enum names and become localized text only when a getter reads them. The device date is
 * converted to local time on every read, so a ReadTimeFormatChanged event can redraw it. Cleanup
 * must run to detach both handlers from the shared managers.
 */
using System;
using System.Collections.ObjectModel;
using At.Application.Elf2Serwis.Controls.EditControls;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Elf2Serwis.Resources;
using At.Application.Elf2Serwis.Services;
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using AT.Protocols.Pt012018.Enums;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Panel.RefreshControl;

/// <summary>
/// Most properties keep their value in the Frame model rather than in fields, so the panel shows
/// whatever Frame holds; only Volume, TemperaturesCount and Coil are kept in this class.
/// </summary>
public class VolumeDiagnosticDataViewModel : FrameViewModel<VolumeDiagnosticDataModel>
{

    #region Properites

    /// <inheritdoc />
    public override string Name { get; } = LanguageManager.Current.GetString(nameof(ResStrings.Control_VolumeDiagnosticDataControl_Header));

    /// <summary>
    ///     Pole bitowe inicjalizacji Lesense
    /// </summary>
    public string LesenseInitializationFlag
    {
        // Holds the flag as the plain ToString text written by the read handler; the private
        // setter means only that handler changes it.
        get => Frame.LesenseInitializationFlag;
        private set
        {
            Frame.LesenseInitializationFlag = value;
            RaisePropertyChanged(nameof(LesenseInitializationFlag));
        }
    }

    /// <summary>
    ///     Pole bitowe pracy Lesense
    /// </summary>
    public string LesenseRunningFlag
    {
        get => Frame.LesenseRunningFlag;
        private set
        {
            Frame.LesenseRunningFlag = value;
            RaisePropertyChanged(nameof(LesenseRunningFlag));
        }
    }

    /// <summary>
    ///     Pole bitowe trybu oszczędnościowego Lesense
    /// </summary>
    public string LesenseEnergySavingFlag
    {
        get => Frame.LesenseEnergySavingFlag;
        set
        {
            Frame.LesenseEnergySavingFlag = value;
            RaisePropertyChanged(nameof(LesenseEnergySavingFlag));
        }
    }

    /// <summary>
    ///     Data i godzina z Lesense
    /// </summary>
    public string LesenseDateTime
    {
        // The stored string is the "G" text written by the read handler and is converted through
        // DateTimeDisplayManager on every read; a null result shows as an empty string, because
        // ToString on an empty nullable returns "".
        get => ConvertToLocalTime(Frame.LesenseDateTime).ToString();
        private set
        {
            // Compares against the raw stored text, not the converted text the getter returns, so
            // a repeated device time raises no notification.
            if (value == Frame.LesenseDateTime)
            {
                return;
            }

            Frame.LesenseDateTime = value;
            RaisePropertyChanged(nameof(LesenseDateTime));
        }
    }

    /// <summary>
    ///     Licznik obrotów
    /// </summary>
    public string RevCounter
    {
        get => Frame.RevCounter;
        set
        {
            Frame.RevCounter = value;
            RaisePropertyChanged(nameof(RevCounter));
        }
    }

    /// <summary>
    ///     Objętość
    /// </summary>
    public string Volume
    {
        // Kept in _volume instead of Frame, already formatted together with its litre unit by the
        // read handler.
        get => _volume;
        set
        {
            _volume = value;
            RaisePropertyChanged(nameof(Volume));
        }
    }

    /// <summary>
    ///     Prędkość wirnika
    /// </summary>
    public string Rev
    {
        get => Frame.Rev;
        private set
        {
            // Skips both storing and notifying when the formatted text is unchanged, so identical
            // consecutive reads do not redraw the field.
            if (value == Frame.Rev)
            {
                return;
            }

            Frame.Rev = value;
            RaisePropertyChanged(nameof(Rev));
        }
    }

    /// <summary>
    ///     Liczba kolejnych pomiarów zmierzonych temperatur S1, S2
    /// </summary>
    public byte? TemperaturesCount
    {
        get => _temperaturesCount;
        set
        {
            // Nullable comparison, so changing from null to a count, or back to null, still
            // notifies.
            if (_temperaturesCount == value)
            {
                return;
            }

            _temperaturesCount = value;
            RaisePropertyChanged(nameof(TemperaturesCount));
        }
    }

    /// <summary>
    ///    Przepływ chwilowy
    /// </summary>
    public string InstantaneousFlow
    {
        get => Frame.InstantaneousFlow;
        private set
        {
            if (value == Frame.InstantaneousFlow)
            {
                return;
            }

            Frame.InstantaneousFlow = value;
            RaisePropertyChanged(nameof(InstantaneousFlow));
        }
    }

    /// <summary>
    ///     Flaga przepływu wstecznego (błąd)
    /// </summary>
    public string ReverseFlowFlag
    {
        get => Frame.ReverseFlowFlag;
        private set
        {
            if (value == Frame.ReverseFlowFlag)
            {
                return;
            }

            Frame.ReverseFlowFlag = value;
            RaisePropertyChanged(nameof(ReverseFlowFlag));
        }
    }

    /// <summary>
    ///     Flaga stopów przepływu
    /// </summary>
    public string StopFlag
    {
        get => Frame.StopFlag;
        private set
        {
            if (value == Frame.StopFlag)
            {
                return;
            }

            Frame.StopFlag = value;
            RaisePropertyChanged(nameof(StopFlag));
        }
    }

    /// <summary>
    ///     Flaga trybu kalibracji
    /// </summary>
    public string CalibrationModeFlag
    {
        // Translates the stored enum name, so "Auto" becomes the localized Enum_CalibrationAuto
        // text; a name that is not recognised shows as an empty string.
        get => TranslateCalibrationMode(Frame.CalibrationModeFlag);
        private set
        {
            // The guard compares the incoming enum name with the stored name, not with the
            // translated text the getter returns.
            if (value == Frame.CalibrationModeFlag)
            {
                return;
            }

            Frame.CalibrationModeFlag = value;
            RaisePropertyChanged(nameof(CalibrationModeFlag));
        }
    }

    /// <summary>
    ///     Średnia wartość prądu toru 1 i toru 2 zmierzona w czasie wyznaczania zbocza amplitudy
    /// </summary>
    public string ComparerCurrentThreshold
    {
        get => Frame.ComparerCurrentThreshold;
        set
        {
            Frame.ComparerCurrentThreshold = value;
            RaisePropertyChanged(nameof(ComparerCurrentThreshold));
        }
    }

    /// <summary>
    ///     Czas dostosowania parametru E
    /// </summary>
    public string ExtimeParameter
    {
        get => Frame.ExtimeParameter;
        set
        {
            Frame.ExtimeParameter = value;
            RaisePropertyChanged(nameof(ExtimeParameter));
        }
    }

    /// <summary>
    ///     Temperatura procesora mikrokontrolera
    /// </summary>
    public string McuTemperature
    {
        get => Frame.McuTemperature;
        set
        {
            Frame.McuTemperature = value;
            RaisePropertyChanged(nameof(McuTemperature));
        }
    }

    /// <summary>
    ///     Aktualna wartość typu float - zawiera bieżącą temperaturę zmierzoną czujnikiem zasilania
    /// </summary>
    public string SupplyTemperature
    {
        get => Frame.SupplyTemperature;
        set
        {
            Frame.SupplyTemperature = value;
            RaisePropertyChanged(nameof(SupplyTemperature));
        }
    }

    /// <summary>
    ///     Aktualna wartość typu float - zawiera bieżącą temperaturę zmierzoną czujnikiem powrotu
    /// </summary>
    public string ReturnTemperature
    {
        get => Frame.ReturnTemperature;
        set
        {
            Frame.ReturnTemperature = value;
            RaisePropertyChanged(nameof(ReturnTemperature));
        }
    }

    /// <summary>
    ///     Aktualna wartość typu float - zawiera bieżącą temperaturę zmierzoną czujnikiem pnia
    /// </summary>
    public string TrunkTemperature
    {
        get => Frame.TrunkTemperature;
        set
        {
            Frame.TrunkTemperature = value;
            RaisePropertyChanged(nameof(TrunkTemperature));
        }
    }

    /// <summary>
    ///     Tryb pracy impulsu
    /// </summary>
    public string PulseOutputUsageMode
    {
        // As with VolumeMode and PulseOutputSpecialModeFlag, the stored value is an enum name and
        // the getter returns its localized label.
        get => TranslateImpUsageMode(Frame.PulseOutputUsageMode);
        set
        {
            Frame.PulseOutputUsageMode = value;
            RaisePropertyChanged(nameof(PulseOutputUsageMode));
        }
    }

    /// <summary>
    ///     Tryb pracy objętości
    /// </summary>
    public string VolumeMode
    {
        get => TranslateVolumeMode(Frame.VolumeMode);
        set
        {
            Frame.VolumeMode = value;
            RaisePropertyChanged(nameof(VolumeMode));
        }
    }

    /// <summary>
    ///     Flaga trybu specjalnego wyjścia impulsowego
    /// </summary>
    public string PulseOutputSpecialModeFlag
    {
        get => TranslateImpSpecialMode(Frame.PulseOutputSpecialModeFlag);
        set
        {
            Frame.PulseOutputSpecialModeFlag = value;
            RaisePropertyChanged(nameof(PulseOutputSpecialModeFlag));
        }
    }

    /// <summary>
    ///     Wartość temperatury i deltaT w kolejnych 4 krokach kalibracji modułu podstawowego
    /// </summary>
    public CalibrationTemperatureModel[] ThresholdsAndDeltas
    {
        // Elements are not observable; only replacing the whole array raises a notification.
        get => Frame.ThresholdsAndDeltas;
        private set
        {
            if (value == Frame.ThresholdsAndDeltas)
            {
                return;
            }

            Frame.ThresholdsAndDeltas = value;
            RaisePropertyChanged(nameof(ThresholdsAndDeltas));
        }
    }

    /// <summary>
    ///     Parametry z kanału progowego
    /// </summary>
    public ObservableCollection<Coil> Coil
    {
        get => _coil;
        private set
        {
            // This is a reference comparison, so the new collection built on every read always
            // passes it and notifies.
            if (value == _coil)
            {
                return;
            }

            _coil = value;
            RaisePropertyChanged(nameof(Coil));
        }
    }

    #endregion Properites

    #region Field

    /// <summary>
    /// Backing fields for the three values that are not kept in Frame.
    /// </summary>
    private ObservableCollection<Coil> _coil;
    private byte? _temperaturesCount;
    private string _volume;

    #endregion Field

    #region Konstruktor

    public VolumeDiagnosticDataViewModel()
    {
        // Removing before adding leaves exactly one subscription of this instance on the shared
        // service, because removing a handler that is not attached does nothing; the subscription
        // keeps this instance reachable from the service until Cleanup removes it.
        HeatMeterManager.Current.VolumeDiagnosticDataService.ReadParameter -= VolumeDiagnosticDataService_ReadParameter;
        HeatMeterManager.Current.VolumeDiagnosticDataService.ReadParameter += VolumeDiagnosticDataService_ReadParameter;
    }

    #endregion Konstruktor

    /// <inheritdoc />
    public override ParameterCloneable GetFrame() => new VolumeDiagnosticDataModel();

    #region override method

    /// <inheritdoc />
    public override void Cleanup()
    {
        // Detaches from both shared sources. The time-format subscription is only added after data
        // has been read, and removing it when it was never added has no effect.
        HeatMeterManager.Current.VolumeDiagnosticDataService.ReadParameter -= VolumeDiagnosticDataService_ReadParameter;
        DateTimeDisplayManager.Current.ReadTimeFormatChanged -= OnReadTimeFormatChanged;

        base.Cleanup();
    }

    #endregion override method

    #region Protected method

    /// <summary>
    ///     Obsługa odświeżenia ramki Dane diagnostyczne licznika objętości
    /// </summary>
    protected override void OnAcceptCommand()
    {
        // No data is returned here; the panel updates only when the service raises ReadParameter.
        // Any exception from the request is caught and dropped, so the previous values stay on
        // screen.
        try
        {
            HeatMeterManager.Current.RefreshVolumeDiagnosticDataService();
        }
        catch (Exception)
        {
        }
    }

    #endregion Protected method

    #region Privates methods

    /// <summary>
    ///     Tłumaczenie flagi trybu kalibracji
    /// </summary>
    private static string TranslateCalibrationMode(string lesenseCalibrationMode)
    {
        // Matches by enum name text, such as "Off"; anything that matches none of the three modes,
        // including null, leaves the empty result.
        string result = "";
        if (LesenseCalibrationModes.CalibrationOff.ToString() == lesenseCalibrationMode)
        {
            result = LanguageManager.Current.GetString(nameof(ResStrings.Enum_CalibrationOff));
        }
        else if (LesenseCalibrationModes.CalibrationAuto.ToString() == lesenseCalibrationMode)
        {
            result = LanguageManager.Current.GetString(nameof(ResStrings.Enum_CalibrationAuto));
        }
        else if (LesenseCalibrationModes.CalibrationPreliminary.ToString() == lesenseCalibrationMode)
        {
            result = LanguageManager.Current.GetString(nameof(ResStrings.Enum_CalibrationPreliminary));
        }

        return result;

    }

    /// <summary>
    ///     Tłumaczenie trybu pracy impulsu
    /// </summary>
    private static string TranslateImpUsageMode(string impUsageMode)
    {
        // Five usage modes are recognised by name; any other text, including null, returns an
        // empty string.
        string result = "";
        if (ImpUsageModes.Energy.ToString() == impUsageMode)
        {
            result = LanguageManager.Current.GetString(nameof(ResStrings.Enum_ImpEnergy));
        }

        else if (ImpUsageModes.Off.ToString() == impUsageMode)
        {
            result = LanguageManager.Current.GetString(nameof(ResStrings.Enum_ImpOff));
        }
        else if (ImpUsageModes.Single.ToString() == impUsageMode)
        {
            result = LanguageManager.Current.GetString(nameof(ResStrings.Enum_ImpSingle));
        }
        else if (ImpUsageModes.VolumeFast.ToString() == impUsageMode)
        {
            result = LanguageManager.Current.GetString(nameof(ResStrings.Enum_ImpVolumeFast));
        }
        else if (ImpUsageModes.VolumeFilter.ToString() == impUsageMode)
        {
            result = LanguageManager.Current.GetString(nameof(ResStrings.Enum_ImpVolumeFilter));
        }

        return result;
    }

    /// <summary>
    ///     Tłumaczenie trybu pracy objętości
    /// </summary>
    private static string TranslateVolumeMode(string volumeMode)
    {
        // Recognises two volume mode names; any other text returns an empty string.
        string result = "";
        if (LesenseVolumeModes.VolumeMode1000.ToString() == volumeMode)
        {
            result =  LanguageManager.Current.GetString(nameof(ResStrings.Enum_VolumeMode1000));
        }

        else if (LesenseVolumeModes.VolumeMode100.ToString() == volumeMode)
        {
            result = LanguageManager.Current.GetString(nameof(ResStrings.Enum_VolumeMode100));
        }

        return result;
    }

    /// <summary>
    ///     Tłumaczenie flagi trybów pracy impulsu
    /// </summary>
    private static string TranslateImpSpecialMode(string impSpecMode)
    {
        // Recognises three special-mode names; any other text returns an empty string.
        string result = "";
        if (ImpSpecialModeFlags.None.ToString() == impSpecMode)
        {
            result = LanguageManager.Current.GetString(nameof(ResStrings.Enum_SpecialModeNone));
        }

        else if (ImpSpecialModeFlags.CalibrationMode.ToString() == impSpecMode)
        {
            result = LanguageManager.Current.GetString(nameof(ResStrings.Enum_SpecialModeCalibration));
        }

        else if (ImpSpecialModeFlags.LegalizationMode.ToString() == impSpecMode)
        {
            result = LanguageManager.Current.GetString(nameof(ResStrings.Enum_SpecialModeLegalization));
        }

        return result;
    }

    /// <summary>
    ///     Odebranie danych z serwisu odświeżania ramki Dane diagnostyczne licznika objętości
    /// </summary>
    private void VolumeDiagnosticDataService_ReadParameter(ResponseEventArgs responseEventArgs)
    {
        // Responses of any other event-args type are ignored and leave every property unchanged.
        if (responseEventArgs is not DiagnosticDataReadEventArgs eventArgs)
            return;
        // Subscribes to format changes here, with remove-then-add, so there is one subscription
        // however many reads arrive, and it exists only once there is a date to redraw.
        DateTimeDisplayManager.Current.ReadTimeFormatChanged -= OnReadTimeFormatChanged;
        DateTimeDisplayManager.Current.ReadTimeFormatChanged += OnReadTimeFormatChanged;
        // Stored as general date and long time text ("G") in the current culture; the getter later
        // passes this text to ConvertToLocalTime.
        LesenseDateTime = eventArgs.LesenseDateTime.ToString("G");

        // Flags are stored as plain ToString text with no translation.
        LesenseInitializationFlag = eventArgs.LesenseInitalizationFlag.ToString();
        LesenseEnergySavingFlag = eventArgs.LesenseEnergySavingFlag.ToString();
        LesenseRunningFlag = eventArgs.LesenseRunningFlag.ToString();
        RevCounter = eventArgs.RevCounter.ToString();

        // The integer and fraction parts are added as a float. For example 12 and 0.5 give 12.5,
        // which "F" shows with the culture's default of two decimals as "12.50", followed by a
        // space and the localized litre unit.
        float volume = eventArgs.VolumeIntegerPart + eventArgs.VolumeFractionPart;
        Volume = string.Format($"{volume:F}") + " " + LanguageManager.Current.GetString(nameof(ResStrings.Unit_l));
        // Speed, flow and the temperatures below also use "F". Volume, speed and flow put a space
        // before the unit, while the temperatures append their unit directly.
        Rev = eventArgs.Rev.ToString("F") + " " + LanguageManager.Current.GetString(nameof(ResStrings.Unit_s));
        InstantaneousFlow = eventArgs.InstantaneousFlow.ToString("F") + " " + LanguageManager.Current.GetString(nameof(ResStrings.Unit_lh));
        ReverseFlowFlag = eventArgs.ReverseFlowFlag.ToString();
        StopFlag = eventArgs.StopFlag.ToString();
        // Mode values are stored as enum names so the getters can match them in the Translate
        // methods.
        CalibrationModeFlag = eventArgs.CalibrationModeFlag.ToString();

        ComparerCurrentThreshold = eventArgs.ComparerCurrentThreshold.ToString();
        ExtimeParameter = eventArgs.ExtimeParameter.ToString();

        McuTemperature = eventArgs.McuTemperature.ToString("F") + LanguageManager.Current.GetString(nameof(ResStrings.Unit_C));
        SupplyTemperature = eventArgs.SupplyTemperature.ToString("F") + LanguageManager.Current.GetString(nameof(ResStrings.Unit_C));
        ReturnTemperature = eventArgs.ReturnTemperature.ToString("F") + LanguageManager.Current.GetString(nameof(ResStrings.Unit_C));
        TrunkTemperature = eventArgs.TrunkTemperature.ToString("F") + LanguageManager.Current.GetString(nameof(ResStrings.Unit_C));
        PulseOutputUsageMode = eventArgs.PulseOutputUsageMode.ToString();
        VolumeMode = eventArgs.VolumeMode.ToString();
        PulseOutputSpecialModeFlag = eventArgs.PulseOutputSpecialModeFlag.ToString();

        // The cast keeps only the low byte, so an array of 256 entries would show a count of 0.
        TemperaturesCount = (byte)eventArgs.ThresholdsAndDeltas.Length;
        // A new array is filled first and then assigned through the setter, which notifies because
        // the reference differs.
        var thresholdsAndDeltas = new CalibrationTemperatureModel[eventArgs.ThresholdsAndDeltas.Length];
        for (int i = 0; i < eventArgs.ThresholdsAndDeltas.Length; i++)
        {
            // Points are numbered from 1, so element 0 becomes point 1.
            thresholdsAndDeltas[i] = new CalibrationTemperatureModel(i + 1, eventArgs.ThresholdsAndDeltas[i].Channel1Threshold,
                eventArgs.ThresholdsAndDeltas[i].Channel2Threshold, eventArgs.ThresholdsAndDeltas[i].IntervalSamplesCollected,
                eventArgs.ThresholdsAndDeltas[i].PointCalibrationType);
        }
        ThresholdsAndDeltas = thresholdsAndDeltas;

        // Builds the two coil rows, each with its localized label, as a new collection on every
        // read so the Coil setter always notifies.
        Coil = new ObservableCollection<Coil>(new[]
        {
            new Coil(LanguageManager.Current.GetString(nameof(ResStrings.Label_CoilOne)),
                eventArgs.Channel1Min, eventArgs.Channel1Max, eventArgs.Channel1Delta, eventArgs.Channel1Average,
                eventArgs.Channel1CurrentThreshold),
            new Coil(LanguageManager.Current.GetString(nameof(ResStrings.Label_CoilTwo)),
                eventArgs.Channel2Min, eventArgs.Channel2Max, eventArgs.Channel2Delta, eventArgs.Channel2Average,
                eventArgs.Channel2CurrentThreshold)
        });
    }

    private DateTime? ConvertToLocalTime(string date)
    {
        // Returns whatever the manager returns; the LesenseDateTime getter turns a null result
        // into an empty string.
        return DateTimeDisplayManager.Current.ConvertToLocal(date);
    }

    /// <summary>
    /// zmiana daty i czasu względem formatu
    /// </summary>
    private void OnReadTimeFormatChanged(object sender, ReadTimeFormatEventArgs e)
    {
        // Raising the notification makes bindings call the LesenseDateTime getter again, so the
        // shown time follows the changed setting.
        RaisePropertyChanged(nameof(LesenseDateTime));
    }

    #endregion Privates methods
}
