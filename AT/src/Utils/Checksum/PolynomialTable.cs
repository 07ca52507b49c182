/*
 * Builds and caches 256-entry CRC lookup tables keyed by polynomial, building each table once and
 * returning the same array on later requests.
 */
namespace AT.Utils.Checksum
{
    using System.Collections.Generic;

    /// <summary>
    /// Generates a table of the computed crc for every possible byte.
    /// </summary>
    internal static class PolynomialTable
    {
        private static readonly Dictionary<ushort, ushort[]> Tables = new Dictionary<ushort, ushort[]>();

        public static ushort[] GetTable(ushort polynomial)
        {
            // The lock makes lookup and insertion one step, so concurrent first requests for a
            // polynomial build and add only one table; without it, Add could throw on a duplicate
            // key.
            lock (Tables)
            {
                ushort[] polynomialTable;
                if (Tables.TryGetValue(polynomial, out polynomialTable))
                {
                    return polynomialTable;
                }
                polynomialTable = GetInitializedTable(polynomial);
                Tables.Add(polynomial, polynomialTable);
                return polynomialTable;
            }
        }

        private static ushort[] GetInitializedTable(ushort polynomial)
        {
            // This is the CRC lookup table
            var crcTable = new ushort[256];

            // Loop through all 256 possible bytes
            for (var i = 0; i < crcTable.Length; i++)
            {
                // Entry i is the CRC of byte i alone from a zero remainder, shifting left and
                // XORing in the polynomial whenever the top bit of remainder XOR data is set.
                ushort remainder = 0;

                // Compute CRC from selected bits
                var b = (ushort)(i << 8);

                for (var bit = 0; bit < 8; bit++)
                {
                    if (((remainder ^ b) & 0x8000) != 0)
                    {
                        remainder = (ushort)((remainder << 1) ^ polynomial);
                    }
                    else
                    {
                        remainder = (ushort)(remainder << 1);
                    }

                    b = (ushort)(b << 1);
                }

                crcTable[i] = remainder;
            }
            return crcTable;
        }
    }
}
