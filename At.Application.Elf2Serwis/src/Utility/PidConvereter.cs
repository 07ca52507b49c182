/*
 * Packs an identifier with an optional leading letter into a uint and back: the letter's offset
 * from '@' goes in the top five bits, and the number, at most 99999999, goes in the lower 27.
 */
using System;
using System.Linq;
namespace At.Application.Elf2Serwis.Utility
{
   internal static class PidConvereter
   {
      public static string Convert(uint? data)
      {
         if (!data.HasValue)
            return null;

         // The top five bits hold the letter, and zero means a plain number.
         uint marker = data.Value >> 27;

         if (marker == 0)
         {
            return data.ToString();
         }

         marker += 64;
         char converted = (char)marker;
         // For example, 'B' gives marker 2, so (2<<27)|12345678 prints as "B12345678" once the
         // marker bits are cleared.
         data ^= (marker << 27);

         return converted + data.ToString().PadLeft(8, '0');
      }
      public static uint? Convert(string pid)
      {

         if (pid == null)
            return null;
         if (pid.Length == 0)
            return null;

         if (pid.Length == 1)
         {
            if (uint.TryParse(pid, out uint value))
               return value;
            else
               return null;
         }

         uint marker = 0;

         uint convertedData;
         if (char.IsLetter(pid.First()))
         {
            // Lower-case letters give markers above 26, so they are rejected below.
            marker = pid.First();
            marker = marker - 64;
            pid = pid.Remove(0, 1);

            if (!uint.TryParse(pid, out convertedData))
               return null;

            if (marker > 26)
               return null;
         }
         else
         {
            if (!uint.TryParse(pid, out convertedData))
               return null;

         }

         if (convertedData > 99999999)
            return null;
         convertedData |= (marker << 27);
         return convertedData;
      }
   }
}
