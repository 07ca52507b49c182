/*
 * Keeps a device's UTC clock ticking and formats it for display, adding the device's time shift
 * when local display is selected. Each instance starts a background loop that adds one second to
 * DeviceUTC every second. Each change raises PropertyChanged, so bound views refresh
 * DeviceTimeToDisplay. TimeShift is set from outside and drives the displayed time, the comparison
 * with the computer's zone and the tooltip text. Conversions that apply the shift read
 * TimeShift.Value, so the shift must be set before they get a non-null value.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.ComponentModel;
using At.Application.Elf2Serwis.Enums;
using At.Application.Elf2Serwis.Languages;

namespace At.Application.Elf2Serwis.Manager
{
  public class DateTimeDisplayManager : INotifyPropertyChanged
  {
    public event EventHandler<ReadTimeFormatEventArgs> ReadTimeFormatChanged;
    public event PropertyChangedEventHandler PropertyChanged;
    #region static

    private static DateTimeDisplayManager _current;
    public static DateTimeDisplayManager Current
    {
      get
      {
        // The instance is created on first access. Its constructor starts the ticking loop.
        return _current ?? (_current = new DateTimeDisplayManager());
      }
    }

    #endregion

    private ReadTimeFormat _selectedReadTimeFormat;
    public ReadTimeFormat SelectedReadTimeFormat
    {
      get
      {
        return _selectedReadTimeFormat;
      }
      set
      {
        // Only a real change notifies listeners: first through ReadTimeFormatChanged, then for the
        // two properties whose values depend on the format.
        if (_selectedReadTimeFormat != value)
        {
          _selectedReadTimeFormat = value;
          OnReadTimeDisplayChange(value);

          RaisePropertyChanged("DeviceTimeToDisplay");
          RaisePropertyChanged("ZoneEqualsSystem");
        }
      }
    }

    private DateTime? _deviceUTC;
    private readonly object _deviceUtcLock = new object();
    public DateTime? DeviceUTC
    {
      get
      {
        return _deviceUTC;
      }
      set
      {
        bool changed;
        lock (_deviceUtcLock)
        {
          changed = _deviceUTC != value;
          if (changed)
          {
            _deviceUTC = value;
          }
        }
        if (changed)
        {
          RaisePropertyChanged("DeviceUTC");
          RaisePropertyChanged("DeviceTimeToDisplay");
        }
      }
    }

    private TimeSpan? _timeShift;
    public TimeSpan? TimeShift
    {
      get
      {
        return _timeShift;
      }

      set
      {
        if (_timeShift != value)
        {
          _timeShift = value;
          RaisePropertyChanged("TimeShift");
          RaisePropertyChanged("DeviceTimeToDisplay");
          RaisePropertyChanged("ZoneEqualsSystem");
          RaisePropertyChanged("ToolTipMessage");
        }
      }
    }

    public string DeviceTimeToDisplay
    {
      get
      {
        var targetTime = _deviceUTC;

        // The shift applies only in Local mode with a known shift. For example, 10:00:00 UTC with
        // a +02:00 shift shows 12:00:00. A null DeviceUTC yields null text.
        if ((_timeShift != null) && (this.SelectedReadTimeFormat == ReadTimeFormat.Local))
        {
          targetTime = targetTime == null ? (DateTime?)null : (targetTime.Value.Add(_timeShift.Value));
        }

        return targetTime == null ? null : targetTime.Value.ToString("HH:mm:ss");
      }
    }

    public bool ZoneEqualsSystem
    {
      get
      {
        var result = true;

        // With no shift known, the zones count as equal.
        if (this.TimeShift != null)
        {
          if ( this.SelectedReadTimeFormat == ReadTimeFormat.UTC)
          {
            // In Utc mode the zones match only when the computer's standard offset is zero.
            // BaseUtcOffset ignores daylight saving.
            result = TimeZoneInfo.Local.BaseUtcOffset == new TimeSpan(0);
          }
          else
          {
            result = this.TimeShift.Value == TimeZoneInfo.Local.BaseUtcOffset;
          }
        }

        return result;
      }
    }

    public string ToolTipMessage
    {
      get
      {
        var minuteString = "";

        if ((TimeShift != null) )
        {
          // Quarter-hour minutes become a decimal fraction of the hour. For example, +05:30 gives
          // "+5,5h" and -03:45 gives "-3,75h", because Hours and Minutes share the sign. Other
          // minute values add no fraction.
          if ((TimeShift?.Minutes == 15) || (TimeShift?.Minutes == -15))
          {
            minuteString = ",25";
          }
          else if ((TimeShift?.Minutes == 30) || (TimeShift?.Minutes == -30))
          {
            minuteString = ",5";
          }
          else if ((TimeShift?.Minutes == 45) || (TimeShift?.Minutes == -45))
          {
            minuteString = ",75";
          }        
        }

        return LanguageManager.Current.GetString("ToolTip_TimeZoneDifferent1", false) + "\n" + LanguageManager.Current.GetString("ToolTip_TimeZoneDifferent2", false)
          + " " + (TimeShift?.Hours > 0 ? "+" : "") + TimeShift?.Hours + minuteString + "h"; ;
      }
    }
    public DateTimeDisplayManager()
    {
      // The loop never ends. It steps only while DeviceUTC is set, and it raises the same
      // notifications as the setter so the display refreshes each second.
      Task.Factory.StartNew(()=>
      {
        while (true)
        {
          var stepped = false;
          lock (_deviceUtcLock)
          {
            if (_deviceUTC != null)
            {
              _deviceUTC = _deviceUTC.Value.AddSeconds(1);
              stepped = true;
            }
          }
          if (stepped)
          {
            RaisePropertyChanged("DeviceUTC");
            RaisePropertyChanged("DeviceTimeToDisplay");
          }
          System.Threading.Thread.Sleep(1000);
        }
      });

    }

    public DateTime? ConvertToLocal(string date)
    {
      DateTime tempDateTime;
      // Text that cannot be parsed returns null instead of throwing. Parsing follows the current
      // culture.
      if(DateTime.TryParse(date,out tempDateTime))
      {
        return ConvertToLocal(tempDateTime);
      }
      return null;
    }

    public DateTime? ConvertToLocal(DateTime? date)
    {
      var result = date;
      if (date != null)
      {
        if(this.SelectedReadTimeFormat == ReadTimeFormat.Local)
        {
          // In Local mode a null TimeShift makes Value throw InvalidOperationException.
          result = date.Value.Add(this.TimeShift.Value);
        }
        else
        {
          result = date.Value;
        }
      }
      return result;
    }

    public DateTime? ConvertToUTC(DateTime? date)
    {
      var result = date;

      if (date != null)
      {
        // The shift is subtracted only in Local mode, where a non-null date needs TimeShift
        // set.
        if (this.SelectedReadTimeFormat == ReadTimeFormat.Local)
        {
          result = date.Value.Subtract(this.TimeShift.Value);
        }
      }

      return result;
    }

    public TimeSpan? ConvertToLocal(TimeSpan? time)
    {
      var result = time;
      if (time != null)
      {
        if (this.SelectedReadTimeFormat == ReadTimeFormat.Local)
        {
          result = time.Value.Add(this.TimeShift.Value);
        }
        else
        {
          // Utc mode returns the same tick count unchanged.
          result = new TimeSpan(time.Value.Ticks);
        }
      }
      return result;
    }

    public TimeSpan? ConvertToUTC(TimeSpan? time)
    {
      var result = time;

      if (time != null)
      {
        // Local mode removes the shift; Utc mode returns the same duration.
        if (this.SelectedReadTimeFormat == ReadTimeFormat.Local)
        {
          result = time.Value.Subtract(this.TimeShift.Value);
        }
        else
        {
          result = new TimeSpan(time.Value.Ticks);
        }
      }

      return result;
    }
    public void RaisePropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        // Bindings refresh only when the name matches the property name exactly.
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    private void OnReadTimeDisplayChange(ReadTimeFormat readTimeFormat)
    {
       ReadTimeFormatChanged?.Invoke(this, new ReadTimeFormatEventArgs()
       {
        ReadTimeFormat = readTimeFormat
       });
    }
  }
}
