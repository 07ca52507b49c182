/*
 * Converts between primitive numbers and byte sequences in a byte order the caller picks. It also
 * has helpers for dotted IPv4 text, BCD digits, zero-terminated text and UTF-8 strings. Most
 * numeric routines compare the requested order with BitConverter.IsLittleEndian: when they match
 * they use the machine layout (BitConverter or plain shifts), and otherwise they reverse the bytes
 * or shift in the opposite direction. Most writers come in pairs, where the overload without a
 * destination allocates a buffer of the right size and hands it, at offset 0, to the overload that
 * fills a caller's array. No state is kept between calls.
 */
using System;
using System.Linq;

namespace AT.Utils.Conversions
{
	public static class BitConverterExtension
	{
		/// <summary>
		/// Reads two bytes at startIndex as a signed 16-bit value. If the requested order matches
		/// the machine, BitConverter reads in place; otherwise the two bytes are copied, reversed
		/// and read. Example on a little-endian machine with isLittleEndian false: {0x01, 0x02}
		/// becomes {0x02, 0x01} and yields 0x0102 = 258.
		/// </summary>
		public static short ToInt16(this byte[] arr, bool isLittleEndian, int startIndex = 0)
		{
			if (BitConverter.IsLittleEndian == isLittleEndian)
			{
				return BitConverter.ToInt16(arr, startIndex);
			}
			else
			{
				// Reversing a scratch copy rather than arr leaves the caller's bytes in their
				// stored order.
				byte[] buffer = new byte[2];
				Array.Copy(arr, startIndex, buffer, 0, buffer.Length);
				Array.Reverse(buffer);
				return BitConverter.ToInt16(buffer, 0);
			}
		}

		/// <summary>
		/// Same match-or-reverse scheme as ToInt16 but unsigned, so {0xFF, 0xFF} yields 65535
		/// instead of -1.
		/// </summary>
		public static ushort ToUInt16(this byte[] arr, bool isLittleEndian, int startIndex = 0)
		{

			if (BitConverter.IsLittleEndian == isLittleEndian)
			{
				return BitConverter.ToUInt16(arr, startIndex);
			}
			else
			{
				byte[] buffer = new byte[2];
				Array.Copy(arr, startIndex, buffer, 0, buffer.Length);
				Array.Reverse(buffer);
				return BitConverter.ToUInt16(buffer, 0);
			}
		}

		/// <summary>
		/// Builds a 3-byte value with shifts, taking the byte order from isLittleEndian alone
		/// without consulting the machine order. The top byte of the int stays zero, so the result
		/// lies in 0..0xFFFFFF and is never sign-extended: {0xFF, 0xFF, 0xFF} gives 16777215, and
		/// little-endian {0x01, 0x02, 0x03} gives 0x030201.
		/// </summary>
		public static int ToInt24(this byte[] arr, bool isLittleEndian, int startIndex = 0)
		{

			if (isLittleEndian)
			{
				return (((arr[startIndex + 2] << 8) | arr[startIndex + 1]) << 8) | arr[startIndex];
			}
			else
			{
				return (((arr[startIndex] << 8) | arr[startIndex + 1]) << 8) | arr[startIndex + 2];
			}
		}

		/// <summary>
		/// Four-byte signed read using the same match-or-reverse scheme as ToInt16.
		/// </summary>
		public static int ToInt32(this byte[] arr, bool isLittleEndian, int startIndex = 0)
		{
			if (BitConverter.IsLittleEndian == isLittleEndian)
			{
				return BitConverter.ToInt32(arr, startIndex);
			}
			else
			{
				byte[] buffer = new byte[4];
				Array.Copy(arr, startIndex, buffer, 0, buffer.Length);
				Array.Reverse(buffer);
				return BitConverter.ToInt32(buffer, 0);
			}
		}

		public static uint ToUInt32(this byte[] arr, bool isLittleEndian, int startIndex = 0)
		{
			if (BitConverter.IsLittleEndian == isLittleEndian)
			{
				return BitConverter.ToUInt32(arr, startIndex);
			}
			else
			{
				byte[] buffer = new byte[4];
				Array.Copy(arr, startIndex, buffer, 0, buffer.Length);
				Array.Reverse(buffer);
				return BitConverter.ToUInt32(buffer, 0);
			}
		}


		/// <summary>
		/// Assembles the result from two 32-bit halves: buffer holds the high half, which is
		/// shifted left by 32 and ORed with the low half. The bounds check runs first, so
		/// startIndex + 7 is always inside the array.
		/// </summary>
		public static long ToInt64(this byte[] value, bool isLittleEndian, int startIndex)
		{
			long buffer;

			if (value == null)
				throw new ArgumentNullException("value");

			if (startIndex > value.Length - 8 || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex");

			// In this branch byte startIndex is least significant, so {1,0,0,0,0,0,0,0} gives 1;
			// in the other branch it is most significant, so the same bytes give
			// 0x0100000000000000.
			if (BitConverter.IsLittleEndian == isLittleEndian)
			{
				// Each byte is cast to long before shifting; shifting it as an int by 24 would
				// turn a byte of 0x80 or more into a negative int that sign-extends across the
				// upper 32 bits when ORed.
				buffer = (long)value[startIndex + 7] << 24 | 
							(long)value[startIndex + 6] << 16 | 
							(long)value[startIndex + 5] << 8 | 
							value[startIndex + 4];
				return (long)value[startIndex + 3] << 24 | 
							(long)value[startIndex + 2] << 16 | 
							(long)value[startIndex + 1] << 8 | 
							value[startIndex] | 
							buffer << 32;				
			}
			else
			{
				buffer = (long)value[startIndex] << 24 | 
							(long)value[startIndex + 1] << 16 | 
							(long)value[startIndex + 2] << 8 | 
							value[startIndex + 3];
				return (long)value[startIndex + 4] << 24 | 
							(long)value[startIndex + 5] << 16 | 
							(long)value[startIndex + 6] << 8 | 
							value[startIndex + 7] | 
							buffer << 32;
			}
		}

		/// <summary>
		/// Float read that reverses a 4-byte copy when the orders differ, so the caller's bytes are
		/// not reordered.
		/// </summary>
		public static float ToSingle(this byte[] value, bool isLittleEndian, int startIndex)
		{
			if (BitConverter.IsLittleEndian == isLittleEndian)
			{
				return BitConverter.ToSingle(value, startIndex);
			}
			else
			{
				byte[] buffer = new byte[4];
				Array.Copy(value, startIndex, buffer, 0, 4);
				Array.Reverse(buffer);
				return BitConverter.ToSingle(buffer, 0);
			}
		}

		/// <summary>
		/// Double read; on a mismatch the 8 bytes returned by GetSubArray(startIndex, 8) are
		/// reversed before BitConverter interprets them.
		/// </summary>
		public static double ToDouble(this byte[] value, bool isLittleEndian, int startIndex)
		{
			if (BitConverter.IsLittleEndian == isLittleEndian)
			{
				return BitConverter.ToDouble(value, startIndex);
			}
			else
			{
				byte[] buffer = value.GetSubArray(startIndex, 8);
				Array.Reverse(buffer);
				return BitConverter.ToDouble(buffer, 0);
			}
		}

		/// <summary>
		/// Allocates four bytes and lets the float overload that writes into an array fill them at
		/// offset 0.
		/// </summary>
		public static byte[] GetBytes(this float value, bool isLittleEndian)
		{
			byte[] buffer = new byte[4];
			GetBytes(value, isLittleEndian, buffer, 0);
			return buffer;
		}

		/// <summary>
		/// Takes the machine-order bytes from BitConverter and reverses all eight only when the
		/// requested order differs.
		/// </summary>
		public static byte[] GetBytes(this double value, bool isLittleEndian)
		{
			byte[] buffer = BitConverter.GetBytes(value);
			if (BitConverter.IsLittleEndian != isLittleEndian)
			{
				Array.Reverse(buffer);
			}
			return buffer;
		}

		/// <summary>
		/// Parses dotted text into four bytes at startIndex. Which part lands first depends only on
		/// the machine: on a little-endian machine the first dotted part goes to startIndex,
		/// otherwise the fourth does. Each part goes through byte.Parse, so a part above 255 or not
		/// numeric throws, fewer than four parts throws when indexing parts, and parts beyond the
		/// fourth are ignored.
		/// </summary>
		public static void StringToIpAddressBytes(String ipString, byte[] bytes, int startIndex)
		{
			if (bytes == null)
				throw new System.ArgumentNullException("bytes");

			// Rejecting any startIndex beyond Length - 4 guarantees all four writes land inside
			// bytes before parsing starts.
			if (startIndex > bytes.Length - 4 || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex");

			String[] parts = ipString.Split('.');
			if (BitConverter.IsLittleEndian)
			{				
				bytes[startIndex] = byte.Parse(parts[0]);
				bytes[startIndex+1] = byte.Parse(parts[1]);
				bytes[startIndex+2] = byte.Parse(parts[2]);
				bytes[startIndex+3] = byte.Parse(parts[3]);
			}
			else
			{
				bytes[startIndex] = byte.Parse(parts[3]);
				bytes[startIndex + 1] = byte.Parse(parts[2]);
				bytes[startIndex + 2] = byte.Parse(parts[1]);
				bytes[startIndex + 3] = byte.Parse(parts[0]);
			}			
		}
		/// <summary>
		/// Reverses the bit order of one byte with a multiply, a mask and a modulo. The multiply
		/// lays down several shifted copies of the byte in a 64-bit value, the mask keeps one bit
		/// per copy at spaced positions, and % 1023, which adds up the 10-bit groups of a number,
		/// collects those bits in reversed order. Example: 0x01 gives 0x80, and 0x03 gives 0xC0.
		/// </summary>
		public static Byte ReverseBits(Byte value)
		{
			UInt64 res = (UInt64)((value * 0x0202020202UL & 0x010884422010UL) % 1023);
			return (byte)res;

		}

		/// <summary>
		/// Convert array of BCD codded byte to ulong value(with check of values)
		/// </summary>
		public static UInt64 BcdToUInt64IntWithCheck(this byte[] bcd, bool isLittleEndian, int index, int length)
		{
			// Reads length bytes from index, each holding two decimal digits with the high nibble
			// first, and appends every digit to res by multiplying by 10 per digit. With
			// isLittleEndian true the bytes are taken from last to first, so {0x34, 0x12} gives
			// 1234; with false, {0x12, 0x34} gives 1234. Length 0 never enters the loop and
			// returns 0.
			UInt64 res = 0;
			for (int i = index; i < index + length; i++)
			{
				// indexRev mirrors i inside the range: with index 2 and length 3, i = 2, 3, 4 maps
				// to 4, 3, 2.
				int indexRev = isLittleEndian ? index + length - 1 - (i - index) : i;
				byte lowPart = bcd[indexRev];
				UInt64 high = (UInt64)(lowPart >> 4);
				UInt64 low = (UInt64)(lowPart & 0x0F);
				if ((high & 0xF0) != 0 || (low & 0xF0) != 0)
					throw new FormatException("BCD unknown format");
				// A low nibble of 0x0F acts as filler and appends only the high digit, so 0x5F
				// adds 5; when only the high nibble is 0x0F, the byte adds nothing.
				if (low == 0x0F)
					res = res * 10 + high;
				else if (high != 0x0F)
					res = res * 100 + high * 10 + low;
			}
			return res;
		}

		/// <summary>
		/// Unsigned counterpart of ToInt64 with the same two-half assembly and bounds check; eight
		/// 0xFF bytes give ulong.MaxValue.
		/// </summary>
		public static ulong ToUInt64(this byte[] value, bool isLittleEndian, int startIndex) 
		{
			ulong buffer;

			if(value == null)
				throw new ArgumentNullException("value");

			if(startIndex > value.Length - 8 || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex");

			if (BitConverter.IsLittleEndian == isLittleEndian)
			{
				buffer = (ulong)value[startIndex + 7] << 24 | 
							(ulong)value[startIndex + 6] << 16 | 
							(ulong)value[startIndex + 5] << 8 | 
							value[startIndex + 4];
				return (ulong)value[startIndex + 3] << 24 | 
							(ulong)value[startIndex + 2] << 16 | 
							(ulong)value[startIndex + 1] << 8 | 
							value[startIndex] | 
							buffer << 32;
			}
			else 
			{
				buffer = (ulong)value[startIndex] << 24 | 
							(ulong)value[startIndex + 1] << 16 | 
							(ulong)value[startIndex + 2] << 8 | 
							value[startIndex + 3];
				return (ulong)value[startIndex + 4] << 24 | 
							(ulong)value[startIndex + 5] << 16 | 
							(ulong)value[startIndex + 6] << 8 | 
							value[startIndex + 7] | 
							buffer << 32;
			}
		}

		/// <summary>
		/// Reads 0 to 4 bytes into a uint by shifting the running result left 8 bits and ORing in
		/// the next byte, most significant first. Shorter lengths leave the upper bytes zero:
		/// {0x12, 0x34, 0x56} read first to last with length 3 gives 0x00123456.
		/// </summary>
		public static uint ToUInt32(this byte[] data, bool isLittleEndian, int startIndex, int length)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}
			if (startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", "startIndex can't be less than 0");
			}
			if (length < 0)
			{
				throw new ArgumentOutOfRangeException("length", "length can't be less than 0");
			}
			if (length > 4)
			{
				throw new ArgumentOutOfRangeException("length", "length can't be greater than 4");
			}
			if (startIndex + length > data.Length)
			{
				throw new ArgumentException("array is too short", "data");
			}
			// Zero length has to return here because the do-while below runs at least once and
			// would read a byte.
			if (length == 0)
				return 0;
			
			UInt32 res = 0;

			// When the requested order differs from the machine's, the bytes are taken first to
			// last, so the first byte ends up most significant; otherwise the walk starts at the
			// last byte.
			if (BitConverter.IsLittleEndian != isLittleEndian)
			{
				int end = startIndex + length;

				do
				{
					res <<= 8;
					res |= data[startIndex];
					startIndex++;
				} while (startIndex < end);

				return res;
			}
			else
			{

				// end marks the first byte; startIndex moves to the last one and counts down to
				// end inclusive. With startIndex 0 and length 2, {0x34, 0x12} yields 0x1234.
				int end = startIndex;
				startIndex += (length - 1);

				do
				{
					res <<= 8;
					res |= data[startIndex];
					startIndex--;
				} while (startIndex >= end);

				return res;
			}
		}

		/// <summary>
		/// Signed version of the length-limited read. Lengths below 4 are not sign-extended, so
		/// {0xFF, 0xFF} with length 2 gives 65535, and only length 4 can give a negative result.
		/// </summary>
		public static int ToInt32(this byte[] data, bool isLittleEndian, int startIndex, int length)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}
			if (startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", "startIndex can't be less than 0");
			}
			if (length < 0)
			{
				throw new ArgumentOutOfRangeException("length", "length can't be less than 0");
			}
			if (length > 4)
			{
				throw new ArgumentOutOfRangeException("length", "length can't be greater than 4");
			}
			if (startIndex + length > data.Length)
			{
				throw new ArgumentException("array is too short", "data");
			}
			int res = 0;

			if (BitConverter.IsLittleEndian != isLittleEndian)
			{
				int end = startIndex + length;

				do
				{
					res <<= 8;
					res |= data[startIndex];
					startIndex++;
				} while (startIndex < end);

				return res;
			}
			else
			{

				int end = startIndex;
				startIndex += (length - 1);

				do
				{
					res <<= 8;
					res |= data[startIndex];
					startIndex--;
				} while (startIndex >= end);

				return res;
			}
		}


		/// <summary>
		/// Allocates exactly length bytes and delegates; the bounds check and the 1..4 rule live in
		/// the overload below.
		/// </summary>
		public static byte[] GetBytes(this int value, bool isLittleEndian, int length)
		{
			byte[] buffer = new byte[length];
			GetBytes(value, isLittleEndian, length, buffer, 0);
			return buffer;
		}
		

		/// <summary>
		/// Writes the lowest length bytes of value at startIndex and drops the higher ones. For
		/// 0x12345678 with length 2, the branch for a matching order writes {0x78, 0x56} and the
		/// other branch writes {0x56, 0x78}.
		/// </summary>
		public static void GetBytes(this int value, bool isLittleEndian, int length, byte[] bytes, int startIndex)
		{
			if (bytes == null)
			{
				throw new ArgumentNullException("bytes");
			}
			if (startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", "startIndex can't be less than 0");
			}
			if (startIndex + length > bytes.Length)
			{
				throw new ArgumentException("array is too short", "bytes");
			}

			if (BitConverter.IsLittleEndian == isLittleEndian)
			{
				switch (length)
				{
					case 4:
						bytes[startIndex] = (byte)value;
						bytes[startIndex + 1] = (byte)(value >> 8);
						bytes[startIndex + 2] = (byte)(value >> 16);
						bytes[startIndex + 3] = (byte)(value >> 24);
					return;
					case 3:
						bytes[startIndex] = (byte)value;
						bytes[startIndex + 1] = (byte)(value >> 8);
						bytes[startIndex + 2] = (byte)(value >> 16);
					return;
					case 2:
						bytes[startIndex] = (byte)value;
						bytes[startIndex + 1] = (byte)(value >> 8);
					return;
					case 1:
						bytes[startIndex] = (byte)value;
					return;
				}
			}
			else
			{
				switch (length)
				{
					case 4:
						bytes[startIndex] = (byte)(value >> 24);
						bytes[startIndex + 1] = (byte)(value >> 16);
						bytes[startIndex + 2] = (byte)(value >> 8);
						bytes[startIndex + 3] = (byte)value;
					return;
					case 3:
						bytes[startIndex] = (byte)(value >> 16);
						bytes[startIndex + 1] = (byte)(value >> 8);
						bytes[startIndex + 2] = (byte)value;
					return;
					case 2:
						bytes[startIndex] = (byte)(value >> 8);
						bytes[startIndex + 1] = (byte)value;
					return;
					case 1:
						bytes[startIndex] = (byte)value;
					return;
				}
			}
			// Every case returns, so reaching this throw means length was outside 1..4. The bounds
			// check runs earlier, so a length too large for the array reports the array instead.
			throw new ArgumentOutOfRangeException("length", "length is out of range <1; 4>");
		}

		/// <summary>
		/// Unsigned twin of the length-limited int writer, allocating length bytes before
		/// delegating.
		/// </summary>
		public static byte[] GetBytes(this uint value, bool isLittleEndian, int length)
		{
			byte[] buffer = new byte[length];
			GetBytes(value, isLittleEndian, length, buffer, 0);
			return buffer;
		}
		public static void GetBytes(this uint value, bool isLittleEndian, int length, byte[] bytes, int startIndex)
		{
			if (bytes == null)
			{
				throw new ArgumentNullException("bytes");
			}
			if (startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", "startIndex can't be less than 0");
			}
			if (startIndex + length > bytes.Length)
			{
				throw new ArgumentException("array is too short", "bytes");
			}

			if (BitConverter.IsLittleEndian == isLittleEndian)
			{
				switch (length)
				{
					case 4:
						bytes[startIndex] = (byte)value;
						bytes[startIndex + 1] = (byte)(value >> 8);
						bytes[startIndex + 2] = (byte)(value >> 16);
						bytes[startIndex + 3] = (byte)(value >> 24);
						return;
					case 3:
						bytes[startIndex] = (byte)value;
						bytes[startIndex + 1] = (byte)(value >> 8);
						bytes[startIndex + 2] = (byte)(value >> 16);
						return;
					case 2:
						bytes[startIndex] = (byte)value;
						bytes[startIndex + 1] = (byte)(value >> 8);
						return;
					case 1:
						bytes[startIndex] = (byte)value;
						return;
				}
			}
			else
			{
				switch (length)
				{
					case 4:
						bytes[startIndex] = (byte)(value >> 24);
						bytes[startIndex + 1] = (byte)(value >> 16);
						bytes[startIndex + 2] = (byte)(value >> 8);
						bytes[startIndex + 3] = (byte)value;
						return;
					case 3:
						bytes[startIndex] = (byte)(value >> 16);
						bytes[startIndex + 1] = (byte)(value >> 8);
						bytes[startIndex + 2] = (byte)value;
						return;
					case 2:
						bytes[startIndex] = (byte)(value >> 8);
						bytes[startIndex + 1] = (byte)value;
						return;
					case 1:
						bytes[startIndex] = (byte)value;
						return;
				}
			}
			throw new ArgumentOutOfRangeException("length", "length is out of range <1; 4>");
		}

		/// <summary>
		/// Fixed four-byte writer; the checks confirm startIndex through startIndex + 3 exist
		/// before any byte is written, so a rejected call leaves bytes unchanged.
		/// </summary>
		public static void GetBytes(this uint value, bool isLittleEndian, byte[] bytes, int startIndex = 0)
		{
			if (bytes == null)
			{
				throw new ArgumentNullException("bytes");
			}
			if (startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", "startIndex can't be less than 0");
			}
			if (startIndex + 4 > bytes.Length)
			{
				throw new ArgumentException("array is too short", "bytes");
			}

			if (BitConverter.IsLittleEndian == isLittleEndian)
			{
				bytes[startIndex] = (byte)value;
				bytes[startIndex + 1] = (byte)(value >> 8);
				bytes[startIndex + 2] = (byte)(value >> 16);
				bytes[startIndex + 3] = (byte)(value >> 24);
			}
			else
			{
				bytes[startIndex] = (byte)(value >> 24);
				bytes[startIndex + 1] = (byte)(value >> 16);
				bytes[startIndex + 2] = (byte)(value >> 8);
				bytes[startIndex + 3] = (byte)value;

			}
		}
		public static byte[] GetBytes(this uint value, bool isLittleEndian)
		{
			byte[] buffer = new byte[4];
			GetBytes(value, isLittleEndian, buffer, 0);
			return buffer;
		}
		public static void GetBytes(this int value, bool isLittleEndian, byte[] bytes, int startIndex = 0)
		{
			if (bytes == null)
			{
				throw new ArgumentNullException("bytes");
			}
			if (startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", "startIndex can't be less than 0");
			}
			if (startIndex + 4 > bytes.Length)
			{
				throw new ArgumentException("array is too short", "bytes");
			}

			if (BitConverter.IsLittleEndian == isLittleEndian)
			{
				bytes[startIndex] = (byte)value;
				bytes[startIndex + 1] = (byte)(value >> 8);
				bytes[startIndex + 2] = (byte)(value >> 16);
				bytes[startIndex + 3] = (byte)(value >> 24);
			}
			else
			{
				bytes[startIndex] = (byte)(value >> 24);
				bytes[startIndex + 1] = (byte)(value >> 16);
				bytes[startIndex + 2] = (byte)(value >> 8);
				bytes[startIndex + 3] = (byte)value;

			}
		}

		public static byte[] GetBytes(this int value, bool isLittleEndian)
		{
			byte[] buffer = new byte[4];
			GetBytes(value, isLittleEndian, buffer, 0);
			return buffer;
		}
		/// <summary>
		/// Two-byte writer; each cast to byte keeps only the low 8 bits of the shifted value, so -2
		/// (0xFFFE) writes 0xFE then 0xFF in the matching-order branch.
		/// </summary>
		public static void GetBytes(this short value, bool isLittleEndian, byte[] bytes, int startIndex = 0)
		{
			if (bytes == null)
			{
				throw new ArgumentNullException("bytes");
			}
			if (startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", "startIndex can't be less than 0");
			}
			if (startIndex + 2 > bytes.Length)
			{
				throw new ArgumentException("array is too short", "bytes");
			}

			if (BitConverter.IsLittleEndian == isLittleEndian)
			{
				bytes[startIndex] = (byte)(value);
				bytes[startIndex + 1] = (byte)(value >> 8);
			}
			else
			{
				bytes[startIndex] = (byte)(value >> 8);
				bytes[startIndex + 1] = (byte)(value);

			}
		}
		public static byte[] GetBytes(this short value, bool isLittleEndian)
		{
			byte[] buffer = new byte[2];
			GetBytes(value, isLittleEndian, buffer, 0);
			return buffer;
		}
		public static void GetBytes(this ushort value, bool isLittleEndian, byte[] bytes, int startIndex = 0)
		{
			if (bytes == null)
			{
				throw new ArgumentNullException("bytes");
			}
			if (startIndex < 0)
			{
				throw new ArgumentOutOfRangeException("startIndex", "startIndex can't be less than 0");
			}
			if (startIndex + 2 > bytes.Length)
			{
				throw new ArgumentException("array is too short", "bytes");
			}

			if (BitConverter.IsLittleEndian == isLittleEndian)
			{
				bytes[startIndex] = (byte)(value);
				bytes[startIndex + 1] = (byte)(value >> 8);
			}
			else
			{
				bytes[startIndex] = (byte)(value >> 8);
				bytes[startIndex + 1] = (byte)(value);

			}
		}
		public static byte[] GetBytes(this ushort value, bool isLittleEndian)
		{
			byte[] buffer = new byte[2];
			GetBytes(value, isLittleEndian, buffer, 0);
			return buffer;
		}
		/// <summary>
		/// Checking startIndex &gt; Length - 8 rejects any start that leaves fewer than eight
		/// bytes, including every array shorter than eight.
		/// </summary>
		public static void GetBytes(this ulong value, bool isLittleEndian, byte[] bytes, int startIndex = 0)
		{
			if (bytes == null)
				throw new System.ArgumentNullException("bytes");

			if (startIndex > bytes.Length - 8 || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex");

			if (BitConverter.IsLittleEndian == isLittleEndian)
			{
				bytes[startIndex] = (byte)value;
				bytes[startIndex + 1] = (byte)(value >> 8);
				bytes[startIndex + 2] = (byte)(value >> 16);
				bytes[startIndex + 3] = (byte)(value >> 24);
				bytes[startIndex + 4] = (byte)(value >> 32);
				bytes[startIndex + 5] = (byte)(value >> 40);
				bytes[startIndex + 6] = (byte)(value >> 48);
				bytes[startIndex + 7] = (byte)(value >> 56);
			}
			else
			{
				bytes[startIndex] = (byte)(value >> 56);
				bytes[startIndex + 1] = (byte)(value >> 48);
				bytes[startIndex + 2] = (byte)(value >> 40);
				bytes[startIndex + 3] = (byte)(value >> 32);
				bytes[startIndex + 4] = (byte)(value >> 24);
				bytes[startIndex + 5] = (byte)(value >> 16);
				bytes[startIndex + 6] = (byte)(value >> 8);
				bytes[startIndex + 7] = (byte)value;
			}
		}
		public static byte[] GetBytes(this ulong value, bool isLittleEndian)
		{
			byte[] buffer = new byte[8];
			GetBytes(value, isLittleEndian, buffer, 0);
			return buffer;
		}

		public static string ToIpAddressString(this byte[] value, int startIndex)
		{
			
			char[] ch = new Char[15];
			int chInd = ch.Length;
			byte a1 = value[startIndex];
			byte a2 = value[startIndex+1];
			byte a3 = value[startIndex+2];
			byte a4 = value[startIndex+3];

			// The do-while emits at least one digit, so a zero byte still prints as "0".
			do
			{
				ch[--chInd] = (Char)('0' + (a4 % 10));
				a4 /= 10;
			}
			while (a4 > 0);
			ch[--chInd] = '.';
			do
			{
				ch[--chInd] = (Char)('0' + (a3 % 10));
				a3 /= 10;
			}
			while (a3 > 0);
			ch[--chInd] = '.';
			do
			{
				ch[--chInd] = (Char)('0' + (a2 % 10));
				a2 /= 10;
			}
			while (a2 > 0);
			ch[--chInd] = '.';
			do
			{
				ch[--chInd] = (Char)('0' + (a1 % 10));
				a1 /= 10;
			}
			while (a1 > 0);
			// chInd is the index of the first written char, so ch.Length - chInd is the text
			// length.
			return new String(ch, chInd, ch.Length - chInd);
			
		}

		/// <summary>
		/// Eight-byte signed writer; &gt;&gt; on long is arithmetic, but each byte cast keeps only
		/// the low 8 bits, so the written pattern equals the ulong writer's for the same bits.
		/// </summary>
		public static void GetBytes(this long value, bool isLittleEndian, byte[] bytes, int startIndex = 0)
		{
			if (bytes == null)
				throw new System.ArgumentNullException("bytes");

			if (startIndex > bytes.Length - 8 || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex");

			if (BitConverter.IsLittleEndian == isLittleEndian)
			{
				bytes[startIndex + 0] = (byte)(value >> 0);
				bytes[startIndex + 1] = (byte)(value >> 8);
				bytes[startIndex + 2] = (byte)(value >> 16);
				bytes[startIndex + 3] = (byte)(value >> 24);
				bytes[startIndex + 4] = (byte)(value >> 32);
				bytes[startIndex + 5] = (byte)(value >> 40);
				bytes[startIndex + 6] = (byte)(value >> 48);
				bytes[startIndex + 7] = (byte)(value >> 56);
			}
			else
			{
				bytes[startIndex] = (byte)(value >> 56);
				bytes[startIndex + 1] = (byte)(value >> 48);
				bytes[startIndex + 2] = (byte)(value >> 40);
				bytes[startIndex + 3] = (byte)(value >> 32);
				bytes[startIndex + 4] = (byte)(value >> 24);
				bytes[startIndex + 5] = (byte)(value >> 16);
				bytes[startIndex + 6] = (byte)(value >> 8);
				bytes[startIndex + 7] = (byte)value;
			}
		}	
		public static byte[] GetBytes(this long value, bool isLittleEndian)
		{
			byte[] buffer = new byte[8];
			GetBytes(value, isLittleEndian, buffer, 0);
			return buffer;
		}
		/// <summary>
		/// Gets the machine-order float bytes from BitConverter and copies them in that order when
		/// the requested order matches, reversed otherwise.
		/// </summary>
		public static void GetBytes(this float value, bool isLittleEndian, byte[] bytes, int startIndex = 0)
		{
			byte[] tmp = BitConverter.GetBytes(value);

			if (BitConverter.IsLittleEndian == isLittleEndian)
			{

				bytes[startIndex] = tmp[0];
				bytes[startIndex + 1] = tmp[1];
				bytes[startIndex + 2] = tmp[2];
				bytes[startIndex + 3] = tmp[3];
			}
			else
			{
				bytes[startIndex] = tmp[3];
				bytes[startIndex + 1] = tmp[2];
				bytes[startIndex + 2] = tmp[1];
				bytes[startIndex + 3] = tmp[0];

			}
		}	
		/// <summary>
		/// Decodes up to length bytes as UTF-8 and stops at the first zero byte. {0x41, 0x42, 0x00,
		/// 0x43} with index 0 and length 4 finds the zero at 2, shrinks length to 2 and returns
		/// "AB"; without a zero byte the whole range is decoded.
		/// </summary>
		public static String ToAsciiString(this byte[] arr, int index, int length)
		{
			int i = index;
			int maxSizeIndex = index + length - 1;
			do
			{
				if (arr[i] == 0)
				{
					length = i - index;
					break;
				}
				i++;
			} while (i <= maxSizeIndex);
			return System.Text.Encoding.UTF8.GetString(arr, index, length);
		}
		/// <summary>
		/// Encodes the chosen characters as UTF-8 straight into bytes at startIndex.
		/// </summary>
		public static void GetBytes(String value, int charIndex, int charCount, byte[] bytes, int startIndex)
		{
			if (bytes == null)
				throw new ArgumentNullException("bytes");

			if (startIndex > bytes.Length - charCount || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex");

			System.Text.Encoding.UTF8.GetBytes(value, charIndex, charCount, bytes, startIndex);
		}
		/// <summary>
		/// Encodes into a zeroed scratch buffer of length bytes, then copies the whole buffer, so
		/// exactly length bytes are written and any room after the text is zero-filled: "AB" with
		/// length 4 writes 'A', 'B', 0, 0. If the encoded text needs more than length bytes,
		/// Encoding.GetBytes throws.
		/// </summary>
		public static void GetBytes(String value, int charIndex, int charCount, byte[] bytes, int startIndex, int length)
		{
			if (bytes == null)
				throw new ArgumentNullException("bytes");

			if (startIndex > bytes.Length - charCount || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex");
			byte[] buffer = new byte[length];
			System.Text.Encoding.UTF8.GetBytes(value, charIndex, charCount, buffer, 0);
			Array.Copy(buffer, 0, bytes, startIndex, buffer.Length);
		}

		/// <summary>
		/// Decodes the whole array as UTF-8 with no reversal.
		/// </summary>
		public static String ToString(byte[] array)
		{
			if (array == null)
				throw new ArgumentNullException("array");
			return ToString(array, 0, array.Length, false);
		}

		public static String ToString(byte[] array, bool isLittleEndian)
		{
			if (array == null)
				throw new ArgumentNullException("array");
			return ToString(array, 0, array.Length, isLittleEndian);
		}

		/// <summary>
		/// With isLittleEndian true, the byteCount bytes from index are reversed on the array
		/// returned by ArrayExtensions.Clone before decoding, so the text is read last byte first.
		/// False decodes the range as stored.
		/// </summary>
		public static String ToString(byte[] array, int index, int byteCount, bool isLittleEndian)
		{
			if (array == null)
				throw new ArgumentNullException("array");


			if (isLittleEndian)
			{
				array = ArrayExtensions.Clone(array);
				Array.Reverse(array, index, byteCount);
			}

			return System.Text.Encoding.UTF8.GetString(array, index, byteCount);
		} 
		public static String ToIPv4AddressString(this byte[] arr, int index)
		{
			return String.Join(".", arr[index], arr[index + 1], arr[index + 2], arr[index + 3]);
		}
		/// <summary>
		/// Writes the dotted parts in text order, first part at index, whatever the machine byte
		/// order, unlike StringToIpAddressBytes. byte.Parse throws for a part that is not a number
		/// from 0 to 255, and fewer than four parts throws when indexing parts.
		/// </summary>
		public static void Pv4AddressStringToBytes(String address, byte[] destinationArr, int index)
		{

			String[] parts = address.Split('.');
			destinationArr[index] = Byte.Parse(parts[0]);
			destinationArr[index + 1] = Byte.Parse(parts[1]);
			destinationArr[index + 2] = Byte.Parse(parts[2]);
			destinationArr[index + 3] = Byte.Parse(parts[3]);

			
		}
	}
}
