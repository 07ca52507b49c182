/*
 * Drives a three-step pulse input choice (impulse type, then pulse constant, then accuracy)
 * against the entries in IPulseInputManager.ImpulsList and keeps Model in step with the current
 * choice. Each setter resets the steps after it and reloads their option lists: type leads to
 * LoadAvailableConstant, constant to LoadAvailableAccurancy, and accuracy to SetModel, which looks
 * up the matching list entry. An existing model is replayed through the same setters by
 * ReloadValues. Validation runs through IDataErrorInfo and the separate validator, with errors
 * recorded in the base class.
 */
using At.Application.Elf2Serwis.Enums;
using At.Application.Elf2Serwis.Languages;
using At.Application.Elf2Serwis.Manager.Interfaces;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using At.Application.Elf2Serwis.ViewModels;


namespace At.Application.Elf2Serwis.Panel.EntryImpuls
{
    public class EntryImpulsElementViewModel : ValidateViewModelBase, IDataErrorInfo
    {
        private byte? _selectedImpulsType = null;
        private string _selectedAccurancy;
        private string _selectedConstant;
        private PowerOfTen PowerOfTeen;
        private bool _modelHasError;
        private IPulseInputManager _pulseInputManager;
        private IEntryPulsInputModel _model;
        private bool _unknowConstant;

        private bool _checkError;

        private string _description = string.Empty;

        /// <summary>
        /// Raised from the Model setter whenever a different, non-null model is assigned.
        /// </summary>
        public event Action ModelChanged;

        public EntryImpulsElementViewModel(IEntryPulsInputModel model, IPulseInputManager pulseInputManager)
        {
            _pulseInputManager = pulseInputManager ?? throw new ArgumentNullException(nameof(pulseInputManager));
            Model = model;
            if (model != null)
            {
                ReloadValues(model);
            }
            else
            {
                SelectedConstant = null;
                SelectedAccurancy = null;
                SelectedImpulsType = null;
            }
            // Assigned again because ReloadValues can replace Model with a clone from SetModel;
            // this puts the caller's instance back.
            Model = model;
        }

        public bool CheckError
        {
            get { return _checkError; }
            set
            {
                if (value == _checkError)
                {
                    return;
                }

                _checkError = value;

                RaisePropertyChanged(nameof(CheckError));
            }
        }

        public IEntryPulsInputModel Model
        {
            get { return _model; }
            private set
            {
                // A null assignment is ignored, so the current model is kept.
                if (value == _model || value == null)
                {
                    return;
                }

                _model = value;
                ModelChanged?.Invoke();
            }
        }

        public byte? SelectedImpulsType
        {
            get { return _selectedImpulsType; }
            set
            {
                // Null is ignored here; ResetProperties clears the field directly instead.
                if (_selectedImpulsType == value || value == null)
                {
                    return;
                }

                _selectedImpulsType = value;
                // Any new type reloads the constants and clears the chosen constant and accuracy.
                LoadAvailableConstant();

                RaisePropertyChanged(nameof(SelectedImpulsType));
            }
        }
        public string SelectedAccurancy
        {
            get { return _selectedAccurancy; }
            set
            {
                if (value == _selectedAccurancy || value == null)
                {
                    return;
                }

                _selectedAccurancy = value;
                SetModel();
                RaisePropertyChanged(nameof(SelectedAccurancy));

            }
        }

        /// <summary>
        /// There is no equality check, so assigning the same constant again still reloads the
        /// accuracy list.
        /// </summary>
        public string SelectedConstant
        {
            get { return _selectedConstant; }
            set
            {
                if (value == null)
                {
                    return;
                }

                _selectedConstant = value;
                LoadAvailableAccurancy();
                RaisePropertyChanged(nameof(SelectedConstant));
            }
        }

        public bool UnknowConstant
        {
            get { return _unknowConstant; }
            set
            {
                if (value == _unknowConstant)
                {
                    return;
                }

                _unknowConstant = value;

                RaisePropertyChanged(nameof(UnknowConstant));
            }
        }

        /// <summary>
        /// Resolved once per instance from the current language; values above 1 are treated as the
        /// inactive choice by LoadAvailableConstant.
        /// </summary>
        public string[] AvailableImpulsType { get; } = new[] {
                   LanguageManager.Current.GetString($"Unit_mimpl", false),
                      LanguageManager.Current.GetString($"Unit_impKWh", false),
                    LanguageManager.Current.GetString($"impuls_off", false)
                };
        public string[] AvailableAccuracy { get; private set; }
        public string[] AvailableConstant { get; private set; }

        /// <summary>
        /// No object-level error is reported; all validation is done per property through the
        /// indexer.
        /// </summary>
        public string Error => null;

        public string this[string columnName]
        {
            get
            {
                // The previous error for this property is dropped first, so a fixed value clears
                // its message.
                RemoveError(columnName);

                string resoult = new EntryImpulseElementViewModelValidator(this).Validate(columnName);

                if (!string.IsNullOrEmpty(resoult))
                {
                    AddError(columnName, resoult);
                }

                return resoult;
            }
        }

        public void ResetProperties()
        {
            // Writing the fields directly gets past the setters' null guards;
            // LoadAvailableConstant then sees no type and sets AvailableConstant to null.
            _selectedImpulsType = null;
            LoadAvailableConstant();
            _selectedConstant = null;
            _selectedAccurancy = null;
            RaisePropertyChanged(nameof(SelectedImpulsType));
            RaisePropertyChanged(nameof(SelectedConstant));
            RaisePropertyChanged(nameof(SelectedAccurancy));
        }

        /// <summary>
        /// After 150 ms on a pool thread, accuracy is set to empty and back. The detour gets past
        /// the setter's equality check, so SetModel runs again and PropertyChanged is raised again.
        /// </summary>
        private void ResetUi()
        {
            Task.Factory.StartNew(() =>
           {
               Thread.Sleep(150);
               {
                   var tmpAccurance = SelectedAccurancy;
                   SelectedAccurancy = string.Empty;
                   SelectedAccurancy = tmpAccurance;
               }
           });
        }

        private void ReloadValues(IEntryPulsInputModel model)
        {
            _selectedAccurancy = string.Empty;
            _selectedConstant = string.Empty;
            SelectedImpulsType = null;
            // An inactive model selects the inactive type, which goes through
            // LoadAvailableConstant to SetInActivInpuls, so no constant or accuracy is restored.
            if (model.State == State.InActiv)
            {
                SelectedImpulsType = (byte)EntryImpulsType.InActiv;
                return;
            }

            // Order matters: the type must be set first so the constant list exists, and the
            // constant before the accuracy, because setting a constant clears the accuracy.
            SelectedImpulsType = (byte)model.Unit;

            SelectConstant(model);
            SelectedAccurancy = GetSelectedAccuracy(model.PowerOfTen);

            ResetUi();
        }

        private void SelectConstant(IEntryPulsInputModel model)
        {
            // A list entry matches when it has the same unit, power of ten, pulse divisor and
            // pulse weight; its Constant, as a trimmed string, becomes the selection.
            if (_pulseInputManager.ImpulsList.Any(s => s.Unit == model.Unit && s.PowerOfTen == model.PowerOfTen))
            {
                var elements = _pulseInputManager.ImpulsList.Where(s => s.Unit == model.Unit && s.PowerOfTen == model.PowerOfTen).ToList();

                if (elements.Any(impuls => impuls.PulseInput.PulseDivisor == model.PulseInput.PulseDivisor && impuls.PulseInput.PulseWeight == model.PulseInput.PulseWeight))
                {
                    SelectedConstant =
                        elements.Where(impuls => impuls.PulseInput.PulseDivisor == model.PulseInput.PulseDivisor && impuls.PulseInput.PulseWeight == model.PulseInput.PulseWeight)
                            .Select(s => s.PulseInput.Constant).First().ToString().Trim();
                }
                else
                {
                    // Set only after no constant was assigned, since assigning a constant runs
                    // LoadAvailableAccurancy, which resets this flag to false.
                    UnknowConstant = true;
                }
            }

            else
            {
                UnknowConstant = true;
            }
        }

        private string GetSelectedAccuracy(PowerOfTen powerOfTen)
        {


            // Only PowerOfTen is compared here, not the unit, and the first matching entry's
            // accuracy is used.
            if (_pulseInputManager.ImpulsList.Any(e => e.PowerOfTen == powerOfTen))
            {
                return _pulseInputManager.ImpulsList
                    .Where(s => s.PowerOfTen == powerOfTen)
                    .Select(s => s.PulseInput.Accuracy.ToString()).First();
                 
            }
            else
            {
                return string.Empty; ;
            }

        }

        private void SetModel()
        {
            if (_selectedConstant == null || string.IsNullOrEmpty(SelectedAccurancy))
            {
                return;
            }
            // A "." is swapped for the culture's decimal separator before parsing, e.g. "0.5"
            // becomes "0,5" under a comma culture and parses to 0.5.
            if (SelectedAccurancy == null || !decimal.TryParse(_selectedConstant.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator), NumberStyles.Any, CultureInfo.CurrentCulture, out decimal pulseConstant))
            {
                return;
            }

            // An entry must match unit, constant and accuracy all at once; when none does, Model
            // is left as it was.
            if (_pulseInputManager.ImpulsList.Any(p => ((byte)p.Unit == SelectedImpulsType.Value) && (decimal)p.PulseInput.Constant == pulseConstant && p.PulseInput.Accuracy == SelectedAccurancy))
            {

                Model = _pulseInputManager.ImpulsList.Where(p => ((byte)p.Unit == SelectedImpulsType.Value) && (decimal)p.PulseInput.Constant == pulseConstant && p.PulseInput.Accuracy == SelectedAccurancy).Select(p => p).First().Clone() as IEntryPulsInputModel;

                // State is set on the object returned by Clone, not on the list entry itself.
                if (Model.State == State.InActiv)
                {
                    Model.State = State.Activ;
                }
            }
        }

        private void LoadAvailableConstant()
        {
            Model = null;

            // Values above 1 mean the inactive choice; with a non-empty list this builds an
            // inactive model and skips the constant list.
            if (_selectedImpulsType > 1 && _pulseInputManager.ImpulsList.Any())
            {
                SetInActivInpuls();
                return;
            }

            SelectedAccurancy = string.Empty;
            SelectedConstant = string.Empty;

            // Reached with a value above 1 only when ImpulsList is empty.
            if (!_selectedImpulsType.HasValue || _selectedImpulsType > 1)
            {
                AvailableConstant = null;
            }
            else
            {
                // The constants are sorted as decimals before being turned into strings, so 10,
                // 2.5, 10 give "2.5", "10" rather than the text order "10", "2.5".
                var tmpList = _pulseInputManager.ImpulsList.Where(s => (byte)s.Unit == _selectedImpulsType.Value).Select(s => (decimal)s.PulseInput.Constant).Distinct().ToList();
                tmpList.Sort();

                AvailableConstant = tmpList.Select(c => c.ToString()).ToArray();
            }

            RaisePropertyChanged(nameof(AvailableConstant));
            RaisePropertyChanged(nameof(SelectedAccurancy));
        }

        private void SetInActivInpuls()
        {
            AvailableConstant = null;

            SelectedAccurancy = string.Empty;
            SelectedConstant = string.Empty;

            // The first list entry is only a template; its State is forced to InActiv.
            Model = _pulseInputManager.ImpulsList.First().Clone() as IEntryPulsInputModel;
            Model.State = State.InActiv;
        }

        private void LoadAvailableAccurancy()
        {
            Model = null;

            SelectedAccurancy = string.Empty;
            AvailableAccuracy = null;
            UnknowConstant = false;

            // An empty constant, as set during resets, does not parse, so AvailableAccuracy stays
            // null.
            if (decimal.TryParse(_selectedConstant.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator), NumberStyles.Any, CultureInfo.CurrentCulture, out decimal pulseConstant))
            {
                var tmpList = _pulseInputManager.ImpulsList.Where(s => (byte)s.Unit == _selectedImpulsType.Value && s.PulseInput.Constant == pulseConstant).Select(s => s.PulseInput.Accuracy).ToList();

                tmpList.Sort();
                AvailableAccuracy = tmpList.ToArray();
                RaisePropertyChanged(nameof(AvailableAccuracy));

                // A single accuracy is picked at once, which runs SetModel and can produce a model
                // without further input.
                if (AvailableAccuracy.Count() == 1)
                {
                    SelectedAccurancy = AvailableAccuracy.First();
                }
            }
        }
    }
}
