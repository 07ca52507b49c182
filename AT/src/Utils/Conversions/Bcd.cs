/*
 * Converts numbers to and from packed binary-coded decimal, with two decimal digits per byte and
 * the higher digit in the high nibble. The writers split a value into digit pairs with repeated %
 * 10 and / 10. They place the pairs either forward from the start of the destination range or
 * backward from its end. The readers walk the bytes in the reverse of that order and rebuild the
 * value as result * 100 + pair. The integer overloads pick a direction by comparing the
 * littleEndian flag with BitConverter.IsLittleEndian, while the decimal overloads use the flag
 * alone. The stop-byte variants mark a short digit run with a 0xF nibble, and
 * BcdToDecimalWithStopByte and ToDecimalWithCheck read that nibble back. Array-returning overloads
 * allocate a zero-filled buffer and delegate to the overload that writes into a caller's array;
 * every method is static and no state is shared.
 */
using System;

namespace AT.Utils.Conversions
{
    /// <summary>
    /// Represents collection of helper Binary coded decimal(BCD) format methods. To get detailed info see https://en.wikipedia.org/wiki/Binary-coded_decimal
    /// </summary>
    public class Bcd
    {
        /// <summary>
        /// Reads digits one nibble at a time, high nibble first, and stops at the first nibble
        /// equal to 0xF, so a stop-padded number reads back without an extra digit. Nibbles 0xA to
        /// 0xE are not rejected and add 10 to 14 as if they were digits. Example, big-endian {0x12,
        /// 0x3F}: digits 1, 2 and 3 are appended, then the 0xF low nibble ends the scan, giving
        /// 123.
        /// </summary>
        public static decimal BcdToDecimalWithStopByte(byte[] bcd, bool littleEndian, int index, int length)
        {
            var result = 0M;
            // With length 0 the loop body never runs and the result is 0.
            for (var i = index; i < index + length; i++)
            {
                // Mirrors i within the range when littleEndian is set, independent of the host
                // byte order: for index 2 and length 3 the bytes visited are 4, 3, 2.
                var item = littleEndian ? index + length - 1 - (i - index) : i;
                var tmp = bcd[item];
                var beg = tmp >> 4;
                // A 0xF high nibble ends the number before any digit of this byte is used; break
                // leaves the whole for loop, so later bytes are ignored.
                if (beg == 0x0F)
                {
                    break;
                }

                // Shifts the running value one decimal place and appends the digit: after 1 and 2,
                // the digit 3 gives 12 * 10 + 3 = 123.
                result = (result * 10) + beg;

                var end = tmp & 0x0F;
                // A 0xF low nibble means the high nibble of this byte held the last digit.
                if (end == 0x0F)
                {
                    break;
                }

                result = (result * 10) + end;
            }
            return result;
        }

        public static byte[] GetBytesWithStopByte(decimal value, bool littleEndian, int length)
        {
            // Passes a freshly allocated, zero-filled buffer, which matters because the writer ORs
            // digit pairs into the existing bytes.
            var result = new byte[length];
            GetBytesWithStopByte(value, littleEndian, result, 0, length);
            return result;
        }

        /// <summary>
        /// Converts decimal to BCD format byte array.
        /// </summary>
        /// <param name="value">Decimal value which will be converted in to BCD.</param>
        /// <param name="littleEndian">Little endian or Big endian</param>
        /// <param name="destinationArray">destination array of bytes</param>
        /// <param name="destinationIndex">start index of destination array</param>
        /// <param name="length">Length in bytes</param>
        public static void GetBytesWithStopByte(decimal value, bool littleEndian, byte[] destinationArray, int destinationIndex, int length)
        {
            if (destinationArray == null)
            {
                throw new ArgumentNullException(nameof(destinationArray));
            }

            // Rejects a negative start and any start past Length - length, that is, whenever
            // length bytes from destinationIndex would not fit in the array.
            if (destinationIndex > destinationArray.Length - length || destinationIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(destinationIndex));
            }
            byte left;
            byte right;

            // Counts the decimal digits of the integer part by raising a power of ten until it
            // exceeds value. For 123 the powers 1, 10 and 100 pass and 1000 stops, so count is 3;
            // for 0 the loop never runs and count is 0.
            var count = 0;// count of decimal digits
            decimal digit = 1;
            while (digit <= value)
            {
                digit *= 10;
                ++count;
            }

            // The little-endian layout starts at destinationIndex and moves toward higher indexes,
            // so the lowest digits land in the first byte.
            if (littleEndian)
            {
                var item = destinationIndex; // index in destinationArray 
                // When the digit count is below length, the lowest digit is written alone into the
                // first byte's high nibble with 0xF beneath it. Example: 123 with length 4 gives
                // count 3 < 4, so the first byte becomes 0x3F and value becomes 12.3. With length
                // 2 the condition fails, and 123 is written as 0x23 followed by 0x01 instead.
                if (count < length)
                {
                    left = (byte)(value % 10);
                    // Decimal division is exact, so value keeps a fractional part (123 becomes
                    // 12.3). The (byte) casts truncate that fraction to pick out the digit, and
                    // the value < 1 tests detect that all integer digits are used up.
                    value /= 10;
                    destinationArray[item] = (byte)((left << 4) | 0x0F);
                    ++item;
                }

                while (true)
                {
                    // When nothing is left, as for input 0, the loop writes 0xF0 at the current
                    // position and returns.
                    if (value == 0)
                    {
                        destinationArray[item] = 0xF0;
                        return;
                    }

                    // Takes the lower digit of the next pair; if no integer digit remains above
                    // it, that digit is stored alone.
                    right = (byte)(value % 10);
                    value /= 10;

                    if (value < 1) // last number
                    {
                        // A lone leading digit is assigned with a zero high nibble, which replaces
                        // the byte rather than ORing into it.
                        destinationArray[item] = right;
                        return;
                    }

                    // Takes the higher digit of the pair. Continuing the length-4 example for 123:
                    // right is 2 from 12.3, left is 1 from 1.23, and value becomes 0.123.
                    left = (byte)(value % 10);
                    value /= 10;
                    
                    // The form with the high digit over 0xF is chosen only when this pair's low
                    // digit and everything left above it are zero.
                    if (right > 0 || value > 0) // not stop number
                    {
                        // ORs the pair into the byte instead of assigning it, so any bits already
                        // in the destination stay. In the example this writes 0x12 after 0x3F;
                        // BcdToDecimalWithStopByte with littleEndian reads the bytes back as 123.
                        destinationArray[item] |= (byte)((left << 4) | right);
                    }
                    else
                    {
                        // Stop number
                        destinationArray[item] |= (byte)((left << 4) | 0x0F);
                        return;
                    }

                    // Once the integer part is used up the loop ends, and bytes past the last one
                    // written keep their previous content.
                    if (value < 1) // last number
                    {
                        break;
                    }

                    ++item;
                }
            }
            else
            {
                // The big-endian layout mirrors the branch above, starting at the last byte of the
                // range and moving toward destinationIndex. In a zeroed array, 123 with length 4
                // at index 0 gives {0x00, 0x00, 0x12, 0x3F}.
                var item = length - 1 + destinationIndex;
                if (count < length)
                {
                    left = (byte)(value % 10);
                    value /= 10;
                    destinationArray[item] = (byte)((left << 4) | 0x0F);
                    --item;
                }

                // Same steps as the little-endian loop, except that item moves down instead of up.
                while (true)
                {
                    if (value == 0)
                    {
                        destinationArray[item] = 0xF0;
                        return;
                    }

                    right = (byte)(value % 10);
                    value /= 10;

                    if (value < 1) // last number
                    {
                        destinationArray[item] = right;
                        return;
                    }

                    left = (byte)(value % 10);
                    value /= 10;

                    if (right > 0 || value > 0) // not stop number
                    {
                        // The pair is ORed as in the little-endian branch, so only a zeroed
                        // destination yields exactly these pairs.
                        destinationArray[item] |= (byte)((left << 4) | right);
                    }
                    else
                    {
                        // Stop number
                        destinationArray[item] |= (byte)((left << 4) | 0x0F);
                        return;
                    }

                    if (value < 1) // last number
                    {
                        break;
                    }

                    --item;
                }
            }
        }

        /// <summary>
        /// Converts decimal to BCD format byte array.
        /// </summary>
        /// <param name="value">Decimal value which will be converted in to BCD.</param>
        /// <param name="littleEndian">Little endian or Big endian</param>
        /// <param name="length">Length in bytes</param>
        /// <param name="destinationArray">destination array of bytes</param>
        /// <param name="destinationIndex">start index of destination array</param>
        public static void GetBytes(decimal value, bool littleEndian, int length, byte[] destinationArray, int destinationIndex)
        {
            if (destinationArray == null)
            {
                throw new ArgumentNullException(nameof(destinationArray));
            }

            if (destinationIndex > destinationArray.Length - length || destinationIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(destinationIndex));
            }
            byte left;
            byte right;

            // Uses the same digit count as GetBytesWithStopByte; here it only decides whether the
            // lowest digit is written alone with a 0xF nibble.
            var count = 0;// count of decimal digits
            decimal digit = 1;
            while (digit <= value)
            {
                digit *= 10;
                ++count;
            }

            if (littleEndian)
            {
                var item = destinationIndex; // index in destinationArray 
                // Even this variant emits the 0xF-padded first byte whenever the digit count is
                // below length: 7 with length 2 gives 0x7F, then 0x00.
                if(count < length)
                {
                    left = (byte)(value % 10);
                    value /= 10;
                    destinationArray[item] = (byte)((left << 4) | 0x0F);
                    ++item;
                }
                // Each pass takes the lower digit first, relying on the same fractional decimal
                // division and (byte) truncation as GetBytesWithStopByte.
                while (true) {
                    right = (byte)(value % 10);
                    value /= 10;

                    if (value < 1) // last number
                    {
                        destinationArray[item] = right;
                        return;
                    }
                    left = (byte)(value % 10);
                    value /= 10;

                    // The pair is assigned outright, unlike the |= in GetBytesWithStopByte.
                    // Example: 1234 with length 4 (count is not below length) writes 0x34, then
                    // 0x12, and leaves the last two bytes untouched.
                    destinationArray[item] = (byte)((left << 4) | right);

                    if(value<1) // last number
                    {
                        break;
                    }

                    ++item;
                }
            }
            else
            {
                // The mirror of the branch above: 1234 with length 4 at index 0 writes 0x34 at
                // index 3 and 0x12 at index 2.
                var item = length - 1 + destinationIndex;
                if (count < length)
                {
                    left = (byte)(value % 10);
                    value /= 10;
                    destinationArray[item] = (byte)((left << 4) | 0x0F);
                    --item;
                }
                while (true)
                {
                    right = (byte)(value % 10);
                    value /= 10;

                    if (value < 1) // last number
                    {
                        destinationArray[item] = right;
                        return;
                    }
                    left = (byte)(value % 10);
                    value /= 10;

                    destinationArray[item] = (byte)((left << 4) | right);

                    if (value < 1) // last number
                    {
                        break;
                    }

                    --item;
                }
            }
        }
    
        /// <summary>
        /// Packs the last two decimal digits into one byte. For 47, right is 7 and (47 - 7) / 10 =
        /// 4, giving 0x47; 147 also gives 0x47 because value % 100 drops the hundreds.
        /// </summary>
        public static byte GetByte(int value)
        {
            var right = value % 10;
            return (byte)((((value % 100) - right) / 10 << 4) | right);
        }

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="value"></param>
        /// <param name="littleEndian"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public static byte[] GetBytes(int value, bool littleEndian, int byteCount)
        {
            // The int overload below fills the array from index 0. The two-argument form passes
            // sizeof(int), which is 4 bytes or up to 8 digits.
            var result = new byte[byteCount];
            GetBytes(value, littleEndian, result, 0, byteCount);
            return result;
        }

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="bcd"></param>
        /// <param name="littleEndian"></param>
        /// <returns></returns>
        public static byte[] GetBytes(int bcd, bool littleEndian) => GetBytes(bcd, littleEndian, sizeof(int));

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="value"></param>
        /// <param name="littleEndian"></param>
        /// <param name="destinationArray"></param>
        /// <param name="destinationIndex"></param>
        /// <param name="byteCount"></param>
        public static void GetBytes(ushort value, bool littleEndian, byte[] destinationArray, int destinationIndex, int byteCount)
        {
            if (destinationArray == null)
            {
                throw new ArgumentNullException(nameof(destinationArray));
            }
            if(destinationIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(destinationIndex), "destinationIndex can't be less than 0");
            }
            if (byteCount < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(byteCount), "byteCount can't be less than 0");
            }
            // Three bytes hold six digits, enough for the five digits of ushort.MaxValue (65535).
            if (byteCount > 0x03)
            {
                throw new ArgumentOutOfRangeException(nameof(byteCount), "byteCount can't be greater than 3");
            }
            if (destinationIndex + byteCount > destinationArray.Length)
            {
                throw new ArgumentException("array is too short", nameof(destinationArray));
            }
            byte left, right;
            // When the flag matches the host byte order, the lowest digit pair goes to
            // destinationIndex and higher pairs follow. Otherwise the pairs are placed from the
            // end of the range backward, so the same flag gives opposite layouts on little- and
            // big-endian hosts.
            if (BitConverter.IsLittleEndian == littleEndian)
            {
                for (int i = destinationIndex, l = destinationIndex + byteCount; i < l; ++i)
                {
                    // Each pass consumes two digits. Once value reaches 0 the remaining bytes
                    // become 0x00, and digits beyond 2 * byteCount are dropped. Example: 1234 with
                    // byteCount 3 gives 0x34, 0x12, 0x00.
                    right = (byte)(value % 10);
                    value /= 10;
                    left = (byte)(value % 10);
                    value /= 10;

                    destinationArray[i] = (byte)((left << 4) | right);
                }
            }
            else
            {
                // Starts at the last byte of the range, so 1234 with byteCount 3 becomes 0x00,
                // 0x12, 0x34.
                for (int i = destinationIndex + (byteCount - 1), l = destinationIndex; i >= l; --i)
                {
                    right = (byte)(value % 10);
                    value /= 10;
                    left = (byte)(value % 10);
                    value /= 10;

                    destinationArray[i] = (byte)((left << 4) | right);
                }
            }
        }

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="value"></param>
        /// <param name="littleEndian"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public static byte[] GetBytes(ushort value, bool littleEndian, int byteCount)
        {
            // Returns a zero-filled array of byteCount bytes filled from index 0; a byteCount
            // above 3 is rejected by the callee.
            var result = new byte[byteCount];
            GetBytes(value, littleEndian, result, 0, byteCount);
            return result;
        }

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="value"></param>
        /// <param name="littleEndian"></param>
        /// <param name="destinationArray"></param>
        /// <param name="destinationIndex"></param>
        /// <param name="byteCount"></param>
        public static void GetBytes(short value, bool littleEndian, byte[] destinationArray, int destinationIndex, int byteCount)
        {
            if (destinationArray == null)
            {
                throw new ArgumentNullException(nameof(destinationArray));
            }
            if (destinationIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(destinationIndex), "destinationIndex can't be less than 0");
            }
            if (byteCount < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(byteCount), "byteCount can't be less than 0");
            }
            // Same three-byte limit as the ushort overload; short.MaxValue (32767) also has five
            // digits.
            if (byteCount > 0x03)
            {
                throw new ArgumentOutOfRangeException(nameof(byteCount), "byteCount can't be greater than 3");
            }
            if (destinationIndex + byteCount > destinationArray.Length)
            {
                throw new ArgumentException("array is too short", nameof(destinationArray));
            }
            byte left, right;
            // Same layout rules as the ushort overload; only the value type differs.
            if (BitConverter.IsLittleEndian == littleEndian)
            {
                for (int i = destinationIndex, l = destinationIndex + byteCount; i < l; ++i)
                {
                    right = (byte)(value % 10);
                    value /= 10;
                    left = (byte)(value % 10);
                    value /= 10;

                    destinationArray[i] = (byte)((left << 4) | right);
                }
            }
            else
            {
                for (int i = destinationIndex + (byteCount - 1), l = destinationIndex; i >= l; --i)
                {
                    right = (byte)(value % 10);
                    value /= 10;
                    left = (byte)(value % 10);
                    value /= 10;

                    destinationArray[i] = (byte)((left << 4) | right);
                }
            }
        }

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="value"></param>
        /// <param name="littleEndian"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public static byte[] GetBytes(short value, bool littleEndian, int byteCount)
        {
            // Allocates byteCount bytes and delegates to the short overload above; the
            // two-argument form passes sizeof(short), which is 2 bytes or 4 digits.
            var result = new byte[byteCount];
            GetBytes(value, littleEndian, result, 0, byteCount);
            return result;
        }

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="value"></param>
        /// <param name="littleEndian"></param>
        /// <param name="destinationArray"></param>
        /// <param name="destinationIndex"></param>
        /// <param name="byteCount"></param>
        public static void GetBytes(uint value, bool littleEndian, byte[] destinationArray, int destinationIndex, int byteCount)
        {
            if (destinationArray == null)
            {
                throw new ArgumentNullException(nameof(destinationArray));
            }
            if (destinationIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(destinationIndex), "destinationIndex can't be less than 0");
            }
            if (byteCount < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(byteCount), "byteCount can't be less than 0");
            }
            // Five bytes hold ten digits, the width of uint.MaxValue (4294967295).
            if (byteCount > 0x05)
            {
                throw new ArgumentOutOfRangeException(nameof(byteCount), "byteCount can't be greater than 5");
            }
            if (destinationIndex + byteCount > destinationArray.Length)
            {
                throw new ArgumentException("array is too short", nameof(destinationArray));
            }
            byte left, right;
            if (BitConverter.IsLittleEndian == littleEndian)
            {
                // Example with the flag matching the host: 4294967295 with byteCount 5 gives 0x95,
                // 0x72, 0x96, 0x94, 0x42.
                for (int i = destinationIndex, l = destinationIndex + byteCount; i < l; ++i)
                {
                    right = (byte)(value % 10);
                    value /= 10;
                    left = (byte)(value % 10);
                    value /= 10;

                    destinationArray[i] = (byte)((left << 4) | right);
                }
            }
            else
            {
                // The reverse placement puts the highest pair first, so the same value gives 0x42,
                // 0x94, 0x96, 0x72, 0x95.
                for (int i = destinationIndex + (byteCount - 1), l = destinationIndex; i >= l; --i)
                {
                    right = (byte)(value % 10);
                    value /= 10;
                    left = (byte)(value % 10);
                    value /= 10;

                    destinationArray[i] = (byte)((left << 4) | right);
                }
            }
        }

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="value"></param>
        /// <param name="littleEndian"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public static byte[] GetBytes(uint value, bool littleEndian, int byteCount)
        {
            // Allocates byteCount bytes and delegates to the uint overload; the two-argument form
            // passes sizeof(uint), which is 4 bytes.
            var result = new byte[byteCount];
            GetBytes(value, littleEndian, result, 0, byteCount);
            return result;
        }

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="value"></param>
        /// <param name="littleEndian"></param>
        /// <returns></returns>
        public static byte[] GetBytes(uint value, bool littleEndian) => GetBytes(value, littleEndian, sizeof(uint));
        
        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="value"></param>
        /// <param name="littleEndian"></param>
        /// <param name="destinationArray"></param>
        /// <param name="destinationIndex"></param>
        /// <param name="byteCount"></param>
        public static void GetBytes(int value, bool littleEndian, byte[] destinationArray, int destinationIndex, int byteCount)
        {
            if (destinationArray == null)
            {
                throw new ArgumentNullException(nameof(destinationArray));
            }
            if (destinationIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(destinationIndex), "destinationIndex can't be less than 0");
            }
            if (byteCount < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(byteCount), "byteCount can't be less than 0");
            }
            // Same five-byte limit as for uint; int.MaxValue (2147483647) also has ten digits.
            if (byteCount > 0x05)
            {
                throw new ArgumentOutOfRangeException(nameof(byteCount), "byteCount can't be greater than 5");
            }
            if (destinationIndex + byteCount > destinationArray.Length)
            {
                throw new ArgumentException("array is too short", nameof(destinationArray));
            }
            byte left, right;
            if (BitConverter.IsLittleEndian == littleEndian)
            {
                // Example with the flag matching the host: 98765 with byteCount 3 gives 0x65,
                // 0x87, 0x09, the lone leading 9 taking a zero high nibble.
                for(int i = destinationIndex, l = destinationIndex + byteCount; i < l; ++i)
                {
                    right = (byte)(value % 10);
                    value /= 10;
                    left = (byte)(value % 10);
                    value /= 10;

                    destinationArray[i] = (byte)((left << 4) | right);
                }
            }
            else
            {
                // The reverse placement writes the same pairs from the end: 0x09, 0x87, 0x65.
                for (int i = destinationIndex + (byteCount - 1), l = destinationIndex; i >= l; --i)
                {
                    right = (byte)(value % 10);
                    value /= 10;
                    left = (byte)(value % 10);
                    value /= 10;

                    destinationArray[i] = (byte)((left << 4) | right);
                }
            }
        }

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="value"></param>
        /// <param name="littleEndian"></param>
        /// <returns></returns>
        public static byte[] GetBytes(short value, bool littleEndian) => GetBytes(value, littleEndian, sizeof(short));

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="value"></param>
        /// <param name="littleEndian"></param>
        /// <param name="destinationArray"></param>
        /// <param name="destinationIndex"></param>
        /// <param name="byteCount"></param>
        public static void GetBytes(ulong value, bool littleEndian, byte[] destinationArray, int destinationIndex, int byteCount)
        {
            if (destinationArray == null)
            {
                throw new ArgumentNullException(nameof(destinationArray));
            }
            if (destinationIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(destinationIndex), "destinationIndex can't be less than 0");
            }
            if (byteCount < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(byteCount), "byteCount can't be less than 0");
            }
            // Ten bytes hold twenty digits, the width of ulong.MaxValue (18446744073709551615).
            if (byteCount > 0x0A)
            {
                throw new ArgumentOutOfRangeException(nameof(byteCount), "byteCount can't be greater than 10");
            }
            if (destinationIndex + byteCount > destinationArray.Length)
            {
                throw new ArgumentException("array is too short", nameof(destinationArray));
            }
            byte left, right;
            if (BitConverter.IsLittleEndian == littleEndian)
            {
                // Example with the flag matching the host: 12345678901 with byteCount 6 gives
                // 0x01, 0x89, 0x67, 0x45, 0x23, 0x01.
                for (int i = destinationIndex, l = destinationIndex + byteCount; i < l; ++i)
                {
                    right = (byte)(value % 10);
                    value /= 10;
                    left = (byte)(value % 10);
                    value /= 10;

                    destinationArray[i] = (byte)((left << 4) | right);
                }
            }
            else
            {
                // Reverse placement, starting at destinationIndex + byteCount - 1 and ending at
                // destinationIndex.
                for (int i = destinationIndex + (byteCount - 1), l = destinationIndex; i >= l; --i)
                {
                    right = (byte)(value % 10);
                    value /= 10;
                    left = (byte)(value % 10);
                    value /= 10;

                    destinationArray[i] = (byte)((left << 4) | right);
                }
            }
        }

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="value"></param>
        /// <param name="littleEndian"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public static byte[] GetBytes(ulong value, bool littleEndian, int byteCount)
        {
            // Allocates byteCount bytes and delegates to the ulong overload, which allows up to 10
            // bytes.
            var result = new byte[byteCount];
            GetBytes(value, littleEndian, result, 0, byteCount);
            return result;
        }

        /// <summary>
        /// Converts BCD value to decimal. Detailed info can be found on https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="bcd">Value in Binariy Code Decimal</param>
        /// <param name="littleEndian">Byte order little endian(true) or big endian(false)</param>
        /// <param name="index">index in byte array where BCD format begins</param>
        /// <param name="length">Count of bytes to be processed</param>
        public static decimal ToDecimalWithCheck(byte[] bcd, bool littleEndian, int index, int length)
        {
            if(bcd == null)
            {
                throw new ArgumentNullException(nameof(bcd));
            }
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(index), "index can't be less than 0");
            }
            if (length < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(length), "byteCount can't be less than 0");
            }
            if (index + length > bcd.Length)
            {
                throw new ArgumentException("array is too short", nameof(bcd));
            }
            var result = 0M;
            for (var i = index; i < index + length; i++)
            {
                // Visits the bytes in the same order as BcdToDecimalWithStopByte, reversed when
                // littleEndian is set and independent of the host byte order.
                var item = littleEndian ? index + length - 1 - (i - index) : i;
                var tmp = bcd[item];
                var left = tmp >> 4;
                var right = tmp & 0x0F;
                // Rejects a high nibble above 9 and a low nibble above 9 other than 0xF. A 0xF
                // high nibble, which BcdToDecimalWithStopByte treats as a stop, throws a
                // FormatException here.
                if (left > 9 || (right > 9 && right != 0x0F))
                {
                    throw new FormatException("BCD unknown format");
                }
                // A 0xF low nibble adds only the high digit and does not end the loop, so later
                // bytes still contribute. Example, big-endian {0x12, 0x3F}: 12, then 12 * 10 + 3 =
                // 123.
                if (right == 0x0F) //stop
                {
                    result = (result * 10) + (decimal)left;
                }
                else
                {
                    // A full byte shifts the result two decimal places: {0x12, 0x34} gives 12,
                    // then 1200 + 34 = 1234.
                    result = (result * 100) + (decimal)left * 10 + (decimal)right;
                }
            }
            return result;
        }

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="bcd"></param>
        /// <returns></returns>
        public static int ToInt32(byte bcd)
        {
            // Weights the high nibble by ten, so 0x47 gives 47. Nibbles are not range-checked
            // here, so 0xFF yields 165.
            var left = bcd >> 4;
            var right = bcd & 0x0F;
            return left * 10 + right;
        }

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="bcd"></param>
        /// <returns></returns>
        public static byte ToInt8(byte bcd) => (byte)ToInt32(bcd);

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="bcd"></param>
        /// <param name="littleEndian"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public static int ToInt32(byte[] bcd, bool littleEndian, int byteCount) => ToInt32(bcd, littleEndian, 0, byteCount);

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="bcd"></param>
        /// <param name="littleEndian"></param>
        /// <returns></returns>
        public static int ToInt32(byte[] bcd, bool littleEndian) => ToInt32(bcd, littleEndian, 0, bcd.Length);

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="bcd"></param>
        /// <param name="littleEndian"></param>
        /// <param name="startIndex"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public static int ToInt32(byte[] bcd, bool littleEndian, int startIndex, int byteCount)
        {
            if (bcd == null)
            {
                throw new ArgumentNullException(nameof(bcd));
            }
            if (startIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(startIndex), "startIndex can't be less than 0");
            }
            if (byteCount < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(byteCount), "byteCount can't be less than 0");
            }
            // Five bytes, ten digits, the same limit that GetBytes(int) allows when writing.
            if (byteCount > 0x05)
            {
                throw new ArgumentOutOfRangeException(nameof(byteCount), "byteCount can't be greater than 5");
            }
            if (startIndex + byteCount > bcd.Length)
            {
                throw new ArgumentException("array is too short", nameof(bcd));
            }
            var result = 0;
            // Reads in the reverse of the writer's order for the same flag: when the flag matches
            // the host, the last byte holds the highest pair, so the walk starts there.
            if (BitConverter.IsLittleEndian == littleEndian)
            {
                for (int i = startIndex + (byteCount - 1), l = startIndex; i >= l; --i)
                {
                    var current = bcd[i];
                    var left = current >> 4;
                    var right = current & 0x0F;
                    // Each byte shifts the result two decimal places. Example with the flag
                    // matching the host, {0x34, 0x12, 0x00}: i = 2 gives 0, i = 1 gives 12, and i
                    // = 0 gives 1234.
                    result = (result * 100) + (left * 10) + right;
                }
            }
            else
            {
                // The forward walk treats the first byte as the highest pair, matching the layout
                // GetBytes writes when the flag differs from the host.
                for (int i = startIndex, l = startIndex + byteCount; i < l; ++i)
                {
                    var current = bcd[i];
                    var left = current >> 4;
                    var right = current & 0x0F;
                    result = (result * 100) + (left * 10) + right;
                }
            }
            return result;
        }

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="bcd"></param>
        /// <param name="littleEndian"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static Int64 ToInt64(byte[] bcd, bool littleEndian, int count) => (Int64)ToUInt64(bcd, littleEndian, 0, count);

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="bcd"></param>
        /// <param name="littleEndian"></param>
        /// <param name="startIndex"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public static UInt16 ToUInt16(byte[] bcd, bool littleEndian, int startIndex, int byteCount)
        {
            if (bcd == null)
            {
                throw new ArgumentNullException(nameof(bcd));
            }
            if (startIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(startIndex), "startIndex can't be less than 0");
            }
            if (byteCount < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(byteCount), "byteCount can't be less than 0");
            }
            // Three bytes at most, the same limit as GetBytes(ushort).
            if (byteCount > 0x03)
            {
                throw new ArgumentOutOfRangeException(nameof(byteCount), "byteCount can't be greater than 3");
            }
            if (startIndex + byteCount > bcd.Length)
            {
                throw new ArgumentException("array is too short", nameof(bcd));
            }
            UInt16 result = 0;
            if (BitConverter.IsLittleEndian == littleEndian)
            {
                for (int i = startIndex + (byteCount - 1), l = startIndex; i >= l; --i)
                {
                    var current = bcd[i];
                    UInt16 left = (UInt16)(current >> 4);
                    UInt16 right = (UInt16)(current & 0x0F);
                    // left and right are promoted to int for the arithmetic, so the sum must be
                    // cast back to ushort before it is assigned.
                    result = (ushort)((result * 100) + (left * 10) + right);
                }
            }
            else
            {
                for (int i = startIndex, l = startIndex + byteCount; i < l; ++i)
                {
                    var current = bcd[i];
                    UInt16 left = (UInt16)(current >> 4);
                    UInt16 right = (UInt16)(current & 0x0F);
                    result = (ushort)((result * 100) + (left * 10) + right);
                }
            }
            return result;
        }

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="bcd"></param>
        /// <param name="littleEndian"></param>
        /// <param name="startIndex"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public static Int16 ToInt16(byte[] bcd, bool littleEndian, int startIndex, int byteCount) => (Int16)ToUInt16(bcd, littleEndian, startIndex, byteCount);

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="bcd"></param>
        /// <returns></returns>
        public static UInt32 ToUInt32(UInt32 bcd)
        {
            // Treats the 32-bit value as eight nibbles, most significant first, working on the
            // number itself rather than on bytes, so host byte order plays no part. Example:
            // 0x00001234 becomes 1 * 1000 + 2 * 100 + 3 * 10 + 4 = 1234.
            UInt32 result = 0;
            // Each mask isolates one nibble and the shift moves it down to the range 0 to 15
            // before it is weighted by its power of ten; the top nibble is weighted by 10,000,000.
            result += ((bcd & 0xF0000000) >> 28) * 10000000;
            result += ((bcd & 0x0F000000) >> 24) * 1000000;
            result += ((bcd & 0x00F00000) >> 20) * 100000;
            result += ((bcd & 0x000F0000) >> 16) * 10000;
            result += ((bcd & 0x0000F000) >> 12) * 1000;
            result += ((bcd & 0x00000F00) >> 8) * 100;
            result += ((bcd & 0x000000F0) >> 4) * 10;
            result += bcd & 0x0000000F;
            return result;
        }

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="bcd"></param>
        /// <param name="littleEndian"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public static UInt32 ToUInt32(byte[] bcd, bool littleEndian, int byteCount) => ToUInt32(bcd, littleEndian, 0, byteCount);

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="bcd"></param>
        /// <param name="littleEndian"></param>
        /// <returns></returns>
        public static UInt32 ToUInt32(byte[] bcd, bool littleEndian) => ToUInt32(bcd, littleEndian, 0, bcd.Length);

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="bcd"></param>
        /// <param name="littleEndian"></param>
        /// <param name="startIndex"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public static UInt32 ToUInt32(byte[] bcd, bool littleEndian, int startIndex, int byteCount)
        {
            if (bcd == null)
            {
                throw new ArgumentNullException(nameof(bcd));
            }
            if (startIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(startIndex), "startIndex can't be less than 0");
            }
            if (byteCount < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(byteCount), "byteCount can't be less than 0");
            }
            if (byteCount > 0x05)
            {
                throw new ArgumentOutOfRangeException(nameof(byteCount), "byteCount can't be greater than 5");
            }
            if (startIndex + byteCount > bcd.Length)
            {
                throw new ArgumentException("array is too short", nameof(bcd));
            }
            UInt32 result = 0;
            // Same byte-order rule as ToInt32: when the flag matches the host, the walk starts at
            // the last byte of the range.
            if (BitConverter.IsLittleEndian == littleEndian)
            {
                for (int i = startIndex + (byteCount - 1), l = startIndex; i >= l; --i)
                {
                    var current = bcd[i];
                    UInt32 left = (UInt32)(current >> 4);
                    UInt32 right = current & 0x0Fu;
                    // Example with the flag matching the host, {0x95, 0x72, 0x96, 0x94, 0x42}: 42,
                    // 4294, 429496, 42949672, then 4294967295.
                    result = (result * 100) + (left * 10) + right;
                }
            }
            else
            {
                for (int i = startIndex, l = startIndex + byteCount; i < l; ++i)
                {
                    var current = bcd[i];
                    UInt32 left = (UInt32)(current >> 4);
                    UInt32 right = current & 0x0Fu;
                    result = (result * 100) + (left * 10) + right;
                }
            }
            return result;
        }

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="bcd"></param>
        /// <param name="littleEndian"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public static UInt64 ToUInt64(byte[] bcd, bool littleEndian, int byteCount) => ToUInt64(bcd, littleEndian, 0, byteCount);

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="bcd"></param>
        /// <param name="littleEndian"></param>
        /// <returns></returns>
        public static UInt64 ToUInt64(byte[] bcd, bool littleEndian) => ToUInt64(bcd, littleEndian, 0, bcd.Length);

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="bcd">Byte array where bytes begin with 1st byte of 4Byte</param>
        /// <param name="littleEndian"></param>
        /// <param name="startIndex"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public static Int64 ToInt64(byte[] bcd, bool littleEndian, int startIndex, int byteCount) => (Int64)ToUInt64(bcd, littleEndian, startIndex, byteCount);

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="bcd">Byte array where bytes begin with 1st byte of 4Byte</param>
        /// <param name="littleEndian"></param>
        /// <param name="startIndex"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public static UInt64 ToUInt64(byte[] bcd, bool littleEndian, int startIndex, int byteCount)
        {
            if (bcd == null)
            {
                throw new ArgumentNullException(nameof(bcd));
            }
            if (startIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(startIndex), "startIndex can't be less than 0");
            }
            if (byteCount < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(byteCount), "byteCount can't be less than 0");
            }
            // Ten bytes, twenty digits, the same limit that GetBytes(ulong) allows when writing.
            if (byteCount > 0x0A)
            {
                throw new ArgumentOutOfRangeException(nameof(byteCount), "byteCount can't be greater than 10");
            }
            if (startIndex + byteCount > bcd.Length)
            {
                throw new ArgumentException("array is too short", nameof(bcd));
            }
            UInt64 result = 0;
            // Chooses the walk direction the same way as the other readers, comparing the flag
            // with BitConverter.IsLittleEndian.
            if (BitConverter.IsLittleEndian == littleEndian)
            {
                for (int i = startIndex + (byteCount - 1), l = startIndex; i >= l; --i)
                {
                    var current = bcd[i];
                    UInt64 left = (UInt64)(current >> 4);
                    UInt64 right = (UInt64)(current & 0x0F);
                    // Example with the flag matching the host, {0x01, 0x23, 0x45, 0x67, 0x89,
                    // 0x01}: walking from the end gives 1, 123, 12345, 1234567, 123456789, then
                    // 12345678901.
                    result = (result * 100) + (left * 10) + right;
                }
            }
            else
            {
                for (int i = startIndex, l = startIndex + byteCount; i < l; ++i)
                {
                    var current = bcd[i];
                    UInt64 left = (UInt64)(current >> 4);
                    UInt64 right = (UInt64)(current & 0x0F);
                    result = (result * 100) + (left * 10) + right;
                }
            }
            return result;
        }

        /// <summary>
        /// https://en.wikipedia.org/wiki/Binary-coded_decimal
        /// </summary>
        /// <param name="bcd">Byte array where bytes begin with 1st byte of 4Byte</param>
        /// <param name="littleEndian"></param>
        /// <param name="startIndex"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public static UInt64 BcdToUInt64IntWithCheck(byte[] bcd, bool littleEndian, int startIndex, int byteCount)
        {
            if (bcd == null)
            {
                throw new ArgumentNullException(nameof(bcd));
            }
            if (startIndex < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(startIndex), "startIndex can't be less than 0");
            }
            if (byteCount < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(byteCount), "byteCount can't be less than 0");
            }
            if (byteCount > 0x0A)
            {
                throw new ArgumentOutOfRangeException(nameof(byteCount), "byteCount can't be greater than 10");
            }
            if (startIndex + byteCount > bcd.Length)
            {
                throw new ArgumentException("array is too short", nameof(bcd));
            }
            UInt64 result = 0;
            if (BitConverter.IsLittleEndian == littleEndian)
            {
                // Same walk as ToUInt64; the two branches differ only in direction.
                for(int i = startIndex + (byteCount - 1); i >= startIndex; --i)
                {
                    var current = bcd[i];
                    UInt64 left = (UInt64)(current >> 4);
                    UInt64 right = (UInt64)(current & 0x0F);
                    // Unlike ToDecimalWithCheck, this rejects 0xF in either nibble, so data
                    // containing a stop nibble throws a FormatException here.
                    if (left > 9 || right > 9)
                    {
                        throw new FormatException("BCD unknown format");
                    }
                    result = (result * 100) + (left * 10) + right;
                }
            }
            else
            {
                for (int i = startIndex, l = startIndex + byteCount; i < l; ++i)
                {
                    var current = bcd[i];
                    UInt64 left = (UInt64)(current >> 4);
                    UInt64 right = (UInt64)(current & 0x0F);
                    // The same check as in the other branch, applied to every byte before its
                    // digits are added.
                    if(left > 9 || right > 9)
                    {
                        throw new FormatException("BCD unknown format");
                    }
                    result = (result * 100) + (left * 10) + right;
                }
            }
            return result;
        }
    }
}
