using AT.Protocols.Pt012018;
using System;

namespace Elf2.Core.EventArgs
{
	/// <summary>
	/// Represent season start date read event arguments.
	/// </summary>
	public class SeasonStartDateReadEventArgs : ResponseEventArgs
	{
		/// <summary>
		/// Gets season start date.
		/// </summary>
		public DateTime Date { get; }

		/// <summary>
		/// Gets time zone.
		/// </summary>
		public byte TimeZone { get; }

		/// <summary>
		/// Gets flag which determines is summertime supported.
		/// </summary>
		public bool IsSummertimeSupported { get; }

		internal SeasonStartDateReadEventArgs(DateTime date, byte timeZone, bool isSummertimeSupported, ErrorCodes errorCode, Exception exception)
			: base(errorCode, exception)
		{
			Date = date;
			TimeZone = timeZone;
			IsSummertimeSupported = isSummertimeSupported;
		}
	}
}
