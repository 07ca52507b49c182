using AT.Utils.Conversions;

namespace AT.Utils.Checksum
{
	/// <summary>
	/// Obsolete algorithm for protocol support.
	/// </summary>
	public class Crc32 : Crc32Base
	{
		/// <summary>
		/// Computes CRC for given array.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="index">Index in data.</param>
		/// <param name="length">Length for calculating.</param>
		/// <returns></returns>
		public override int CalculateChecksum(byte[] data, int index, int length)
		{
			int result = 0;

			for (int i = index; i < index + length; i++)
			{
				result += data[i];
			}
			return result;
		}

		/// <summary>
		/// Calculates the CRC.
		/// </summary>
		/// <param name="data">The data.</param>
		/// <param name="index">The index.</param>
		/// <param name="length">The length.</param>
		/// <returns></returns>
		public byte[] CalculateCrc(byte[] data, int index, int length)
		{
			var crc = 0;
			for (int i = index; i < index + length; i++)
			{
				crc += data[i];
			}
			var crcBuffer = new byte[4];
			BitConverterExtension.GetBytes(crc, false, crcBuffer, 0);
			return crcBuffer;
		}
	}
}
