using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;

namespace AT.Utils.Conversions
{
	public static class ArrayExtensions
	{		
		/// <summary>
		/// The empty array
		/// </summary>
		public static readonly byte[] Empty = new byte[0];

		/// <summary>
		/// Hexadecimal digit characters.
		/// </summary>
		private static readonly char[] Characters = "0123456789ABCDEF".ToCharArray();

		/// <summary>
		/// Prefix for hex notation.
		/// </summary>
		private static readonly char[] Prefix0X = "0x".ToCharArray();

		/// <summary>
		/// Empty prefix.
		/// </summary>
		private static readonly char[] PrefixEmpty = new char[0];

		/// <summary>
		/// The hexadecimal string to int32 dictionary
		/// </summary>
		private static readonly Dictionary<char, int> HexCharToInt32 = new Dictionary<char, int> { { '0', 0 }, { '1', 1 }, { '2', 2 }, { '3', 3 }, { '4', 4 }, { '5', 5 }, { '6', 6 }, { '7', 7 }, { '8', 8 }, { '9', 9 }, { 'A', 10 }, { 'B', 11 }, { 'C', 12 }, { 'D', 13 }, { 'E', 14 }, { 'F', 15 }, { 'a', 10 }, { 'b', 11 }, { 'c', 12 }, { 'd', 13 }, { 'e', 14 }, { 'f', 15 } };

		/// <summary>
		/// Bytes to string conversion format.
		/// </summary>
		public enum ElementFormat
		{
			/// <summary>
			/// hexadecimal without prefix
			/// </summary>
			Hex,
			/// <summary>
			/// hexadecimal with "0x" prefix
			/// </summary>
			HexWith0XPrefix,
			/// <summary>
			/// decimal
			/// </summary>
			Dec
		}
		/// <summary>
		/// Creates a string representation of the array (elements are formatted according to the given format).
		/// </summary>
		/// <typeparam name="T">any type implementing IFormattable</typeparam>
		/// <param name="array">The array to convert.</param>
		/// <param name="format">The format.</param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentNullException">
		/// array
		/// </exception>
		public static string ToString<T>(this T[] array, string format) where T : IFormattable
		{

			if (array == null)
			{
				throw new ArgumentNullException("array");
			}

			return String.Concat(array.Select(x => x.ToString(format, null)));
		}

		#region Trim
		/// <summary>
		///	Creates an array that contains the elements to special index of the input array.
		/// </summary>
		/// <param name="array">The source array.</param>
		/// <param name="pointer">The index of first item in the source array to be added to the result array</param>
		/// <returns></returns>
		public static byte[] TrimLeft(this byte[] array, int pointer)
		{
			if (array == null)
			{
				throw new NullReferenceException();
			}

			if (pointer > array.Length)
			{
				throw new Exception("Invalid newSize value");
			}

			byte[] result = new byte[array.Length - pointer];
			Array.Copy(array, pointer, result, 0, result.Length);

			return result;
		}
		#endregion

		#region Resize
		/// <summary>
		/// Resizes the specified array. New elements are initialized by default values.
		/// </summary>
		/// <param name="array">The source array.</param>
		/// <param name="size">The new size.</param>
		/// <returns></returns>
		public static byte[] Resize(this byte[] array, int size)
		{
			return ArrayExtensions.Resize(array, size, 0);
		}

		/// <summary>
		/// Resizes the specified array. New elements are initialized by the given value.
		/// </summary>
		/// <param name="array">The source array.</param>
		/// <param name="size">The new size.</param>
		/// <param name="initializeValue">The new elements initialize value.</param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentNullException">array</exception>
		/// <exception cref="System.Exception">Invalid size</exception>
		public static byte[] Resize(this byte[] array, int size, byte initializeValue)
		{

			if (array == null)
			{
				throw new ArgumentNullException("array");
			}

			if (array.Length == size)
			{
				return array;
			}
			else if (size < array.Length)
			{
				throw new Exception("Invalid size");
			}

			byte[] result = new byte[size];
			Array.Copy(array, 0, result, 0, array.Length);

			if (initializeValue != 0)
			{
				for (int x = array.Length; x < result.Length; x++)
				{
					result[x] = initializeValue;
				}
			}

			return result;
		}
		#endregion

		#region Array merge
		/// <summary>
		/// Creates an array that contains the elements of the both input arrays.
		/// </summary>
		/// <typeparam name="T">Arrays item type.</typeparam>
		/// <param name="array1">The first input array.</param>
		/// <param name="array2">The second input array.</param>
		/// <returns></returns>
		public static T[] Merge<T>(T[] array1, T[] array2)
		{
			var result = new T[array1.Length + array2.Length];

			array1.CopyTo(result, 0);
			array2.CopyTo(result, array1.Length);

			return result;
		}

		/// <summary>
		/// Creates an array that contains the elements of the input arrays.
		/// </summary>
		/// <typeparam name="T">Arrays item type.</typeparam>
		/// <param name="arrays">The input arrays.</param>
		/// <returns></returns>
		public static T[] Merge<T>(IEnumerable<T[]> arrays)
		{
			var count = 0;
			foreach (var array in arrays)
			{
				count += array.Length;
			}

			var result = new T[count];

			var arrayCopyIndex = 0;
			foreach (var array in arrays)
			{
				array.CopyTo(result, arrayCopyIndex);
				arrayCopyIndex += array.Length;
			}

			return result;
		}
		#endregion

		

		#region SubArray
		/// <summary>
		///		Creates an array that contains a part of the input array.
		/// </summary>
		/// <param name="array">The source array.</param>
		/// <param name="index">The index of the first element to be found.</param>
		/// <param name="size">The size of the target array.</param>
		/// <returns></returns>
		/// <exception cref="System.NullReferenceException"></exception>
		/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		[DebuggerStepThrough]
		public static byte[] GetSubArray(this byte[] array, int index, int size)
		{
			if (array == null)
			{
				throw new NullReferenceException();
			}

			if (array.Length < size + index)
			{
				throw new ArgumentOutOfRangeException();
			}

			var result = new byte[size];
			Array.Copy(array, index, result, 0, result.Length);

			return result;
		}
		#endregion

		#region Byte data cloning
		/// <summary>
		/// Clones the specified array.
		/// </summary>
		/// <param name="array">The array.</param>
		/// <returns></returns>
		public static byte[] Clone(this byte[] array)
		{
			var result = new byte[array.Length];
			Array.Copy(array, result, (Int32)array.Length);
			return result;
		}
		#endregion

		#region Fill
		/// <summary>
		/// Fills this array with the specified value.
		/// </summary>
		/// <param name="array">The array.</param>
		/// <param name="index">The index.</param>
		/// <param name="length">The length.</param>
		/// <param name="value">The value.</param>
		/// <exception cref="System.ArgumentNullException"></exception>
		/// <exception cref="System.ArgumentOutOfRangeException"></exception>
		/// <exception cref="System.ArgumentException"></exception>
		public static void Fill(this byte[] array, int index, int length, byte value)
		{
			if (array == null)
			{
				throw new ArgumentNullException("array");
			}

			if (index < 0)
			{
				throw new ArgumentOutOfRangeException("index", "index can't be less than zero");
			}

			if (length < 0)
			{
				throw new ArgumentOutOfRangeException("length", "length can't be less than zero");
			}

			if (index > array.Length - length || index < 0)
			{
				throw new ArgumentException("array was not long enough", "array");
			}

			if (value == 0)
			{
				Array.Clear(array, index, length);
			}
			else
			{
				var limit = index + length;
				var arrayIndex = index;
				while (arrayIndex < limit)
				{
					array[arrayIndex] = value;
					++arrayIndex;
				}
			}
		}
		#endregion
		#region byte[] to string
		/// <summary>
		/// Convert byte array to string, where every byte is represented by two digits(hexadecimal string).
		/// For example, the result might look like this: "5A 1F 9B 00 4E B1".
		/// </summary>
		/// <param name="array">The source bytes.</param>
		/// <returns></returns>
		public static string ToString(byte[] array)
		{
			return ArrayExtensions.ToString(array, 0, array.Length, ElementFormat.Hex, " ", 2, 0);
		}

		/// <summary>
		/// Returns the string representation of the part of the array. To conversion use two digits hexadecimal numeric system.
		/// </summary>
		/// <param name="array">The array.</param>
		/// <param name="index">Index of first element to be converted.</param>
		/// <param name="length">The part size to convert.</param>
		/// <param name="separator">String between two encoded values.</param>
		/// <returns></returns>
		public static string ToString(byte[] array, int index, int length, string separator)
		{
			return ArrayExtensions.ToString(array, index, length, ElementFormat.Hex, separator, 2, 0);
		}

		/// <summary>
		/// Returns the string representation of the array. To conversion use two digits hexadecimal numeric system.
		/// </summary>
		/// <param name="array">The array.</param>
		/// <param name="separator">String between two encoded values.</param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentNullException">array</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">index</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">length</exception>
		/// <exception cref="System.ArgumentException">array</exception>
		public static string ToString(byte[] array, string separator)
		{
			return ArrayExtensions.ToString(array, 0, array.Length, ElementFormat.Hex, separator, 2, 0);
		}

		/// <summary>
		/// Returns the string representation of the array. To conversion use two digits hexadecimal numeric system.
		/// </summary>
		/// <param name="array">The array to convert.</param>
		/// <param name="index">The index.</param>
		/// <param name="length">The length to encode.</param>
		/// <param name="elementFormat">The element format.</param>
		/// <param name="separator">The separator between encoded bytes.</param>
		/// <param name="zeroLeftPadding">The zero left padding.</param>
		/// <param name="spaceLeftPadding">The space left padding.</param>
		/// <returns></returns>
		/// <exception cref="System.ArgumentNullException">
		/// array
		/// or
		/// separator
		/// </exception>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// index
		/// or
		/// length
		/// </exception>
		/// <exception cref="System.ArgumentException">array</exception>
		public static string ToString(byte[] array, int index, int length, ElementFormat elementFormat, string separator, int zeroLeftPadding, int spaceLeftPadding)
		{

			if (array == null)
			{
				throw new ArgumentNullException("array");
			}

			if (separator == null)
			{
				throw new ArgumentNullException("separator");
			}

			if (index < 0)
			{
				throw new ArgumentOutOfRangeException("index", "index can't be less than zero");
			}

			if (length < 0)
			{
				throw new ArgumentOutOfRangeException("length", "length can't be less than zero");
			}

			if (index > array.Length - length || index < 0)
			{
				throw new ArgumentException("array was not long enough", "array");
			}

			if (length == 0)
			{
				return string.Empty;
			}

			if (zeroLeftPadding < 0)
			{
				zeroLeftPadding = 0;
			}

			if (spaceLeftPadding < 0)
			{
				spaceLeftPadding = 0;
			}

			var leftPadding = (zeroLeftPadding > spaceLeftPadding) ? zeroLeftPadding : spaceLeftPadding;

			if (elementFormat == ElementFormat.Hex || elementFormat == ElementFormat.HexWith0XPrefix)
			{
				var prefix = elementFormat == ElementFormat.HexWith0XPrefix ? Prefix0X : PrefixEmpty;

				var resultCount = length * ((leftPadding > 2 ? leftPadding : 2) + prefix.Length + separator.Length) - separator.Length;
				var result = new char[resultCount];

				int z;
				var i = 0;
				var limit = index + length;
				var actualByte = array[index];
				var byteH = (byte)(actualByte / 16);
				var byteLength = Math.Max(zeroLeftPadding, 1) + prefix.Length + ((zeroLeftPadding < 2 && byteH > 0) ? 1 : 0);
				if (spaceLeftPadding > byteLength)
				{
					for (z = i + (spaceLeftPadding - byteLength); i < z; i++)
					{
						result[i] = ' ';
					}
				}

				for (z = 0; z < prefix.Length; z++)
				{
					result[i] = prefix[z];
					i++;
				}
				if (zeroLeftPadding > 2)
				{
					for (z = i + (zeroLeftPadding - 2); i < z; i++)
					{
						result[i] = '0';
					}
				}

				if (byteH > 0)
				{
					result[i++] = Characters[byteH];
				}
				else if (zeroLeftPadding >= 2)
				{
					result[i++] = '0';
				}

				result[i++] = Characters[actualByte % 16];

				for (var s = index + 1; s < limit; s++)
				{
					for (z = 0; z < separator.Length; z++)
					{
						result[i] = separator[z];
						i++;
					}

					actualByte = array[s];
					byteH = (byte)(actualByte / 16);
					byteLength = Math.Max(zeroLeftPadding, 1) + prefix.Length + ((zeroLeftPadding < 2 && byteH > 0) ? 1 : 0);
					if (spaceLeftPadding > byteLength)
					{
						for (z = i + (spaceLeftPadding - byteLength); i < z; i++)
						{
							result[i] = ' ';
						}
					}
					for (z = 0; z < prefix.Length; z++)
					{
						result[i] = prefix[z];
						i++;
					}
					if (zeroLeftPadding > 2)
					{
						for (z = i + (zeroLeftPadding - 2); i < z; i++)
						{
							result[i] = '0';
						}
					}
					if (byteH > 0)
					{
						result[i++] = Characters[byteH];
					}
					else if (zeroLeftPadding >= 2)
					{
						result[i++] = '0';
					}

					result[i++] = Characters[actualByte % 16];
				}

				return new string(result, 0, i);
			}
			else
			{
				var resultCount = length * ((leftPadding > 3 ? leftPadding : 3) + separator.Length) - separator.Length;
				var result = new char[resultCount];

				int totalLength;
				int z;
				var i = 0;
				var limit = index + length;
				var actualByte = array[index];
				var byteH = (byte)(actualByte / 100);
				var byteM = (byte)(((actualByte - byteH * 100)) / 10);
				totalLength = Math.Max(zeroLeftPadding, 1) + ((zeroLeftPadding < 3 && byteH == 0) ? 0 : 1) + ((zeroLeftPadding < 2 && byteH == 0 && byteM == 0) ? 0 : 1);
				if (spaceLeftPadding > totalLength)
				{
					for (z = i + (spaceLeftPadding - totalLength); i < z; i++)
					{
						result[i] = ' ';
					}
				}
				if (zeroLeftPadding > 3)
				{
					for (z = i + (zeroLeftPadding - 3); i < z; i++)
					{
						result[i] = '0';
					}
				}
				if (byteH > 0)
				{
					result[i++] = Characters[byteH];
					result[i++] = Characters[byteM];
				}
				else if (zeroLeftPadding >= 3)
				{
					result[i++] = '0';
					result[i++] = Characters[byteM];
				}
				else if (byteM > 0)
				{
					result[i++] = Characters[byteM];
				}
				else if (zeroLeftPadding >= 2)
				{
					result[i++] = '0';
				}
				result[i++] = Characters[actualByte % 10];

				for (var s = index + 1; s < limit; s++)
				{
					for (z = 0; z < separator.Length; z++)
					{
						result[i] = separator[z];
						i++;
					}

					actualByte = array[s];
					byteH = (byte)(actualByte / 100);
					byteM = (byte)(((actualByte - byteH * 100)) / 10);
					totalLength = Math.Max(zeroLeftPadding, 1) + ((zeroLeftPadding < 3 && byteH == 0) ? 0 : 1) + ((zeroLeftPadding < 2 && byteH == 0 && byteM == 0) ? 0 : 1);
					if (spaceLeftPadding > totalLength)
					{
						for (z = i + (spaceLeftPadding - totalLength); i < z; i++)
						{
							result[i] = ' ';
						}
					}
					if (zeroLeftPadding > 3)
					{
						for (z = i + (zeroLeftPadding - 3); i < z; i++)
						{
							result[i] = '0';
						}
					}
					if (byteH > 0)
					{
						result[i++] = Characters[byteH];
						result[i++] = Characters[byteM];
					}
					else if (zeroLeftPadding >= 3)
					{
						result[i++] = '0';
						result[i++] = Characters[byteM];
					}
					else if (byteM > 0)
					{
						result[i++] = Characters[byteM];
					}
					else if (zeroLeftPadding >= 2)
					{
						result[i++] = '0';
					}
					result[i++] = Characters[actualByte % 10];
				}

				return new string(result, 0, i);
			}
		}
		#endregion

		#region From string to byte[]
		/// <summary>
		/// Gets the bytes.
		/// </summary>
		/// <param name="string">The string.</param>
		/// <param name="charIndex">Index of the char.</param>
		/// <returns></returns>
		[DebuggerStepThrough]
		public static byte[] GetBytes(string @string, int charIndex)
		{
			return GetBytes(@string, charIndex, " ", string.Empty, 16);
		}

		/// <summary>
		/// Gets the bytes.
		/// </summary>
		/// <param name="string">The "string".</param>
		/// <returns></returns>
		[DebuggerStepThrough]
		public static byte[] GetBytes(string @string)
		{
			return GetBytes(@string, 0);
		}

		/// <summary>
		/// Gets the bytes.
		/// </summary>
		/// <param name="string">The string.</param>
		/// <param name="charIndex">Index of the char.</param>
		/// <param name="separator">The separator.</param>
		/// <returns></returns>
		[DebuggerStepThrough]
		public static byte[] GetBytes(string @string, int charIndex, string separator)
		{
			return GetBytes(@string, charIndex, separator, string.Empty, 16);
		}

		/// <summary>
		/// Gets the bytes.
		/// </summary>
		/// <param name="hexString">The hex string.</param>
		/// <param name="separator">The separator.</param>
		/// <param name="prefix">The prefix.</param>
		/// <returns></returns>
		[DebuggerStepThrough]
		public static byte[] GetBytes(string hexString, string separator, string prefix)
		{
			return GetBytes(hexString, 0, separator, prefix, 16);
		}

		/// <summary>
		/// Gets the bytes.
		/// </summary>
		/// <param name="string">The string.</param>
		/// <param name="charIndex">Index of the char.</param>
		/// <param name="separator">The separator.</param>
		/// <param name="prefix">The prefix.</param>
		/// <param name="fromBase">From base.</param>
		/// <returns></returns>
		[DebuggerStepThrough]
		public static byte[] GetBytes(string @string, int charIndex, string separator, string prefix, int fromBase)
		{
			if (@string == null)
			{
				throw new ArgumentNullException("string");
			}

			var sep = (separator != null && separator.Length > 0);
			var pref = (!string.IsNullOrEmpty(prefix));

			try
			{
				var index = charIndex;
				var byteArray = new List<byte>(@string.Length / (2 + (sep ? separator.Length : 0)));

				int? byteTmp = null;
				var digitCount = 0;
				for (; index < @string.Length; index++)
				{
					var znak = @string[index];
					if (pref && znak == prefix[0])
					{
						if (byteTmp != null)
						{
							byteArray.Add((byte)byteTmp);
							byteTmp = null;
						}

						for (int i = 1; i < prefix.Length; i++)
						{
							if (prefix[i] == @string[index + 1])
							{
								++index;
							}
							else
							{
								throw new Exception();
							}
						}
					}
					else
					{
						if (sep)
						{
							if (znak == separator[0]) // czy początek oddzielacza
							{
								if (byteTmp != null)
								{
									byteArray.Add((byte)byteTmp);
									byteTmp = null;
								}

								for (int i = 1; i < separator.Length; i++)
								{
									if (separator[i] == @string[index + 1])
									{
										++index;
									}
									else
									{
										throw new Exception();
									}

								}
							}
							else
							{
								if (byteTmp != null)
								{
									byteTmp = byteTmp * fromBase + HexCharToInt32[znak];
								}
								else
								{
									byteTmp = HexCharToInt32[znak];
								}
							}
						}
						else
						{
							if (byteTmp != null)
							{
								byteTmp = byteTmp * fromBase + HexCharToInt32[znak];
							}
							else
							{
								byteTmp = HexCharToInt32[znak];
							}


							if (++digitCount % 2 == 0)
							{
								byteArray.Add((byte)byteTmp);
								byteTmp = null;
							}
						}
					}
				}

				if (byteTmp != null)
				{
					byteArray.Add((byte)byteTmp);
				}

				return byteArray.ToArray();
			}
			catch (Exception)
			{
				throw new ArgumentException("Niewłaściwy format ciągu wejściowego");
			}
		}
		#endregion
		#region To hex string
		/// <summary>
		/// Convert byte array to string, where every byte is represented by two digits(hexadecimal string).
		/// For example, the result might look like this: "5A 1F 9B 00 4E B1".
		/// </summary>
		/// <param name="array"></param>
		/// <returns></returns>
		public static string ToHexString(byte[] array)
		{
			return ToHexString(array, ' ', string.Empty);
		}

		/// <summary>
		/// Convert byte array to string, where every byte is represented by two digits(hexadecimal string).
		/// For example, the result might look like this: "5A 1F 9B 00 4E B1".
		/// </summary>
		/// <param name="array"></param>
		/// <param name="separator"></param>
		/// <returns></returns>
		public static string ToHexString(byte[] array, char separator)
		{
			return ToHexString(array, separator, "");
		}

		/// <summary>
		/// Convert byte array to string, where every byte is represented by two digits(hexadecimal string).
		/// For example, the result might look like this: "5A 1F 9B 00 4E B1".
		/// </summary>
		/// <param name="array"></param>
		/// <param name="separator"></param>
		/// <returns></returns>
		public static string ToHexString(byte[] array, char separator, string prefix)
		{
			return ToHexString(array, 0, array.Length - 1, separator, prefix);
		}

		/// <summary>
		/// Convert byte array to string, where every byte is represented by two digits(hexadecimal string).
		/// For example, the result might look like this: "5A 1F 9B 00 4E B1".
		/// </summary>
		/// <param name="array"></param>
		/// <param name="separator"></param>
		/// <returns></returns>
		public static string ToHexString(byte[] array, int from, int to, char separator, string prefix)
		{
			if (array == null)
			{
				throw new ArgumentNullException("array");
			}

			if (prefix == null)
			{
				throw new ArgumentNullException("prefix");
			}

			if (from < 0)
				throw new ArgumentOutOfRangeException("from");
			if (to > array.Length - 1)
				throw new ArgumentOutOfRangeException("to");

			var sb = new StringBuilder(Math.Max(0, (to - from + 1) * (3 + prefix.Length) - 1));

			var tmpIndex = from;
			for (; tmpIndex < to; tmpIndex++)
			{
				sb.Append(prefix);
				sb.AppendFormat("{0:X2}", array[tmpIndex]);
				sb.Append(separator);
			}
			if (tmpIndex <= to)
			{
				sb.Append(prefix);
				sb.AppendFormat("{0:X2}", array[tmpIndex]);
			}

			return sb.ToString();
		}
		#endregion
	}
}
