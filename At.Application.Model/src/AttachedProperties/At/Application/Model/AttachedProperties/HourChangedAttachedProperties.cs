/*
 * Drives the hour and minute lists inside a RadClock template for a Grid whose attached bool is
 * set to true. When the grid loads, C_Initialized finds the clock, the two ListViews and, in
 * time-picker mode, the Accept and Denide buttons of the owning RadDateTimePicker. A pick in
 * either list is combined with the last value from the other list into the clock's SelectedTime,
 * and picker selection changes reselect the matching items. The fields hold this state between
 * handlers, so C_Initialized must run before the other handlers use _clock.
 */
using At.Application.Model.Extensions;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace At.Application.Model.AttachedProperties.At.Application.Model.AttachedProperties
{
    /// <summary>
    /// Właściwość dołączona obsługująca wybór godziny i minut w RadClock
    /// </summary>
   public class HourChangedAttachedProperties : BaseAttachedPropertis<HourChangedAttachedProperties, bool >
    {
        #region Prywatne pola składowe

        /// <summary>
        /// Lista z wyobrażeniem godzin
        /// </summary>
        private System.Windows.Controls.ListView _houersList;

        /// <summary>
        /// Lista z wyobrażeniem minut
        /// </summary>
        private System.Windows.Controls.ListView _minutesList;

        /// <summary>
        /// Kontrolka clock
        /// </summary>
        private RadClock _clock;

        /// <summary>
        /// While true, SelectHour paints the matching items with Info2Brush and picker selection
        /// changes are ignored; the flag is cleared after the first load and set again when the
        /// picker's selection is emptied.
        /// </summary>
        private bool _isFirstLoad=true;

        /// <summary>
        /// Last minute and hour picked in the lists; each list handler combines its new value with
        /// the other, so picking hour 9 while 45 is stored gives 09:45:00.
        /// </summary>
        private int _minutes;

        private int _houers;

        /// <summary>
        /// Picker time captured on load in time-picker mode and restored by Cancel.
        /// </summary>
        private  TimeSpan? _oldDate;
        #endregion

        #region Inline

        /// <summary>
        /// Evenet zachodzący przy zmianie właściwości
        /// </summary>
        public override void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only a Grid is handled and other targets ignore the value; detaching before
            // attaching keeps a single Loaded handler per grid.
            var g = d as Grid;
            if(g != null)
            {
                g.Loaded -= C_Initialized;
                if ((bool)e.NewValue)
                    g.Loaded += C_Initialized;
            }
        }

        /// <summary>
        /// Event rejestrujący dane z rada data time
        /// </summary>
        private void C_Initialized(object sender, EventArgs e)
        {
            var g = sender as Grid;
            // The grid is expected to sit in the RadClock's template, so its TemplatedParent is
            // cast directly and a parent of another type throws.
            _clock = (RadClock)g.TemplatedParent;
            
            // The first ListView found is taken as the hour list and the second as the minute
            // list; with fewer than two, the indexing fails.
            var listViews = g.GetVisualChild<System.Windows.Controls.ListView>(true);
            _houersList = listViews[0];
            _minutesList = listViews[1];
            _houersList.SelectionChanged -= Houers_SelectionHourChanged;
            _houersList.SelectionChanged += Houers_SelectionHourChanged;

            _minutesList.SelectionChanged -= Minutes_SelectionChanged;
            _minutesList.SelectionChanged += Minutes_SelectionChanged;
            // Without an owning RadDateTimePicker, no buttons are wired, no picker event is
            // tracked and _isFirstLoad stays true.
            var p = _clock.TemplatedParent as RadDateTimePicker;
          if(p != null)
          {
              if (p.InputMode == InputMode.TimePicker)
              {
                  _oldDate = p.SelectedTime;
                  // In time-picker mode every RadButton in the grid is made visible, and the ones
                  // named Denide and Accept get the Cancel and Accept commands.
                  var buttons =g.GetVisualChild<RadButton>(true);
                  foreach(var b in buttons)
                  {
                      b.Visibility = Visibility.Visible;
                      if(b.Name =="Denide")
                      {
                          b.Command = new ActionCommand(Cancel);
                      }
                      if (b.Name == "Accept")
                      {
                          b.Command = new ActionCommand(Accept);
                      }
                  }
              }
          }
            if(p != null)
            {
                p.SelectionChanged -= RadDateTimePicker_SelectionChanged;
                p.SelectionChanged += RadDateTimePicker_SelectionChanged;
            // An existing picker time is pushed into the lists while _isFirstLoad is still true,
            // so the matching items also get the highlight brush before the flag is cleared.
            if(p!=null)
                if(p.SelectedTime.HasValue)
                {
                    int hour = p.SelectedTime.Value.Hours;
                    int minutes = p.SelectedTime.Value.Minutes;
                    SelectHour(hour, minutes);
                    _isFirstLoad = false;
                    return;
            }
                _isFirstLoad = false;
            }
        }

        /// <summary>
        /// Metoda akceptuje wybrane dacta i zamaykna pole data time
        /// </summary>
        private void Accept()
        {
            RadDateTimePicker timePicker = (RadDateTimePicker)_clock.TemplatedParent;
            timePicker.IsDropDownOpen = false;
        }

        /// <summary>
        /// Metoda odrzuca zmiany i zmyka pole data time
        /// </summary>
        private void Cancel()
        {
            // Restores the time captured on load, then closes the drop-down; the clock's
            // TemplatedParent must be the RadDateTimePicker, or the cast throws.
            _clock.SelectedTime = _oldDate;
            RadDateTimePicker timePicker = (RadDateTimePicker)_clock.TemplatedParent;
            timePicker.IsDropDownOpen = false;
        }

        /// <summary>
        /// Metoda zaznacza na listach podaną godzinę i minuty
        /// </summary>
        /// <param name="hour">godzina</param>
        /// <param name="minutes">minuty</param>
        private void SelectHour(int hour,  int minutes)
        {
            if(_houersList!=null)
            {
                foreach (var item in _houersList.Items)
                {
                    // Item contents must be integer text and the items must be ListViewItem
                    // objects, or the parse or cast throws; every item equal to the value is
                    // selected.
                    if (int.Parse(((ListViewItem)item).Content.ToString()) == hour)
                    {
                        ((ListViewItem)item).IsSelected = true;
                        if (_isFirstLoad)
                        {
                            ((ListViewItem) item).Background =
                                (SolidColorBrush) System.Windows.Application.Current.FindResource("Info2Brush");
                        }
                    }
                }
            }
          
            if(_minutesList!=null)
            {
                foreach (var item in _minutesList.Items)
                {
                    if (int.Parse(((ListViewItem)item).Content.ToString()) == minutes)
                    {
                        ((ListViewItem)item).IsSelected = true;
                        if (_isFirstLoad)
                        {
                            ((ListViewItem) item).Background =
                                (SolidColorBrush) System.Windows.Application.Current.FindResource("Info2Brush");
                        }

                    }

                }
            }

        }
        /// <summary>
        /// Event aktywny przy zmianie selekcji w RadlDateTimePicker
        /// Odczytuje z kontrolki godzinę i ją zaznacza
        /// </summary>
        private void RadDateTimePicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
          

                // A first item that is not a DateTime yields null and is skipped; updates are also
                // skipped during the first load.
                var date = e.AddedItems[0] as DateTime?;
                if (date != null && (date != null && date.HasValue) && !_isFirstLoad)
                {
                    int hour = date.Value.Hour;
                    int minutes = date.Value.Minute;
                    SelectHour(hour, minutes);
                }
            }
            else
            { this._isFirstLoad = true;
                // An empty addition means the picker was cleared: the flag is set so the next time
                // shown is highlighted again, and both lists lose their selection and background.
                if (_minutesList != null)
                {
                    foreach (ListViewItem item in _minutesList.Items)
                    {
                        item.IsSelected = false;
                        item.Background = new SolidColorBrush(Colors.Transparent);
                    }
                }
                if(_houersList != null)
                {
                    foreach (ListViewItem item in _houersList.Items)
                    {
                        item.IsSelected = false;
                        item.Background = new SolidColorBrush(Colors.Transparent);
                    }
                }
            }
        }

        private void Minutes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                ListViewItem selectedLabelSender = (ListViewItem)e.AddedItems[0];

                if (_clock.SelectedItem == null)
                {
                    _clock.SelectedTime = new TimeSpan();
                }

                _minutes = int.Parse(selectedLabelSender.Content.ToString());

                // Hours and minutes picked earlier stay in the fields, so minutes 15 after hour 8
                // gives 08:15:00; before any hour is picked, the hour part is 0.
                _clock.SelectedTime = new TimeSpan(_houers, _minutes, 0);
            }
        }

        private void Houers_SelectionHourChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                ListViewItem selectedLabelSender = (ListViewItem)e.AddedItems[0];

                if (_clock.SelectedItem == null)
                {
                    _clock.SelectedTime = new TimeSpan();
                }

                _houers = int.Parse(selectedLabelSender.Content.ToString());

                _clock.SelectedTime = new TimeSpan(_houers, _minutes, 0);
            }
        }

        #endregion




    }
}
