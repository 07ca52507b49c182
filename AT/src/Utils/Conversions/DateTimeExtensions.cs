using System;

namespace AT.Utils.Conversions
{
    /// <summary>
    /// Extension methods for handling DateTime values.
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Unix epoch (1970, 1, 1)
        /// </summary>
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0);

        /// <summary>
        /// Creates a DateTime object based on the encoded date values in the rxMD5 format (without additional fields i.e. C5 irrelevant fields).
        /// </summary>
        /// <param name="byteL">The low byte.</param>
        /// <param name="byteH">The high byte.</param>
        /// <param name="ignoreYear">if set to <c>true</c> [ignore year].</param>
        /// <returns></returns>
        public static DateTime ToDateTime(byte byteL, byte byteH, bool ignoreYear = false)
        {
            int year = ((byteH >> 1) + 2000);

            int month = (byteL >> 5) + ((byteH & 0x01) << 3);

            int day = (byteL & 0x1f);

            return new DateTime(ignoreYear ? 2000 : year, month, day);
        }

        /// <summary>
        /// Encodes the date to the rxMD5 format (without irrelevant fields).
        /// </summary>
        /// <param name="date">The date to encode.</param>
        /// <param name="byteL">The low byte.</param>
        /// <param name="byteH">The high byte.</param>
        /// <param name="ignoreYear">if set to <c>true</c> [ignore year].</param>
        public static void GetBytes(this DateTime date, out byte byteL, out byte byteH, bool ignoreYear = false)
        {
            byteL = (byte)(date.Day | (((date.Month % 8)) << 5));
            byteH = (byte)(((date.Month >> 3)) | ((ignoreYear ? 0 : (date.Year % 100)) << 1));
        }

        /// <summary>
        /// Converts the array of bytes in BCD code to the DateTime object.
        /// </summary>
        /// <param name="arr">The BCD encoded data.</param>
        /// <param name="index">The index.</param>
        /// <param name="hasDayOfWeek">if set to <c>true</c> the data array is supposed to contain day of week value.</param>
        /// <returns></returns>
        public static DateTime BcdToDateTime(byte[] arr, int index, bool hasDayOfWeek = false)
        {
            int year = Bcd.ToInt32(arr[index]) + 2000, month = Bcd.ToInt32(arr[index + 1]), day = Bcd.ToInt32(arr[index + 2]);

            if (hasDayOfWeek)
            {
                ++index;
            }

            int hour = Bcd.ToInt32(arr[index + 3]), minute = Bcd.ToInt32(arr[index + 4]), second = Bcd.ToInt32(arr[index + 5]);

            return new DateTime(year, month, day, hour, minute, second);
        }

        /// <summary>
        /// Converts the array of bytes in BCD code to the DateTime object.
        /// </summary>
        /// <param name="arr">The BCD encoded data.</param>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public static DateTime BcdToTime(byte[] arr, int index)
        {
            int hour = Bcd.ToInt32(arr[index]), minute = Bcd.ToInt32(arr[index + 1]), second = Bcd.ToInt32(arr[index + 2]);

            return new DateTime(1, 1, 1, hour, minute, second);
        }

        /// <summary>
        /// Converts the DateTime value to byte array using the BCD encoding.
        /// </summary>
        /// <param name="dateTime">The DateTime value</param>
        /// <param name="destinationArray">The destination array.</param>
        /// <param name="destinationIndex">Index of the destination array.</param>
        public static void DateTimeToBcdBytes(DateTime dateTime, byte[] destinationArray, int destinationIndex)
        {
            if (destinationArray == null)
            {
                throw new ArgumentNullException("destinationArray");
            }

            if (destinationIndex > destinationArray.Length - 6 || destinationIndex < 0)
            {
                throw new ArgumentOutOfRangeException("destinationIndex");
            }

            destinationArray[destinationIndex] = Bcd.GetByte(dateTime.Year - 2000);
            destinationArray[destinationIndex + 1] = Bcd.GetByte(dateTime.Month);
            destinationArray[destinationIndex + 2] = Bcd.GetByte(dateTime.Day);
            destinationArray[destinationIndex + 3] = Bcd.GetByte(dateTime.Hour);
            destinationArray[destinationIndex + 4] = Bcd.GetByte(dateTime.Minute);
            destinationArray[destinationIndex + 5] = Bcd.GetByte(dateTime.Second);
        }

        /// <summary>
        /// Converts the DateTime value to byte array using the BCD encoding.
        /// </summary>
        /// <param name="dateTime">The DateTime value</param>
        /// <param name="destinationArray">The destination array.</param>
        /// <param name="destinationIndex">Index of the destination array.</param>
        public static void DateTimeWithDayOfWeekToBcdBytes(DateTime dateTime, byte[] destinationArray, int destinationIndex)
        {
            if (destinationArray == null)
            {
                throw new ArgumentNullException("destinationArray");
            }

            if (destinationIndex > destinationArray.Length - 7 || destinationIndex < 0)
            {
                throw new ArgumentOutOfRangeException("destinationIndex");
            }

            destinationArray[destinationIndex] = Bcd.GetByte(dateTime.Year - 2000);
            destinationArray[destinationIndex + 1] = Bcd.GetByte(dateTime.Month);
            destinationArray[destinationIndex + 2] = Bcd.GetByte(dateTime.Day);
            destinationArray[destinationIndex + 3] = Bcd.GetByte((int)dateTime.DayOfWeek);
            destinationArray[destinationIndex + 4] = Bcd.GetByte(dateTime.Hour);
            destinationArray[destinationIndex + 5] = Bcd.GetByte(dateTime.Minute);
            destinationArray[destinationIndex + 6] = Bcd.GetByte(dateTime.Second);
        }

        /// <summary>
        /// Converts the time value to byte array using the BCD encoding.
        /// </summary>
        /// <param name="dateTime">The DateTime value</param>
        /// <param name="destinationArray">The destination array.</param>
        /// <param name="destinationIndex">Index of the destination array.</param>
        public static void TimeToBcdBytes(DateTime dateTime, byte[] destinationArray, int destinationIndex)
        {
            if (destinationArray == null)
            {
                throw new ArgumentNullException("destinationArray");
            }

            if (destinationIndex > destinationArray.Length - 3 || destinationIndex < 0)
            {
                throw new ArgumentOutOfRangeException("destinationIndex");
            }

            destinationArray[destinationIndex] = Bcd.GetByte(dateTime.Hour);
            destinationArray[destinationIndex + 1] = Bcd.GetByte(dateTime.Minute);
            destinationArray[destinationIndex + 2] = Bcd.GetByte(dateTime.Second);
        }

        /// <summary>
        /// Converts the time stamp to the DateTime object.
        /// </summary>
        /// <param name="timestamp">The time stamp value.</param>
        /// <returns></returns>
        public static DateTime UnixTimestampToDateTime(uint timestamp)
        {
            return UnixEpoch.AddSeconds(timestamp);
        }

        /// <summary>
        /// Converts the date to the unix time stamp (number of seconds elapsed from the start of 1970 year).
        /// </summary>
        /// <param name="dateTime">The date to convert.</param>
        /// <returns></returns>
        public static uint DateTimeToUnixTimestamp(DateTime dateTime)
        {
            return (uint)(dateTime - UnixEpoch).TotalSeconds;
        }

        /// <summary>
        /// The minimum date that is valid for system.
        /// </summary>
        public static DateTime MinValueLocal = new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Local);

        /// <summary>
        /// Converts to local time.
        /// </summary>
        /// <param name="time">The time.</param>
        /// <returns></returns>
        public static DateTime ToLocalTime(DateTime time)
        {
            if (time.Kind != DateTimeKind.Local && time.Ticks == 0)
            {
                return MinValueLocal;
            }

            return time.ToLocalTime();
        }

        /// <summary>
        /// Gets the date time based on year, month and day value.
        /// </summary>
        /// <param name="year">The year.</param>
        /// <param name="month">The month.</param>
        /// <param name="day">The day.</param>
        /// <returns></returns>
        public static DateTime GetDateTime(int year, byte month, byte day)
        {
            if (year == 0 || month == 0 || day == 0)
            {
                return MinValueLocal;
            }

            try
            {
                return new DateTime(year, month, day, 0, 0, 0, DateTimeKind.Local);
            }
            catch (ArgumentOutOfRangeException)
            {
                return MinValueLocal;
            }
        }

        /// <summary>
        /// Gets the time stamp.
        /// </summary>
        /// <param name="dataczas">The date.</param>
        /// <returns></returns>
        public static uint GetTimeStamp(DateTime dataczas)
        {
            return (uint)(dataczas.ToLocalTime() - _dateTimeBase).TotalSeconds;
        }

        /// <summary>
        /// Decodes the time stamp.
        /// </summary>
        /// <param name="Id">The time stamp value.</param>
        /// <returns></returns>
        public static DateTime DecodeTimeStamp(uint Id)
        {
            return _dateTimeBase.AddSeconds(Id).ToLocalTime();
        }


        /// <summary>
        /// System time base (2000-01-01 00:00) used for EMT6 timestamp records.
        /// </summary>
        private static DateTime _dateTimeBase = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Local);

        /// <summary>
        /// Decodes the date from 5 bytes coding rule. Used only in 5 bytes mode in Collector (cbMD5)
        /// </summary>
        /// <param name="encodedData">The encoded data (encoded using 5 bytes)</param>
        /// <param name="index">The starting index in the encodedData array.</param>
        /// <param name="summerTime">if set to <c>true</c> the encoded time was the summer time.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        public static DateTime? ThreeBytesToDateTime(byte[] encodedData, int index, out bool summerTime)
        {
            if (encodedData == null)
            {
                throw new ArgumentNullException("encodedData");
            }

            if (index < 0 || index + 2 >= encodedData.Length)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            summerTime = ((encodedData[index + 2] & 0x10) != 0);

            var hour = (byte)(((encodedData[index] & 0xC0) >> 6) | ((encodedData[index + 1] & 0xE0) >> 3));
            var minute = (byte)(encodedData[index] & 0x3F);
            var day = (byte)(encodedData[index + 1] & 0x1F);

            var weekday = (encodedData[index + 2] & 0xE0) >> 5;
            if (weekday == 0)
                weekday = 8;

            var month = (byte)(encodedData[index + 2] & 0x0F);

            if (month == 0 || day == 0)
                return null;

            return new DateTime(weekday, month, day, hour, minute, 0);
        }

        /// <summary>
        /// Encode the date to 
        /// </summary>
        /// <param name="array">The destination array.</param>
        /// <param name="index">The index in the destination array</param>
        /// <param name="date">The date value to encode.</param>
        /// <param name="summerTime">if set to <c>true</c> the summer time is to be encoded.</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        public static void DateTimeToThreeBytes(byte[] array, int index, DateTime? date, bool summerTime)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            if (index < 0 || index + 2 >= array.Length)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            array[index] = (byte)(date == null ? 0 : ((date.Value.Hour << 6) & 0xC0) | (date.Value.Minute & 0x3F));
            array[index + 1] = (byte)(date == null ? 0 : ((date.Value.Hour << 3) & 0xE0) | (date.Value.Day & 0x1F));
            array[index + 2] = (byte)((date == null ? 0 : ((date.Value.Year << 5) & 0xE0) | (date.Value.Month & 0x0F)) | (summerTime ? 0x10 : 0));
        }

        #region Standard time bytes (3 bytes)
        /// <summary>
        /// Decodes the date time encoded in the 3 bytes form. Used in CMD5+ runtimers.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="index">The index in the source array.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        public static DateTime BytesToDateTime3B(byte[] data, int index)
        {
            if (data == null)
            {
                throw new ArgumentOutOfRangeException("data");
            }

            if (data.Length < 3)
            {
                throw new ArgumentOutOfRangeException("Length");
            }

            if (index < 0 || index + 2 >= data.Length)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            int minutes = ((data[index + 0] | (data[index + 1] << 8) | (data[index + 2] << 16)) * 2);

            return new DateTime(2000, 1, 1).AddMinutes(minutes);
        }

        /// <summary>
        /// Encodes the DateTime to 3 bytes.
        /// </summary>
        /// <param name="value">The date to encode.</param>
        /// <param name="littleEndian">if set to <c>true</c> the least significant byte comes first.</param>
        /// <param name="destinationArray">The destination array.</param>
        /// <param name="destinationIndex">The destination index.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        public static byte[] DateTimeToBytes3B(DateTime value, bool littleEndian, byte[] destinationArray, int destinationIndex)
        {
            if (destinationArray == null)
            {
                throw new ArgumentNullException("destinationArray");
            }

            if (destinationIndex < 0)
            {
                throw new ArgumentOutOfRangeException("destinationIndex", "startIndex can't be less than 0");
            }

            if (destinationIndex + 3 > destinationArray.Length)
            {
                throw new ArgumentException("array is too short", "destinationArray");
            }

            int init = (int)(value.Subtract(new DateTime(2000, 1, 1)).TotalMinutes / 2);

            byte[] temp = new byte[4];
            BitConverterExtension.GetBytes(init, littleEndian, temp, 0);
            Array.Copy(temp, littleEndian ? 0 : 1, destinationArray, destinationIndex, 3);

            return destinationArray;
        }
        #endregion
    }
}
