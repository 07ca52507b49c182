/*
 * Shows the meter's firmware checksum, transmission byte counters and operating-time counters.
 * Three shared HeatMeterManager services report into it through ReadParameter events: two checksum
 * services both write Crc, and the received-byte service fills both byte counters and all three
 * time values. Accepting the panel only calls RefreshCrc, and values arrive later through the
 * handlers. Cleanup must run to detach the handlers from the shared services.
 */
using System;
using At.Application.Elf2Serwis.Controls.EditControls;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Elf2Serwis.Resources;
using At.Application.Elf2Serwis.Services;
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using AT.Protocols.Pt012018;
using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Panel.RefreshControl;

/// <summary>
/// All values live in the Frame model; each setter skips both storing and notifying when the value
/// is unchanged.
/// </summary>
public class TransmisionParametersViewModel : FrameViewModel<TransmisionParameterModel>
{
    #region Properites

    /// <inheritdoc />
    public override string Name { get; } = LanguageManager.Current.GetString(nameof(ResStrings.Control_TransmisionParamterControl_Header));

    /// <summary>
    ///     Wartość sumy kontrolnej funkcji
    /// </summary>
    public uint? Crc
    {
        // Both checksum handlers write here, so the value shown comes from whichever response
        // arrived last.
        get => Frame.Crc;
        set
        {
            if (value == Frame.Crc)
            {
                return;
            }

            Frame.Crc = value;
            RaisePropertyChanged(nameof(Crc));
        }
    }

    /// <summary>
    ///     Odebrano bajtów. Licznik bajtów odebrany od modułu komunikacji.
    /// </summary>
    public uint? ReceivedByteCount
    {
        get => Frame.ReceivedByteCount;
        private set
        {
            if (value == Frame.ReceivedByteCount)
            {
                return;
            }

            Frame.ReceivedByteCount = value;
            RaisePropertyChanged(nameof(ReceivedByteCount));
        }
    }

    /// <summary>
    ///     Wysłano bajtów. Licznik bajtów wysłany do modułu komunikacji.
    /// </summary>
    public uint? SentByteCount
    {
        get => Frame.SentByteCount;
        private set
        {
            if (value == Frame.SentByteCount)
            {
                return;
            }

            Frame.SentByteCount = value;
            RaisePropertyChanged(nameof(SentByteCount));
        }
    }

    /// <summary>
    ///     Licznik czasu pracy urządzenia
    /// </summary>
    public uint? WorkTime
    {
        get => Frame.WorkTime;
        private set
        {
            if (value == Frame.WorkTime)
            {
                return;
            }

            Frame.WorkTime = value;
            RaisePropertyChanged(nameof(WorkTime));
        }
    }

    /// <summary>
    ///     Czas pracy, w trakcie wykrytego błędu
    /// </summary>
    public uint? WorkTimeWithError
    {
        get => Frame.WorkTimeWithError;
        private set
        {
            if (value == Frame.WorkTimeWithError)
            {
                return;
            }

            Frame.WorkTimeWithError = value;
            RaisePropertyChanged(nameof(WorkTimeWithError));
        }
    }

    /// <summary>
    ///     Czas pracy poza normalnym (fizycznym) przepływem przez przetwornik objętości
    /// </summary>
    public uint? BeyondNormativeWorkTime
    {
        get => Frame.BeyondNormativeWorkTime;
        set
        {
            if (value == Frame.BeyondNormativeWorkTime)
            {
                return;
            }

            Frame.BeyondNormativeWorkTime = value;
            RaisePropertyChanged(nameof(BeyondNormativeWorkTime));
        }
    }

    #endregion Properites

    #region Konstruktor

    public TransmisionParametersViewModel()
    {
        // Remove-then-add on each service keeps a single subscription of this instance, and these
        // subscriptions keep it reachable from the shared services until Cleanup.
        HeatMeterManager.Current.CrcService.ReadParameter -= CrcService_ReadParameter;
        HeatMeterManager.Current.CrcService.ReadParameter += CrcService_ReadParameter;
        HeatMeterManager.Current.ReceivedByteService.ReadParameter -= ReceivedByteService_ReadParameter;
        HeatMeterManager.Current.ReceivedByteService.ReadParameter += ReceivedByteService_ReadParameter;
        HeatMeterManager.Current.Crc32Service.ReadParameter -= Crc32Service_ReadParameter;
        HeatMeterManager.Current.Crc32Service.ReadParameter += Crc32Service_ReadParameter;
    }

    /// <summary>
    ///     Obsługa parametru Crc Oprogramowania urządzenia 
    /// </summary>
    private void Crc32Service_ReadParameter(ResponseEventArgs responseEventArgs)
    {
        // Direct cast: an event argument of any other type from this service throws
        // InvalidCastException inside the handler.
        var eventArgs = (ProgramCrc32ReadEventArgs)responseEventArgs;

        // Crc changes only when the response reports NoError and carries no exception; otherwise
        // the previous value stays.
        if (eventArgs is { ErrorCode: ErrorCodes.NoError, Exception: null })
        {
            Crc = eventArgs.Crc;
        }
    }

    /// <summary>
    ///     Obsługa parametru ReceivedByteService
    /// </summary>
    private void ReceivedByteService_ReadParameter(ResponseEventArgs responseEventArgs)
    {
        // All five values are copied without checking an error code, so every counter is
        // overwritten from the response.
        var eventArgs = (ReceivedByteCountReadEventArgs)responseEventArgs;

        ReceivedByteCount = eventArgs.ReceivedByteCount;
        SentByteCount = eventArgs.SentByteCount;
        WorkTime = eventArgs.WorkTime;
        WorkTimeWithError = eventArgs.WorkTimeWithError;
        // The response's WorkTimeAbnormal value feeds BeyondNormativeWorkTime.
        BeyondNormativeWorkTime = eventArgs.WorkTimeAbnormal;
    }

    /// <summary>
    ///     Obsługa parametru CRCService
    /// </summary>
    private void CrcService_ReadParameter(ResponseEventArgs responseEventArgs)
    {
        var eventArgs = (ProgramCrcReadEventArgs)responseEventArgs;

        if (eventArgs is { ErrorCode: ErrorCodes.NoError, Exception: null })
        {
            Crc = (uint)eventArgs.Crc;
        }
    }

    #endregion Konstruktor

    #region Protected method

    /// <summary>
    ///     Obsługa odświeżenia ramki Parametry transmisji 
    /// </summary>
    protected override void OnAcceptCommand()
    {
        // Only the checksum refresh is requested here; the counters change only when
        // ReceivedByteService raises its event.
        try
        {
            HeatMeterManager.Current.RefreshCrc();
        }
        catch (Exception)
        {
        }
    }

    #endregion Protected method

    #region override method

    /// <inheritdoc />
    public override void Cleanup()
    {
        // Base cleanup runs first, and then the three services are detached.
        base.Cleanup();
        HeatMeterManager.Current.Crc32Service.ReadParameter -= Crc32Service_ReadParameter;
        HeatMeterManager.Current.CrcService.ReadParameter -= CrcService_ReadParameter;
        HeatMeterManager.Current.ReceivedByteService.ReadParameter -= ReceivedByteService_ReadParameter;


    }

    /// <inheritdoc />
    public override ParameterCloneable GetFrame() => new TransmisionParameterModel();

    #endregion
}
