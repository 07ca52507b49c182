using System;
using AT.Utils.Conversions;

namespace AT.Utils
{
	/// <summary>
	/// The structure for binary buffer storage, which also supports reading from the top.
	/// </summary>
	public class Buffer : IDisposable
	{
		private static readonly byte[][] EmptyArray = new byte[0][];

		private byte[][] _data;

		/// <summary>
		/// Gets the number of buffer blocks.
		/// </summary>
		public int Count { get { return _data.Length; } }

		/// <summary>
		/// Initializes the buffer.
		/// </summary>
		public Buffer()
		{
			_data = EmptyArray;
		}

		/// <summary>
		/// Adds the specified row of bytes.
		/// </summary>
		/// <param name="data">The added bytes.</param>
		public void Add(byte[] data)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}
			if (data.Length == 0)
			{
				return;
			}
			Array.Resize(ref _data, _data.Length + 1);
			_data[_data.Length - 1] = data;
		}

		/// <summary>
		/// Resets the buffer and adds the specified bytes.
		/// </summary>
		/// <param name="data">The added bytes.</param>
		public void Set(byte[] data)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}
			_data = new[] { data };
		}

		/// <summary>
		/// Empties the buffer.
		/// </summary>
		public void Clear()
		{
			_data = EmptyArray;
		}

		/// <summary>
		/// Removes the specified number of elements from the beginning of the buffer.
		/// </summary>
		/// <param name="count">Number of elements to remove.</param>
		public void TrimStart(int count)
		{
			var mergedData = new byte[_data.Length - count][];
			Array.Copy(_data, count, mergedData, 0, _data.Length - count);
			_data = mergedData;
		}

		/// <summary>
		/// Retrieves the contents of the buffer.
		/// </summary>
		/// <returns>An array of byte arrays filled with block data.</returns>
		public byte[][] GetData()
		{
			return _data;
		}

		/// <summary>
		/// Deletes buffer data.
		/// </summary>
		public void Dispose()
		{
			Clear();
		}

		/// <summary>
		/// Skips the specified number of bytes from the beginning of the buffer.
		/// </summary>
		/// <param name="lengthToSkip">Number of bytes to skip.</param>
		public void Skip(int lengthToSkip)
		{
			var numberOfBlocksToBeRemoved = 0;
			var currentSkippedLen = 0;

			for (var i = 0; i < _data.Length; i++)
			{
				var currentLen = _data[i].Length;
				if (currentLen <= (lengthToSkip - currentSkippedLen))
				{
					numberOfBlocksToBeRemoved++;
					currentSkippedLen += currentLen;
				}
				else
				{
					_data[i] = ArrayExtensions.GetSubArray(_data[i], lengthToSkip - currentSkippedLen,
						_data[i].Length - lengthToSkip + currentSkippedLen);

					currentSkippedLen = lengthToSkip;
					break;
				}
			}

			// compute new array of byte[][]
			var mergedData = new byte[_data.Length - numberOfBlocksToBeRemoved][];
			Array.Copy(_data, numberOfBlocksToBeRemoved, mergedData, 0, _data.Length - numberOfBlocksToBeRemoved);
			_data = mergedData;
		}
	}
}
