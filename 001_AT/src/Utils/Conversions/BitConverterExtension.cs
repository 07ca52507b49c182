using System;
using System.Linq;

namespace AT.Utils.Conversions
{
	public static class BitConverterExtension
	{
		public static short ToInt16(this byte[] arr, bool littleEndian, int index)
		{
			if (BitConverter.IsLittleEndian == littleEndian)
			{
				return BitConverter.ToInt16(arr, index);
			}
			else
			{
				byte[] buffer = new byte[2];
				Array.Copy(arr, index, buffer, 0, buffer.Length);
				Array.Reverse(buffer);
				return BitConverter.ToInt16(buffer, 0);
			}
		}

		public static ushort ToUInt16(this byte[] arr, bool littleEndian, int index)
		{

			if (BitConverter.IsLittleEndian == littleEndian)
			{
				return BitConverter.ToUInt16(arr, index);
			}
			else
			{
				byte[] buffer = new byte[2];
				Array.Copy(arr, index, buffer, 0, buffer.Length);
				Array.Reverse(buffer);
				return BitConverter.ToUInt16(buffer, 0);
			}
		}

		public static int ToInt24(this byte[] arr, bool littleEndian, int index)
		{

			if (littleEndian)
			{
				return (((arr[index + 2] << 8) | arr[index + 1]) << 8) | arr[index];
			}
			else
			{
				return (((arr[index] << 8) | arr[index + 1]) << 8) | arr[index + 2];
			}
		}

		public static int ToInt32(this byte[] arr, bool littleEndian, int index)
		{
			if (BitConverter.IsLittleEndian == littleEndian)
			{
				return BitConverter.ToInt32(arr, index);
			}
			else
			{
				byte[] buffer = new byte[4];
				Array.Copy(arr, index, buffer, 0, buffer.Length);
				Array.Reverse(buffer);
				return BitConverter.ToInt32(buffer, 0);
			}
		}

		public static uint ToUInt32(this byte[] arr, bool littleEndian, int index)
		{
			if (BitConverter.IsLittleEndian == littleEndian)
			{
				return BitConverter.ToUInt32(arr, index);
			}
			else
			{
				byte[] buffer = new byte[4];
				Array.Copy(arr, index, buffer, 0, buffer.Length);
				Array.Reverse(buffer);
				return BitConverter.ToUInt32(buffer, 0);
			}
		}


		public static long ToInt64(this byte[] value, bool littleEndian, int startIndex)
		{
			long buffer;

			if (value == null)
				throw new ArgumentNullException("value");

			if (startIndex > value.Length - 8 || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex");

			if (BitConverter.IsLittleEndian == littleEndian)
			{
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

		public static float ToSingle(this byte[] value, bool littleEndian, int startIndex)
		{
			if (BitConverter.IsLittleEndian == littleEndian)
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

		public static double ToDouble(this byte[] value, bool littleEndian, int startIndex)
		{
			if (BitConverter.IsLittleEndian == littleEndian)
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

		public static byte[] GetBytes(this float value, bool littleEndian)
		{
			byte[] buffer = new byte[4];
			GetBytes(value, littleEndian, buffer, 0);
			return buffer;
		}

		public static byte[] GetBytes(this double value, bool littleEndian)
		{
			byte[] buffer = BitConverter.GetBytes(value);
			if (BitConverter.IsLittleEndian != littleEndian)
			{
				Array.Reverse(buffer);
			}
			return buffer;
		}

		public static void StringToIpAddressBytes(String ipString, byte[] destinationArray, int destinationIndex)
		{
			if (destinationArray == null)
				throw new System.ArgumentNullException("destinationArray");

			if (destinationIndex > destinationArray.Length - 4 || destinationIndex < 0)
				throw new ArgumentOutOfRangeException("destinationIndex");

			String[] parts = ipString.Split('.');
			if (BitConverter.IsLittleEndian)
			{				
				destinationArray[destinationIndex] = byte.Parse(parts[0]);
				destinationArray[destinationIndex+1] = byte.Parse(parts[1]);
				destinationArray[destinationIndex+2] = byte.Parse(parts[2]);
				destinationArray[destinationIndex+3] = byte.Parse(parts[3]);
			}
			else
			{
				destinationArray[destinationIndex] = byte.Parse(parts[3]);
				destinationArray[destinationIndex + 1] = byte.Parse(parts[2]);
				destinationArray[destinationIndex + 2] = byte.Parse(parts[1]);
				destinationArray[destinationIndex + 3] = byte.Parse(parts[0]);
			}			
		}
		public static Byte ReverseBits(Byte value)
		{
			UInt64 res = (UInt64)((value * 0x0202020202UL & 0x010884422010UL) % 1023);
			return (byte)res;

		}

		/// <summary>
		/// Convert array of BCD codded byte to ulong value(with check of values)
		/// </summary>
		public static UInt64 BcdToUInt64IntWithCheck(this byte[] bcd, bool littleEndian, int index, int length)
		{
			UInt64 res = 0;
			for (int i = index; i < index + length; i++)
			{
				int indexRev = littleEndian ? index + length - 1 - (i - index) : i;
				byte lowPart = bcd[indexRev];
				UInt64 high = (UInt64)(lowPart >> 4);
				UInt64 low = (UInt64)(lowPart & 0x0F);
				if ((high & 0xF0) != 0 || (low & 0xF0) != 0)
					throw new FormatException("BCD unknown format");
				if (low == 0x0F)
					res = res * 10 + high;
				else if (high != 0x0F)
					res = res * 100 + high * 10 + low;
			}
			return res;
		}

		public static ulong ToUInt64(this byte[] value, bool littleEndian, int startIndex) 
		{
			ulong buffer;

			if(value == null)
				throw new ArgumentNullException("value");

			if(startIndex > value.Length - 8 || startIndex < 0)
				throw new ArgumentOutOfRangeException("startIndex");

			if (BitConverter.IsLittleEndian == littleEndian)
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

		public static uint ToUInt32(this byte[] data, bool littleEndian, int index, int size)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}
			if (index < 0)
			{
				throw new ArgumentOutOfRangeException("index", "index can't be less than 0");
			}
			if (size < 0)
			{
				throw new ArgumentOutOfRangeException("size", "size can't be less than 0");
			}
			if (size > 4)
			{
				throw new ArgumentOutOfRangeException("size", "size can't be greater than 4");
			}
			if (index + size > data.Length)
			{
				throw new ArgumentException("array is too short", "data");
			}
			if (size == 0)
				return 0;
			
			UInt32 res = 0;

			if (BitConverter.IsLittleEndian != littleEndian)
			{
				int end = index + size;

				do
				{
					res <<= 8;
					res |= data[index];
					index++;
				} while (index < end);

				return res;
			}
			else
			{

				int end = index;
				index += (size - 1);

				do
				{
					res <<= 8;
					res |= data[index];
					index--;
				} while (index >= end);

				return res;
			}
		}

		public static int ToInt32(this byte[] data, bool littleEndian, int index, int size)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}
			if (index < 0)
			{
				throw new ArgumentOutOfRangeException("index", "index can't be less than 0");
			}
			if (size < 0)
			{
				throw new ArgumentOutOfRangeException("size", "size can't be less than 0");
			}
			if (size > 4)
			{
				throw new ArgumentOutOfRangeException("size", "size can't be greater than 4");
			}
			if (index + size > data.Length)
			{
				throw new ArgumentException("array is too short", "data");
			}
			int res = 0;

			if (BitConverter.IsLittleEndian != littleEndian)
			{
				int end = index + size;

				do
				{
					res <<= 8;
					res |= data[index];
					index++;
				} while (index < end);

				return res;
			}
			else
			{

				int end = index;
				index += (size - 1);

				do
				{
					res <<= 8;
					res |= data[index];
					index--;
				} while (index >= end);

				return res;
			}
		}


		public static byte[] GetBytes(this int value, bool littleEndian, int sizeInBytes)
		{
			byte[] buffer = new byte[sizeInBytes];
			GetBytes(value, littleEndian, sizeInBytes, buffer, 0);
			return buffer;
		}
		

		public static void GetBytes(this int value, bool littleEndian, int sizeInBytes, byte[] destinationArray, int destinationIndex)
		{
			if (destinationArray == null)
			{
				throw new ArgumentNullException("destinationArray");
			}
			if (destinationIndex < 0)
			{
				throw new ArgumentOutOfRangeException("destinationIndex", "startIndex can't be less than 0");
			}
			if (destinationIndex + sizeInBytes > destinationArray.Length)
			{
				throw new ArgumentException("array is too short", "destinationArray");
			}

			if (BitConverter.IsLittleEndian == littleEndian)
			{
				switch (sizeInBytes)
				{
					case 4:
						destinationArray[destinationIndex] = (byte)value;
						destinationArray[destinationIndex + 1] = (byte)(value >> 8);
						destinationArray[destinationIndex + 2] = (byte)(value >> 16);
						destinationArray[destinationIndex + 3] = (byte)(value >> 24);
					return;
					case 3:
						destinationArray[destinationIndex] = (byte)value;
						destinationArray[destinationIndex + 1] = (byte)(value >> 8);
						destinationArray[destinationIndex + 2] = (byte)(value >> 16);
					return;
					case 2:
						destinationArray[destinationIndex] = (byte)value;
						destinationArray[destinationIndex + 1] = (byte)(value >> 8);
					return;
					case 1:
						destinationArray[destinationIndex] = (byte)value;
					return;
				}
			}
			else
			{
				switch (sizeInBytes)
				{
					case 4:
						destinationArray[destinationIndex] = (byte)(value >> 24);
						destinationArray[destinationIndex + 1] = (byte)(value >> 16);
						destinationArray[destinationIndex + 2] = (byte)(value >> 8);
						destinationArray[destinationIndex + 3] = (byte)value;
					return;
					case 3:
						destinationArray[destinationIndex] = (byte)(value >> 16);
						destinationArray[destinationIndex + 1] = (byte)(value >> 8);
						destinationArray[destinationIndex + 2] = (byte)value;
					return;
					case 2:
						destinationArray[destinationIndex] = (byte)(value >> 8);
						destinationArray[destinationIndex + 1] = (byte)value;
					return;
					case 1:
						destinationArray[destinationIndex] = (byte)value;
					return;
				}
			}
			throw new ArgumentOutOfRangeException("sizeInBytes", "sizeInBytes is out of range <1; 4>");
		}

		public static byte[] GetBytes(this uint value, bool littleEndian, int sizeInBytes)
		{
			byte[] buffer = new byte[sizeInBytes];
			GetBytes(value, littleEndian, sizeInBytes, buffer, 0);
			return buffer;
		}
		public static void GetBytes(this uint value, bool littleEndian, int sizeInBytes, byte[] destinationArray, int destinationIndex)
		{
			if (destinationArray == null)
			{
				throw new ArgumentNullException("destinationArray");
			}
			if (destinationIndex < 0)
			{
				throw new ArgumentOutOfRangeException("destinationIndex", "startIndex can't be less than 0");
			}
			if (destinationIndex + sizeInBytes > destinationArray.Length)
			{
				throw new ArgumentException("array is too short", "destinationArray");
			}

			if (BitConverter.IsLittleEndian == littleEndian)
			{
				switch (sizeInBytes)
				{
					case 4:
						destinationArray[destinationIndex] = (byte)value;
						destinationArray[destinationIndex + 1] = (byte)(value >> 8);
						destinationArray[destinationIndex + 2] = (byte)(value >> 16);
						destinationArray[destinationIndex + 3] = (byte)(value >> 24);
						return;
					case 3:
						destinationArray[destinationIndex] = (byte)value;
						destinationArray[destinationIndex + 1] = (byte)(value >> 8);
						destinationArray[destinationIndex + 2] = (byte)(value >> 16);
						return;
					case 2:
						destinationArray[destinationIndex] = (byte)value;
						destinationArray[destinationIndex + 1] = (byte)(value >> 8);
						return;
					case 1:
						destinationArray[destinationIndex] = (byte)value;
						return;
				}
			}
			else
			{
				switch (sizeInBytes)
				{
					case 4:
						destinationArray[destinationIndex] = (byte)(value >> 24);
						destinationArray[destinationIndex + 1] = (byte)(value >> 16);
						destinationArray[destinationIndex + 2] = (byte)(value >> 8);
						destinationArray[destinationIndex + 3] = (byte)value;
						return;
					case 3:
						destinationArray[destinationIndex] = (byte)(value >> 16);
						destinationArray[destinationIndex + 1] = (byte)(value >> 8);
						destinationArray[destinationIndex + 2] = (byte)value;
						return;
					case 2:
						destinationArray[destinationIndex] = (byte)(value >> 8);
						destinationArray[destinationIndex + 1] = (byte)value;
						return;
					case 1:
						destinationArray[destinationIndex] = (byte)value;
						return;
				}
			}
			throw new ArgumentOutOfRangeException("sizeInBytes", "sizeInBytes is out of range <1; 4>");
		}

		public static void GetBytes(this uint value, bool littleEndian, byte[] destinationArray, int destinationIndex)
		{
			if (destinationArray == null)
			{
				throw new ArgumentNullException("destinationArray");
			}
			if (destinationIndex < 0)
			{
				throw new ArgumentOutOfRangeException("destinationIndex", "startIndex can't be less than 0");
			}
			if (destinationIndex + 4 > destinationArray.Length)
			{
				throw new ArgumentException("array is too short", "destinationArray");
			}

			if (BitConverter.IsLittleEndian == littleEndian)
			{
				destinationArray[destinationIndex] = (byte)value;
				destinationArray[destinationIndex + 1] = (byte)(value >> 8);
				destinationArray[destinationIndex + 2] = (byte)(value >> 16);
				destinationArray[destinationIndex + 3] = (byte)(value >> 24);
			}
			else
			{
				destinationArray[destinationIndex] = (byte)(value >> 24);
				destinationArray[destinationIndex + 1] = (byte)(value >> 16);
				destinationArray[destinationIndex + 2] = (byte)(value >> 8);
				destinationArray[destinationIndex + 3] = (byte)value;

			}
		}
		public static byte[] GetBytes(this uint value, bool littleEndian)
		{
			byte[] buffer = new byte[4];
			GetBytes(value, littleEndian, buffer, 0);
			return buffer;
		}
		public static void GetBytes(this int value, bool littleEndian, byte[] destinationArray, int destinationIndex)
		{
			if (destinationArray == null)
			{
				throw new ArgumentNullException("destinationArray");
			}
			if (destinationIndex < 0)
			{
				throw new ArgumentOutOfRangeException("destinationIndex", "startIndex can't be less than 0");
			}
			if (destinationIndex + 4 > destinationArray.Length)
			{
				throw new ArgumentException("array is too short", "destinationArray");
			}

			if (BitConverter.IsLittleEndian == littleEndian)
			{
				destinationArray[destinationIndex] = (byte)value;
				destinationArray[destinationIndex + 1] = (byte)(value >> 8);
				destinationArray[destinationIndex + 2] = (byte)(value >> 16);
				destinationArray[destinationIndex + 3] = (byte)(value >> 24);
			}
			else
			{
				destinationArray[destinationIndex] = (byte)(value >> 24);
				destinationArray[destinationIndex + 1] = (byte)(value >> 16);
				destinationArray[destinationIndex + 2] = (byte)(value >> 8);
				destinationArray[destinationIndex + 3] = (byte)value;

			}
		}

		public static byte[] GetBytes(this int value, bool littleEndian)
		{
			byte[] buffer = new byte[4];
			GetBytes(value, littleEndian, buffer, 0);
			return buffer;
		}
		public static void GetBytes(this short value, bool littleEndian, byte[] destinationArray, int destinationIndex)
		{
			if (destinationArray == null)
			{
				throw new ArgumentNullException("destinationArray");
			}
			if (destinationIndex < 0)
			{
				throw new ArgumentOutOfRangeException("destinationIndex", "startIndex can't be less than 0");
			}
			if (destinationIndex + 2 > destinationArray.Length)
			{
				throw new ArgumentException("array is too short", "destinationArray");
			}

			if (BitConverter.IsLittleEndian == littleEndian)
			{
				destinationArray[destinationIndex] = (byte)(value);
				destinationArray[destinationIndex + 1] = (byte)(value >> 8);
			}
			else
			{
				destinationArray[destinationIndex] = (byte)(value >> 8);
				destinationArray[destinationIndex + 1] = (byte)(value);

			}
		}
		public static byte[] GetBytes(this short value, bool littleEndian)
		{
			byte[] buffer = new byte[2];
			GetBytes(value, littleEndian, buffer, 0);
			return buffer;
		}
		public static void GetBytes(this ushort value, bool littleEndian, byte[] destinationArray, int destinationIndex)
		{
			if (destinationArray == null)
			{
				throw new ArgumentNullException("destinationArray");
			}
			if (destinationIndex < 0)
			{
				throw new ArgumentOutOfRangeException("destinationIndex", "startIndex can't be less than 0");
			}
			if (destinationIndex + 2 > destinationArray.Length)
			{
				throw new ArgumentException("array is too short", "destinationArray");
			}

			if (BitConverter.IsLittleEndian == littleEndian)
			{
				destinationArray[destinationIndex] = (byte)(value);
				destinationArray[destinationIndex + 1] = (byte)(value >> 8);
			}
			else
			{
				destinationArray[destinationIndex] = (byte)(value >> 8);
				destinationArray[destinationIndex + 1] = (byte)(value);

			}
		}
		public static byte[] GetBytes(this ushort value, bool littleEndian)
		{
			byte[] buffer = new byte[2];
			GetBytes(value, littleEndian, buffer, 0);
			return buffer;
		}
		public static void GetBytes(this ulong value, bool littleEndian, byte[] destinationArray, int destinationIndex)
		{
			if (destinationArray == null)
				throw new System.ArgumentNullException("destinationArray");

			if (destinationIndex > destinationArray.Length - 8 || destinationIndex < 0)
				throw new ArgumentOutOfRangeException("destinationIndex");

			if (BitConverter.IsLittleEndian == littleEndian)
			{
				destinationArray[destinationIndex] = (byte)value;
				destinationArray[destinationIndex + 1] = (byte)(value >> 8);
				destinationArray[destinationIndex + 2] = (byte)(value >> 16);
				destinationArray[destinationIndex + 3] = (byte)(value >> 24);
				destinationArray[destinationIndex + 4] = (byte)(value >> 32);
				destinationArray[destinationIndex + 5] = (byte)(value >> 40);
			}
			else
			{
				destinationArray[destinationIndex] = (byte)(value >> 40);
				destinationArray[destinationIndex + 1] = (byte)(value >> 32);
				destinationArray[destinationIndex + 2] = (byte)(value >> 24);
				destinationArray[destinationIndex + 3] = (byte)(value >> 16);
				destinationArray[destinationIndex + 4] = (byte)(value >> 8);
				destinationArray[destinationIndex + 5] = (byte)value;
			}
		}
		public static byte[] GetBytes(this ulong value, bool littleEndian)
		{
			byte[] buffer = new byte[8];
			GetBytes(value, littleEndian, buffer, 0);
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
			return new String(ch, chInd, ch.Length - chInd);
			
		}

		public static void GetBytes(this long value, bool littleEndian, byte[] destinationArray, int destinationIndex)
		{
			if (destinationArray == null)
				throw new System.ArgumentNullException("destinationArray");

			if (destinationIndex > destinationArray.Length - 8 || destinationIndex < 0)
				throw new ArgumentOutOfRangeException("destinationIndex");

			if (BitConverter.IsLittleEndian == littleEndian)
			{
				destinationArray[destinationIndex + 0] = (byte)(value >> 0);
				destinationArray[destinationIndex + 1] = (byte)(value >> 8);
				destinationArray[destinationIndex + 2] = (byte)(value >> 16);
				destinationArray[destinationIndex + 3] = (byte)(value >> 24);
				destinationArray[destinationIndex + 4] = (byte)(value >> 32);
				destinationArray[destinationIndex + 5] = (byte)(value >> 40);
			}
			else
			{
				destinationArray[destinationIndex] = (byte)(value >> 40);
				destinationArray[destinationIndex + 1] = (byte)(value >> 32);
				destinationArray[destinationIndex + 2] = (byte)(value >> 24);
				destinationArray[destinationIndex + 3] = (byte)(value >> 16);
				destinationArray[destinationIndex + 4] = (byte)(value >> 8);
				destinationArray[destinationIndex + 5] = (byte)value;
			}
		}	
		public static byte[] GetBytes(this long value, bool littleEndian)
		{
			byte[] buffer = new byte[8];
			GetBytes(value, littleEndian, buffer, 0);
			return buffer;
		}
		public static void GetBytes(this float value, bool littleEndian, byte[] destinationArray, int destinationIndex)
		{
			byte[] tmp = BitConverter.GetBytes(value);

			if (BitConverter.IsLittleEndian == littleEndian)
			{

				destinationArray[destinationIndex] = tmp[0];
				destinationArray[destinationIndex + 1] = tmp[1];
				destinationArray[destinationIndex + 2] = tmp[2];
				destinationArray[destinationIndex + 3] = tmp[3];
			}
			else
			{
				destinationArray[destinationIndex] = tmp[3];
				destinationArray[destinationIndex + 1] = tmp[2];
				destinationArray[destinationIndex + 2] = tmp[1];
				destinationArray[destinationIndex + 3] = tmp[0];

			}
		}	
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
		public static void GetBytes(String value, int charIndex, int charCount, byte[] destinationArray, int destinationIndex)
		{
			if (destinationArray == null)
				throw new ArgumentNullException("destinationArray");

			if (destinationIndex > destinationArray.Length - charCount || destinationIndex < 0)
				throw new ArgumentOutOfRangeException("destinationIndex");

			System.Text.Encoding.UTF8.GetBytes(value, charIndex, charCount, destinationArray, destinationIndex);
		}
		public static void GetBytes(String value, int charIndex, int charCount, byte[] destinationArray, int destinationIndex, int length)
		{
			if (destinationArray == null)
				throw new ArgumentNullException("destinationArray");

			if (destinationIndex > destinationArray.Length - charCount || destinationIndex < 0)
				throw new ArgumentOutOfRangeException("destinationIndex");
			byte[] buffer = new byte[length];
			System.Text.Encoding.UTF8.GetBytes(value, charIndex, charCount, buffer, 0);
			Array.Copy(buffer, 0, destinationArray, destinationIndex, buffer.Length);
		}

		public static String ToString(byte[] array)
		{
			if (array == null)
				throw new ArgumentNullException("array");
			return ToString(array, 0, array.Length, false);
		}

		public static String ToString(byte[] array, bool littleEndian)
		{
			if (array == null)
				throw new ArgumentNullException("array");
			return ToString(array, 0, array.Length, littleEndian);
		}

		public static String ToString(byte[] array, int index, int byteCount, bool littleEndian)
		{
			if (array == null)
				throw new ArgumentNullException("array");


			if (littleEndian)
			{
				array = ArrayExtensions.Clone(array);
				Array.Reverse(array);
			}

			return System.Text.Encoding.UTF8.GetString(array, index, byteCount);
		} 
		public static String ToIPv4AddressString(this byte[] arr, int index)
		{
			return String.Join(".", arr[index], arr[index + 1], arr[index + 2], arr[index + 3]);
		}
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
