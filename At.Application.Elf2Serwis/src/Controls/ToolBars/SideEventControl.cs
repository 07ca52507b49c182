/*
 * Implements the event panel, whose view model resets event details on the meter.
 * SideEventControlViewModel enables its accept command only while the ResetEventDetails option is
 * checked and the user holds the ResetEventDetails permission. Accepting first checks the device.
 * If it does not respond, an alert is shown; if it has changed, the user must confirm. Only then
 * is the reset requested, and the result is reported through a one-shot handler on the reset
 * service's ReadParameter event.
 */
using At.Application.Elf2Serwis.Controls.EditControls;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models.FrameEditModels;
using At.Application.Elf2Serwis.ViewModels.FramEdit;
using System;
using System.Windows;
using AT.Protocols.Pt012018;
using At.Application.Model;
using Elf2.Core.EventArgs;
using GalaSoft.MvvmLight.Command;
using At.Application.Elf2Serwis.Enums;

namespace At.Application.Elf2Serwis.Controls.ToolBars
{
    internal class SideEventControlViewModel : FrameViewModel
    {
        public bool _resetEventFlags;
        public bool _resetEventDetails;

        /// <summary>
        /// Setting the flag re-evaluates the accept command, so the button follows the checkbox
        /// even when the value is unchanged.
        /// </summary>
        public bool ResetEventDetails
        {
            get => _resetEventDetails;
            set
            {
                _resetEventDetails = value;
                AcceptCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// No frame backs this view model, so its name is empty and GetFrame returns null.
        /// </summary>
        public override string Name => String.Empty;

        public override ParameterCloneable GetFrame()
        {
            return null;
        }

        protected override bool OnCanAcceptCommand() =>
            PermissionManager.Current.HasPermission(Permission.ResetEventDetails) && ResetEventDetails;

        protected override void OnAcceptCommand()
        {
            // Removing before adding leaves a single subscription even if accept is pressed
            // several times.
            Action acceptAction = () =>
            {
                HeatMeterManager.Current.ResetEventDetailsService.ReadParameter -= ResetEventDetailsService_ReadParameter;
                HeatMeterManager.Current.ResetEventDetailsService.ReadParameter += ResetEventDetailsService_ReadParameter;
                HeatMeterManager.Current.ResetEventDetails();
            };

            RunCommand(acceptAction);
        }

        private void ResetEventDetailsService_ReadParameter(ResponseEventArgs responseEventArgs)
        {
            // The handler detaches itself first, so each reset request produces one message.
            HeatMeterManager.Current.ResetEventDetailsService.ReadParameter -= ResetEventDetailsService_ReadParameter;

            if (responseEventArgs.ErrorCode == ErrorCodes.OK)
            {
                DialogManager.Current.OnShowMessage(String.Empty, LanguageManager.String("Message_SucessTitleMessage"));
            }
            else
            {
                // Any code other than OK is shown as its localized text under a Warning title.
                DialogManager.Current.OnShowMessage(LanguageManager.String(responseEventArgs.ErrorCode),
                    LanguageManager.String("Warning"));
            }
        }

        private void RunCommand(Action acceptAction)
        {
            // The Completed callback reports whether the check succeeded and whether the device
            // has changed. These lead to three outcomes: alert and stop, ask the user, or run the
            // action.
            HeatMeterManager.Current.CheckDevice().Completed += (checkDeviceOperation, isDeviceChanged) =>
            {
                if (!checkDeviceOperation.IsSuccessful)
                {
                    DialogManager.Current.OnShowAlert(LanguageManager.String("HeatMeterNotRespond"),
                        LanguageManager.String("Warning"));
                    return;
                }

                if (isDeviceChanged)
                {
                    // Only a Yes answer runs the action; No drops it silently.
                    DialogManager.Current.OnShowQuestion(LanguageManager.String("DeviceChengedQuestionToContinue"),
                        LanguageManager.String("Warning"), new[] {MessageBoxResult.Yes, MessageBoxResult.No},
                        result =>
                        {
                            if (result == MessageBoxResult.Yes)
                            {
                                acceptAction?.Invoke();
                            }
                        });
                    return;
                }

                acceptAction?.Invoke();
            };
        }
    }
    
    internal partial class SideEventControl : SubContent
    {
        public override string Title => LanguageManager.String("Event_SideEventControl_Header");

        public SideEventControl()
        {
            InitializeComponent();
            Name = nameof(SideEventControl);
        }

        /// <summary>
        /// The control subscribes to nothing, so disposal has nothing to release.
        /// </summary>
        protected override void OnDispose()
        {
        }
    }
}
