/*
 * Validates and compares the five archive scheduling values of a frame edit form. Every
 * per-property check runs through GetValidationError. The indexer returns one property's message,
 * and IsValid applies the checks to all listed properties. Error is always null, so messages are
 * only available per property. ShuldArchiveConfigBeSave combines validity with a field-by-field
 * comparison against another instance, and Clone makes a shallow copy.
 */
using System;
using System.Xml.Serialization;

namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    public class ArchivesConfigModel : FrameEditModelBase
    {
        //series data this number in minutes, not less then 15 and not greater then 1440
        public ushort? MinuteArchiveCycle { get; set; }

        //because should not be greater then 59
        public byte? HourArchiveMinute { get; set; }

        //should not be greater then 23
        public byte? DayArchiveHour { get; set; }

        //max is 31
        public byte? MonthArchiveDay { get; set; }

        //max is 12
        public byte? YearArchiveMonth { get; set; }

        /// <summary>
        /// Names the properties that IsValid checks and that GetValidationError accepts; any other
        /// name yields no error.
        /// </summary>
        private readonly string[] PropertiesToValidate = new[]
        {
            nameof(MinuteArchiveCycle),
            nameof(HourArchiveMinute),
            nameof(DayArchiveHour),
            nameof(MonthArchiveDay),
            nameof(YearArchiveMonth)
        };

        /// <summary>
        /// Get all validation errors in one string
        /// </summary>
        public override string Error => null;

        /// <summary>
        /// Check if Model is valid
        /// </summary>
        public override bool IsValid
        {
            get
            {
                // Returns false at the first property that reports a message, so one failure among
                // the five is enough.
                foreach (var property in PropertiesToValidate)
                    if (GetValidationError(property) != null)
                        return false;
                return true;
            }
        }

        /// <summary>
        /// Check if given <see cref="ParameterCloneable"/> is ok
        /// </summary>
        /// <param name="columnName">Item to check</param>
        /// <returns>Error message</returns>
        public override string this[string columnName] => GetValidationError(columnName);

        /// <summary>
        /// Check if newModel is diferent from OldModel 
        /// </summary>
        /// <param name="otherModel">Model to compare</param>
        /// <returns><c>True</c> if models is diferent</returns>
        public bool ShuldArchiveConfigBeSave(ArchivesConfigModel otherModel)
        {
            // An invalid model, or a missing model to compare with, is never reported as needing a
            // save, even if values differ.
            if (!(IsValid))
                return false;
            if (otherModel == null)
                return false;
            // Nullable comparisons treat null as equal only to null, so null against 30 counts as
            // a change while null against null does not.
            if (MinuteArchiveCycle!=otherModel.MinuteArchiveCycle)
                return true;
            if (HourArchiveMinute != otherModel.HourArchiveMinute)
                return true;
            if (DayArchiveHour != otherModel.DayArchiveHour)
                return true;
            if (MonthArchiveDay != otherModel.MonthArchiveDay)
                return true;
            if (YearArchiveMonth != otherModel.YearArchiveMonth)
                return true;
            return false;
        }

        /// <summary>
        /// Create a shallow clone
        /// </summary>
        /// <returns>Model of parameters</returns>
        public override ParameterCloneable Clone()
        {
            // MemberwiseClone copies the nullable values, and the clone shares the same read-only
            // array of names.
            return (ArchivesConfigModel) MemberwiseClone();
        }

        protected override string GetValidationError(string propertyName)
        {
            // Unlisted names, including null, return no error before reaching the switch.
            if (Array.IndexOf(PropertiesToValidate, propertyName) < 0)
                return null;

            string error = null;
            switch(propertyName)
            {
                case nameof(MinuteArchiveCycle):
                    error = ValidateMinuteArchiveCycle();
                    break;
                case nameof(HourArchiveMinute):
                    error = ValidateHourArchiveMinute();
                    break;
                case nameof(DayArchiveHour):
                    error = ValidateDayArchiveHour();
                    break;
                case nameof(MonthArchiveDay):
                    error = ValidateMonthArchiveDay();
                    break;
                case nameof(YearArchiveMonth):
                    error = ValidateYearArchiveMonth();
                    break;
                default:
                    return null;
            }
            return error;
        }

        private string ValidateYearArchiveMonth()
        {
            // The null message is set first. For a null value both lifted comparisons below are
            // false, so that message survives, while a non-null value in range ends as null. For
            // example, 0 gives the lower-bound message and 13 the upper-bound one.
            var e = CheckIsNotNull(YearArchiveMonth);
            if (YearArchiveMonth<1)
                e = @"Month can't be less then 1";
            if (YearArchiveMonth>12)
                e = @"Month can't be more then 12";
            return e;
        }

        private string ValidateMonthArchiveDay()
        {
            string e = null;
            // Same pattern as the month check: null keeps the null message, 0 fails the lower
            // bound, and 32 fails the upper bound of 31.
            e = CheckIsNotNull(MonthArchiveDay);
            if (MonthArchiveDay<1)
                e = @"Day can't be less then 1";
            if (MonthArchiveDay>31)
                e = @"Day can't be more then 31";
            return e;
        }

        private string ValidateDayArchiveHour()
        {
            string e = null;
            // Null keeps the null message; 24 or more replaces it with the upper-bound message, so
            // valid hours are 0 to 23.
            e = CheckIsNotNull(DayArchiveHour);
            if (DayArchiveHour<0)
                e = @"Hour can't be less then 0";
            if (DayArchiveHour>23)
                e = @"Hour can't be more then 23";
            return e;
        }

        private string ValidateHourArchiveMinute()
        {
            string e = null;
            // Null keeps the null message; 60 or more gives the upper-bound message, so valid
            // minutes are 0 to 59.
            e = CheckIsNotNull(HourArchiveMinute);
            if(HourArchiveMinute<0)
                e = @"Minute can't be less then 0";
            if(HourArchiveMinute>59)
                e=@"Minutes can't be more then 59";
            return e;
        }

        private string ValidateMinuteArchiveCycle()
        {
            // Unlike the byte checks, this returns at the first failure; for example, 10 gives the
            // lower-bound message, 1440 passes and 1441 fails.
            if (MinuteArchiveCycle == null)
                return @"Value can't be null";
            if (MinuteArchiveCycle<15)
                return @"Value can't be lass then 15";
            if (MinuteArchiveCycle>1440)
                return @"Value can't be more then 1440";
            return null;
        }

        /// <summary>
        /// Supplies the shared null message for the byte properties, or null when a value is
        /// present.
        /// </summary>
        private string CheckIsNotNull(byte? value)
        {
            if (value == null)
                return @"Value can't be null";
            return null;
        }
    }
}
