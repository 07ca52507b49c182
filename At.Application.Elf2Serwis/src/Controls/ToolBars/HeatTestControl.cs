/*
 * Backs the heat test toolbar panel. HeatTestViewModel wraps one HeatTestModel and exposes its
 * four mode flags, volume delta, cycle count and two temperatures to WPF bindings. Each setter
 * writes straight into the model and raises IsValid, whose value the model computes. Switching a
 * mode flag clears the numeric inputs. The execute command hands the model to
 * HeatMeterManager.Current.EnterHeatTestMode on a background thread. HeatTestControl installs the
 * view model as its DataContext and disables itself while a frame editor is in edit mode.
 */
using System;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Input;
using At.Application.Elf2Serwis.Controls.EditControls;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager;
using At.Application.Elf2Serwis.Models.SideBarModel;
using At.Application.Model;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace At.Application.Elf2Serwis.Controls.ToolBars
{
    public class HeatTestViewModel : ViewModelBase
    {
        private decimal _supplyTemperatureMode;
        /// <summary>
        /// Every property reads and writes this one instance, and it is the same object that
        /// Execute passes to the heat meter manager.
        /// </summary>
        private HeatTestModel _model;

        public HeatTestViewModel()
        {
            _model = new HeatTestModel();
        }

        /// <summary>
        /// A mode flag setter ignores an unchanged value. Otherwise it stores the flag, clears the
        /// volume delta, cycles and temperatures through ResetValues, and raises IsValid so bound
        /// controls re-query the model.
        /// </summary>
        public bool EnterHeatTest
        {
            get { return _model.EnterHeatTest; }
            set
            {
                if (value.Equals(_model.EnterHeatTest))
                    return;
                _model.EnterHeatTest = value;
                ResetValues();
                RaisePropertyChanged(nameof(IsValid));
                RaisePropertyChanged(nameof(EnterHeatTest));
            }
        }

        public bool EnterHeatTestWithVolume
        {
            get { return _model.EnterHeatTestWithVolume; }
            set
            {
                if (value.Equals(_model.EnterHeatTestWithVolume))
                    return;
                _model.EnterHeatTestWithVolume = value;
                ResetValues();
                RaisePropertyChanged(nameof(IsValid));
                RaisePropertyChanged(nameof(EnterHeatTestWithVolume));
            }
        }

        public bool EnterTestTemperatureHeatTest
        {
            get { return _model.EnterTestTemperatureHeatTest; }
            set
            {
                if (value.Equals(_model.EnterTestTemperatureHeatTest))
                    return;
                _model.EnterTestTemperatureHeatTest = value;
                ResetValues();
                RaisePropertyChanged(nameof(IsValid));
                RaisePropertyChanged(nameof(EnterTestTemperatureHeatTest));
            }
        }

        public bool LeaveTestTemperatureHeatTest
        {
            get { return _model.LeaveTestTemperatureHeatTest; }
            set
            {
                if (value.Equals(_model.LeaveTestTemperatureHeatTest))
                    return;
                _model.LeaveTestTemperatureHeatTest = value;
                ResetValues();
                RaisePropertyChanged(nameof(IsValid));
                RaisePropertyChanged(nameof(LeaveTestTemperatureHeatTest));
            }
        }

        /// <summary>
        /// Null means no value has been entered; IsValid is raised on every change because validity
        /// is decided by the model.
        /// </summary>
        public byte? VolumeDelta
        {
            get { return _model.VolumeDelta; }
            set
            {
                if (value == _model.VolumeDelta)
                    return;
                _model.VolumeDelta = value;
                RaisePropertyChanged(nameof(IsValid));
                RaisePropertyChanged(nameof(VolumeDelta));
            }
        }

        public byte? Cycles
        {
            get { return _model.Cycles; }
            set
            {
                if (value == _model.Cycles)
                    return;
                _model.Cycles = value;
                RaisePropertyChanged(nameof(IsValid));
                RaisePropertyChanged(nameof(Cycles));
            }
        }

        /// <summary>
        /// Exposed in degrees but stored in the model as hundredths in a ushort: setting 45.5
        /// stores 4550, and reading 4550 gives back 45.5.
        /// </summary>
        public decimal? SupplyTemperature
        {
            get
            {
                var temperature = _model.SupplyTemperature;
                return temperature == null ? null : temperature / 100m;
            }
            set
            {
                const int mode = 100;
                // This compares against the scaled getter, so entering 45.50 when 45.5 is stored
                // changes nothing.
                if (value.Equals(SupplyTemperature))
                    return;
                // The decimal-to-ushort conversion truncates digits past the second decimal, so
                // 45.678 is stored as 4567. It throws OverflowException when the scaled value
                // falls outside the ushort range, for example -1 or 700.
                _model.SupplyTemperature = value == null ? (ushort?) null : (ushort) (value * mode);
                RaisePropertyChanged(nameof(IsValid));
                RaisePropertyChanged(nameof(SupplyTemperature));
            }
        }

        /// <summary>
        /// Uses the same hundredths scaling, equality check and conversion limits as
        /// SupplyTemperature.
        /// </summary>
        public decimal? ReturnTemperature
        {
            get
            {
                var temperature = _model.ReturnTemperature;
                return temperature == null ? null : temperature / 100m;
            }
            set
            {
                const int mode = 100;
                if (value.Equals(ReturnTemperature))
                    return;
                _model.ReturnTemperature = value == null ? (ushort?) null : (ushort) (value * mode);
                RaisePropertyChanged(nameof(IsValid));
                RaisePropertyChanged(nameof(ReturnTemperature));
            }
        }

        public bool IsValid
        {
            get { return _model.IsValid; }
        }

        /// <summary>
        /// A new RelayCommand is built on each get and has no CanExecute, so the command never
        /// disables its button; validity is checked only inside Execute.
        /// </summary>
        public ICommand ExecuteCommand
        {
            get { return new RelayCommand(Execute); }
        }


        /// <summary>
        /// The work runs on a new thread, so EnterHeatTestMode does not block the UI thread. If the
        /// model is invalid, the thread exits without doing anything.
        /// </summary>
        private void Execute()
        {
            new Thread(() =>
            {
                if (_model.IsValid)
                {
                    HeatMeterManager.Current.EnterHeatTestMode(_model);
                }
            }).Start();
        }

        /// <summary>
        /// The model fields are cleared directly, except Cycles, which goes through its setter and
        /// so also raises IsValid. The notifications that follow refresh all four bindings.
        /// </summary>
        private void ResetValues()
        {
            _model.VolumeDelta = null;
            Cycles = null;
            _model.SupplyTemperature = null;
            _model.ReturnTemperature = null;
            RaisePropertyChanged(nameof(VolumeDelta));
            RaisePropertyChanged(nameof(Cycles));
            RaisePropertyChanged(nameof(SupplyTemperature));
            RaisePropertyChanged(nameof(ReturnTemperature));
        }
    }


    public partial class HeatTestControl : SubContent
    {
        /// <summary>
        /// Localized once, when the control is created.
        /// </summary>
        public override string Title { get; } = LanguageManager.Current.GetString("Label_HeatTestMode");

        public HeatTestViewModel ViewModel
        {
            get { return (HeatTestViewModel) DataContext; }
            set { DataContext = value; }
        }

        /// <summary>
        /// The view model is assigned before InitializeComponent, so bindings created by the markup
        /// already find their DataContext. Removing the handler before adding it prevents a double
        /// subscription.
        /// </summary>
        public HeatTestControl()
        {
            ViewModel = new HeatTestViewModel();

            InitializeComponent();
            FrameEditControl.IsEditModeChange -= FrameEditControl_IsEditModeChange;
            FrameEditControl.IsEditModeChange += FrameEditControl_IsEditModeChange;
        }

        /// <summary>
        /// Detaching here stops IsEditModeChange from calling into a disposed control.
        /// </summary>
        protected override void OnDispose()
        {
            FrameEditControl.IsEditModeChange -= FrameEditControl_IsEditModeChange;
        }

        private void FrameEditControl_IsEditModeChange(FrameEditControl frameeditcontrol, bool iseditmode)
        {
            IsEnabled = !iseditmode;
        }
    }
}
