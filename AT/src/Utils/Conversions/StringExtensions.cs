using System;
using System.Globalization;
using System.Text;

namespace AT.Utils.Conversions
{
    /// <summary>
    /// A class containing extension methods for string management.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Parses the bytes.
        /// </summary>
        /// <param name="byteString">The byte string.</param>
        /// <param name="style">The number style.</param>
        /// <param name="numberLength">Length of the number.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        /// <exception cref="System.ArgumentException"></exception>
        public static byte[] ParseBytes(this string byteString, NumberStyles style = NumberStyles.HexNumber | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite,
            int numberLength = 2)
        {
            if (byteString == null)
            {
                throw new ArgumentNullException("byteString");
            }

            if (numberLength == 0)
            {
                throw new ArgumentException("can't be zero", "numberLength");
            }

            var bytes = new byte[byteString.Length / numberLength];

            for (int i = 0; i < bytes.Length; ++i)
            {
                bytes[i] = byte.Parse(byteString.Substring(i * numberLength, numberLength), style);
            }

            return bytes;
        }

        /// <summary>
        /// Encodes the UTF8 using right alignment.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="data">The data.</param>
        /// <param name="index">The index.</param>
        /// <param name="length">The length.</param>
        public static void EncodeWithRightAlignment(string value, byte[] data, int index, int length)
        {
            if (value == null)
                return;

            BitConverterExtension.GetBytes(value, 0, value.Length, data, index + length - Encoding.UTF8.GetByteCount(value));
        }
    }
}
