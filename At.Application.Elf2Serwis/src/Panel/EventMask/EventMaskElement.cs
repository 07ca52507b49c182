/*
 * Holds one event as a bindable row: an id, a code and a short name that serves both as the
 * translation key and as the flag name to match. The two Check methods set the row's selections by
 * looking for that short name among the names in an EventFlags value's text. The setters raise
 * PropertyChanged only when the value really changes.
 */
using AT.Protocols.Pt012018.Enums;
using At.Application.Elf2Serwis.Languages;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace At.Application.Elf2Serwis.Panel.EventMask
{
    public class EventMaskElement : INotifyPropertyChanged
    {
        public int Id { get; private set; }

        /// <summary>
        /// Looked up on every read, so it follows the current language, but no change notification
        /// is ever raised for it.
        /// </summary>
        public string Name => LanguageManager.Current.GetString(shortName, false);

        public int EventCode { get; private set; }

        private bool _lcdSelected;
        public bool LcdSelected
        {
            get => _lcdSelected;
            set
            {
                // Returning early on an equal value keeps bindings from being notified of
                // non-changes.
                if (value == _lcdSelected)
                    return;
                _lcdSelected = value;
                OnPropertyChanged(nameof(LcdSelected));
            }
        }

        private bool _counterSelected;
        public bool CounterSelected
        {
            get => _counterSelected;
            set
            {
                if (value == _counterSelected)
                    return;
                _counterSelected = value;
                OnPropertyChanged(nameof(CounterSelected));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private string shortName;

        /// <summary>
        /// An exact, case-sensitive match of the short name against the fixed list.
        /// </summary>
        public bool IsEditable => !InactivList.Contains(shortName);
        private string[] InactivList = new string[]
        {
            "FlowMeterDamaged",
            "ReturnTemperatureError",
            "SupplyTemperatureError",
            "TemperatureDifferenceError",
            "TooLowTemperatureDifference"
        };

        public EventMaskElement(int id, string name, int eventCode)
        {
            this.Id = id;
            this.shortName = name;
            this.EventCode = eventCode;
        }

        public void CheckLcdEvents(EventFlags lcdErrorMask)
        {
            // A combined value prints as names joined by ", ", for example "FlowMeterDamaged,
            // SupplyTemperatureError". Splitting and trimming yields exact names, so that element
            // becomes selected. An unnamed value prints as a number and leaves the selection
            // false.
            List<string> errorMaskList = lcdErrorMask.ToString().Split(',').Select(s => s.Trim()).ToList();

            LcdSelected = errorMaskList.Contains(shortName);
        }

        public void CheckCounterAndConfigEvents(EventFlags workTimeWithErrorMask)
        {
            // The same name matching as the LCD check; it goes through the setter so bound views
            // update.
            List<string> errorMaskList = workTimeWithErrorMask.ToString().Split(',').Select(s => s.Trim()).ToList();

            CounterSelected = errorMaskList.Contains(shortName);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
