using AT.Protocols.Pt012018;
using System;

namespace Elf2.Core.EventArgs
{
	/// <summary>
	/// Represents network number read or written event.
	/// </summary>
	public class NetworkNumberReadOrWrittenEventArgs : ResponseEventArgs
	{
		/// <summary>
		/// Gets network number.
		/// </summary>
		public byte NetworkNumber { get; }

		internal NetworkNumberReadOrWrittenEventArgs(byte networkNumber, ErrorCodes errorCode, Exception exception)
			: base(errorCode, exception)
		{
			NetworkNumber = networkNumber;
		}
	}
}
