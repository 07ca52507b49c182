/*
 * Builds a prefix string from the full serial number reply: OBIS, then the producer code, then
 * BlockProduction as uppercase hex with at least two digits; 10 gives 0A and 300 gives 12C.
 */
using System;

using Elf2.Core.EventArgs;

namespace At.Application.Elf2Serwis.Utility
{
    public static class PrefixConverter
    {
        public static string ObjectToString(FullSnReadEventArgs fullSnArgs)
        {
            var prefix = fullSnArgs.Prefixes;

            string blockProductionToHexString = String.Format("{0:X2}", Convert.ToUInt64(prefix.BlockProduction));

            return String.Format("{0}{1}{2}", prefix.OBIS, prefix.ProducerCodeAscii, blockProductionToHexString);
        }
    }
}
