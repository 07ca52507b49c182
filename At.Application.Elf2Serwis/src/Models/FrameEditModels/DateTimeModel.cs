/*
 * Holds an editable device date, time, time zone and automatic time-shift setting.
 * ShuldDataTimeBeSave compares the model with another one to decide whether a write is needed.
 * Clone rounds the time down to whole minutes.
 */
using System;

namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    public class DateTimeModel : ParameterCloneable
    {
        public DateTime? Date { get; set; }
        public TimeSpan? Time { get; set; }
        public sbyte TimeZone { get; set; }
        public bool AutomaticTimeShiftOn { get; set; }

        /// <summary>
        /// Returns false when there is nothing to compare or when this model lacks a date or time.
        /// Otherwise it returns true if any of the four fields differ. For example, the same date
        /// and time with TimeZone 1 versus 2 gives true.
        /// </summary>
        public bool ShuldDataTimeBeSave(DateTimeModel otherModel)
        {
            if (otherModel == null)
                return false;

            if (Date == null || Time == null)
                return false;

            if (Date != otherModel.Date)
                return true;

            if (Time != otherModel.Time)
                return true;

            if (TimeZone != otherModel.TimeZone)
                return true;

            if (AutomaticTimeShiftOn != otherModel.AutomaticTimeShiftOn)
                return true;

            return false;
        }

        /// <summary>
        /// MemberwiseClone already copies Date and the null case for Time; the branches below
        /// matter only for replacing Time.
        /// </summary>
        public override ParameterCloneable Clone()
        {
            var clone = (DateTimeModel)MemberwiseClone();
            if (Date != null)
            {
                clone.Date = Date;
            } else
            {
                clone.Date = null;
            }

            if (Time != null)
            {
                // Keeps only the hour and minute parts. For example, 13:45:30 becomes 13:45:00,
                // and a span of 1 day 02:30 becomes 02:30 because Hours excludes whole days.
                var temp = new TimeSpan(Time.Value.Hours, Time.Value.Minutes, 0);
                clone.Time = temp;
            }
            else
            {
                clone.Time = null;
            }
            
            return clone;
        }
    }
}
