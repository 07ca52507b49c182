using AT.Protocols.Pt012018;
using System;

namespace Elf2.Core.EventArgs
{
	/// <summary>
	/// Represents information about network number read response event.
	/// </summary>
	public class NetworkNumberReadEventArgs : ResponseEventArgs
	{
		/// <summary>
		/// Gets network number.
		/// </summary>
		public byte NetworkNumber { get; }

		/// <summary>
		/// Gets serial number.
		/// </summary>
		public uint Sn { get; }

		/// <summary>
		/// Gets FN.
		/// </summary>
		public uint Fn { get; }

		/// <summary>
		/// Gets PID.
		/// </summary>
		public uint Pid { get; }

		/// <summary>
		/// Gets client number.
		/// </summary>
		public uint ClientNumber { get; }

		internal NetworkNumberReadEventArgs(byte networkNumber, uint sn, uint fn, uint pid, uint clientNumber, ErrorCodes errorCode, Exception exception)
			: base(errorCode, exception)
		{
			NetworkNumber = networkNumber;
			Sn = sn;
			Fn = fn;
			Pid = pid;
			ClientNumber = clientNumber;
		}
	}
}
