/*
 * Edits the meter's four pulse inputs. A read reply from EntryImpulsService is turned into four
 * input models stored in Frame. These are then rebuilt as four element view models for editing and
 * as four unit summaries passed through SetUnits. Accepting copies the edited models back into
 * Frame and writes it through HeatMeterManager.SetEntryImpulsModel, and the unit summaries are
 * refreshed only when the write succeeds. Cancel rebuilds the element view models from Frame,
 * which drops any edits not yet accepted.
 */
using System;
using System.Linq;
using At.Application.Elf2Serwis.Enums;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Manager.Interfaces;
using At.Application.Elf2Serwis.Models;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Elf2Serwis.ViewModels;
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Enums;
using Elf2.Core.EventArgs;
using At.Application.Model.Controls;

namespace At.Application.Elf2Serwis.Panel.EntryImpuls
{
    /// <summary>
    /// The entry-impulses frame: shows the four pulse inputs read from the meter, writes the edited
    /// ones through HeatMeterManager.SetEntryImpulsModel and tells the other panels the inputs' units.
    /// </summary>
    public class EntryImpulsViewMoel : FrameEditViewModel<EntryImpulsModel>, IEntryImpulsInfoViewModel
    {
        private readonly IPulseInputManager _pulseInputManager;
        private EntryImpulsElementInfo _impulsOne, _impulsTwo, _impulsThree, _impulsFour;
        private EntryImpulsElementViewModel _entryOne, _entryTwo, _entryThree, _entryFour;

        public EntryImpulsViewMoel()
        {
            _pulseInputManager = PulseInputManager.Current;
            // Builds element view models over null inputs, so EntryOne to EntryFour are set before
            // the first read arrives.
            SetElements(null, null, null, null);
            HeatMeterManager.Current.EntryImpulsService.ReadParameter -= EntryImpulsService_ReadParameter;
            HeatMeterManager.Current.EntryImpulsService.ReadParameter += EntryImpulsService_ReadParameter;
        }

        public override string Name { get; } = LanguageManager.Current.GetString("Control_EntryImpulsControl_Header");

        public EntryImpulsElementViewModel EntryOne { get => _entryOne; private set { _entryOne = value; RaisePropertyChanged(); } }
        public EntryImpulsElementViewModel EntryTwo { get => _entryTwo; private set { _entryTwo = value; RaisePropertyChanged(); } }
        public EntryImpulsElementViewModel EntryThree { get => _entryThree; private set { _entryThree = value; RaisePropertyChanged(); } }
        public EntryImpulsElementViewModel EntryFour { get => _entryFour; private set { _entryFour = value; RaisePropertyChanged(); } }

        public EntryImpulsElementInfo ImpulsOne { get => _impulsOne; private set { _impulsOne = value; RaisePropertyChanged(); } }
        public EntryImpulsElementInfo ImpulsTwo { get => _impulsTwo; private set { _impulsTwo = value; RaisePropertyChanged(); } }
        public EntryImpulsElementInfo ImpulsThree { get => _impulsThree; private set { _impulsThree = value; RaisePropertyChanged(); } }
        public EntryImpulsElementInfo ImpulsFour { get => _impulsFour; private set { _impulsFour = value; RaisePropertyChanged(); } }

        public void SetUnits(EntryImpulsElementInfo impulsOne, EntryImpulsElementInfo impulsTwo, EntryImpulsElementInfo impulsThree, EntryImpulsElementInfo impulsFour)
        {
            ImpulsOne = impulsOne;
            ImpulsTwo = impulsTwo;
            ImpulsThree = impulsThree;
            ImpulsFour = impulsFour;
        }

        public override ParameterCloneable GetFrame()
        {
            return new EntryImpulsModel();
        }

        public override void Cleanup()
        {
            // Unsubscribes so that the shared service stops calling a view model that has been
            // cleaned up.
            HeatMeterManager.Current.EntryImpulsService.ReadParameter -= EntryImpulsService_ReadParameter;
            base.Cleanup();
        }

        protected override bool OnCanAcceptCommand()
        {
            // Accept is allowed only when all four inputs have a model.
            return EntryOne.Model != null && EntryTwo.Model != null && EntryThree.Model != null && EntryFour.Model != null;
        }

        protected override void OnAcceptCommand()
        {
            Frame.ImpulsOne = EntryOne.Model;
            Frame.ImpulsTwo = EntryTwo.Model;
            Frame.ImpulsThree = EntryThree.Model;
            Frame.ImpulsFour = EntryFour.Model;
            // The result of the write arrives in EntryImpulsViewMoel_Completed, which updates the
            // units only on success.
            HeatMeterManager.Current.SetEntryImpulsModel(Frame).Completed += EntryImpulsViewMoel_Completed;
        }

        protected override void OnCancelCommand()
        {
            // Frame holds the inputs from the last read or from the last Accept, so this discards
            // any edits made since then.
            SetElements(Frame.ImpulsOne, Frame.ImpulsTwo, Frame.ImpulsThree, Frame.ImpulsFour);
        }

        private void EntryImpulsViewMoel_Completed(ResponseEventArgs e)
        {
            // On an error code the alert shows the localized error and the units are left as they
            // were.
            if (e.ErrorCode != AT.Protocols.Pt012018.ErrorCodes.NoError)
            {
                DialogManager.Current.OnShowAlert(LanguageManager.String(e.ErrorCode), LanguageManager.String("Warning"));
                return;
            }
            SetUnits(GetInfo(Frame.ImpulsOne), GetInfo(Frame.ImpulsTwo), GetInfo(Frame.ImpulsThree), GetInfo(Frame.ImpulsFour));
            DialogManager.Current.OnShowMessage(LanguageManager.Current.GetString("Message_SucessTitleMessage"), LanguageManager.Current.GetString("Message_SucessTitle"));
        }

        private void EntryImpulsService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            // Replies of other types and replies with an error are ignored, which leaves Frame and
            // the view unchanged.
            if (!(responseEventArgs is PulseInputConfigurationReadEventArgs e) || e.ErrorCode != AT.Protocols.Pt012018.ErrorCodes.NoError)
                return;

            Frame.ImpulsOne = GetModel(e.PulseInput1);
            Frame.ImpulsTwo = GetModel(e.PulseInput2);
            Frame.ImpulsThree = GetModel(e.PulseInput3);
            Frame.ImpulsFour = GetModel(e.PulseInput4);
            // The element view models are rebuilt on the UI thread because they raise property
            // changes for the view. SetUnits below runs on the calling thread.
            UiHelpers.Invoke(new Action(() => SetElements(Frame.ImpulsOne, Frame.ImpulsTwo, Frame.ImpulsThree, Frame.ImpulsFour)), true);
            SetUnits(GetInfo(Frame.ImpulsOne), GetInfo(Frame.ImpulsTwo), GetInfo(Frame.ImpulsThree), GetInfo(Frame.ImpulsFour));
        }

        private void SetElements(IEntryPulsInputModel one, IEntryPulsInputModel two, IEntryPulsInputModel three, IEntryPulsInputModel four)
        {
            EntryOne = new EntryImpulsElementViewModel(one, _pulseInputManager);
            EntryTwo = new EntryImpulsElementViewModel(two, _pulseInputManager);
            EntryThree = new EntryImpulsElementViewModel(three, _pulseInputManager);
            EntryFour = new EntryImpulsElementViewModel(four, _pulseInputManager);
        }

        /// <summary>
        /// A read configuration as the pulse-type byte of ImpulsType.dat holds it: bit 7 state, bit 6 unit,
        /// bits 0-5 the power of ten; the constant and accuracy are those of the matching listed type.
        /// </summary>
        private IEntryPulsInputModel GetModel(PulseInputConfiguration configuration)
        {
            // Example: an active input with Unit 1 and PowerOfTen 3 gives 0x80 | 0x40 | 0x03 =
            // 0xC3 (195). The mask keeps the power of ten within bits 0-5.
            var pulsType = (uint)((configuration.InputState ? 0x80 : 0) | ((byte)configuration.Unit << 6) | ((byte)configuration.PowerOfTen & 0x3F));
            // The match ignores bit 7 (the state), so an inactive input still finds the listed
            // type with the same unit, power, divisor and weight. With no match, Constant is 0 and
            // Accuracy is null.
            var listed = _pulseInputManager.ImpulsList.FirstOrDefault(p => p.PulseInput.PulseDivisor == configuration.PulseDivisor
                && p.PulseInput.PulseWeight == configuration.PulseWeight && (p.PulseInput.PulsType & 0x7F) == (pulsType & 0x7F));
            var component = new PulseInputComponent
            {
                PulsType = pulsType,
                PulseDivisor = configuration.PulseDivisor,
                PulseWeight = configuration.PulseWeight,
                Constant = listed?.PulseInput.Constant ?? 0,
                Accuracy = listed?.PulseInput.Accuracy
            };
            // State mirrors bit 7 of PulsType.
            return new EntryPulsInputModel(component) { State = configuration.InputState ? State.Activ : State.InActiv };
        }

        private static EntryImpulsElementInfo GetInfo(IEntryPulsInputModel model)
        {
            // A null input gives a null summary rather than an exception.
            return model == null ? null : new EntryImpulsElementInfo(model.Unit, model.State, model.PowerOfTen, model.PulseInput.Constant);
        }
    }
}
