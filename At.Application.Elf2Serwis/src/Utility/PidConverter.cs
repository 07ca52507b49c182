/*
 * Converts a numeric PID to text and back. The top five bits of the 32-bit value hold an optional
 * letter code (1 for 'A' up to 26 for 'Z'), and the lower 27 bits hold a number of up to eight
 * decimal digits.
 */
using System;
using System.Linq;

namespace At.Application.Elf2Serwis.Utility
{
    public static class PidConverter
    {
        public static string Convert(uint? data)
        {
            if (data == null)
                return null;

            // Example: 134217851 shifted right by 27 gives 1, so the text is 'A' plus 123 padded
            // to A00000123. A value below 2^27 has no letter and prints as plain digits.
            var addon = data.Value >> 27;
            if (addon == 0)
                return data.ToString();

            addon += 64;
            var letter = (char)addon;

            data = data ^ (addon << 27);
            return letter + data.ToString().PadLeft(8, '0');
        }
        public static uint? Convert(string pid)
        {

            if (pid == null)
                return null;
            if (pid.Length == 0)
                return null;
            // A single character is read only as a digit; a lone letter gives null.
            if (pid.Length == 1)
            {
                if (uint.TryParse(pid, out uint v))
                {
                    return v;
                }
                else
                {
                    return null;
                }
            }
            uint addon = 0;
            if (char.IsLetter(pid.First()))
            {
                // The character code minus 64 turns 'A'..'Z' into 1..26; any other letter falls
                // outside the range check below and gives null.
                addon = pid.First();
                addon -= 64;
                pid = pid.Remove(0, 1);
                if (!uint.TryParse(pid, out uint v))
                {
                    return null;
                }
                else
                {
                    var range = Enumerable.Range(1, 26).ToList();
                    if (!range.Contains((int)addon))
                        return null;
                }

            }
            else
            {
                if (!uint.TryParse(pid, out uint v))
                {
                    return null;
                }
            }

            if (!uint.TryParse(pid, out uint value))
            {
                return null;
            }
            else
            {
                // At most eight digits keeps the number below 2^27, so it does not overlap the
                // letter bits set by the shift.
                if (value > 99999999)
                {
                    return null;
                }
                else
                {
                    value = value | (addon << 27);
                    return value;
                }
            }
        }
    }
}
