/*
 * Packs a three-letter code into 15 bits, five per letter as its offset from 64, first letter
 * highest; Decode unpacks it from two little-endian array bytes, and GetCode and GetBytes pack it
 * back.
 */
using System;
using System.Text;
using AT.Utils.Conversions;

namespace AT.Utils.Wmbus
{
	public class MField
	{
		public static string Decode(byte[] data, int index)
		{
			if (data.Length > (index + 1))
			{
				var code = (ushort)(((data[index + 1] << 8) | data[index]) & 0x7FFF);
				return Decode(code);
			}
			return null;
		}

		public static string Decode(ushort data)
		{
			try
			{
				var b1 = (byte)(data >> 10);
				// Example: 0x0421 gives b1=1, b2=1, b3=1, which decodes to "AAA".
				var b2 = (byte)((data - b1 * 1024) >> 5);
				var b3 = (byte)(data - b1 * 1024 - b2 * 32);
				b1 += 64;
				b2 += 64;
				b3 += 64;

				return (((char)b1).ToString() + ((char)b2).ToString() + ((char)(b3)).ToString()).ToUpper();
			}
			catch (Exception)
			{
				return "";
			}
		}

		public static ushort GetCode(string kod)
		{
			return (ushort)(((ushort)((kod[0] - 64 & 127) << 10) | (ushort)((kod[1] - 64 & 31) << 5)) | (ushort)(kod[2] - 64 & 31));
		}

		public static byte[] GetBytes(string kod)
		{
			return BitConverterExtension.GetBytes(GetCode(kod), true);
		}
	}
}
