/*
 * Carries the result of a device check (the device, a success flag and any error) and tells
 * Completed subscribers whether the device changed.
 */
using At.Application.Elf2Serwis.Models;
using System;

namespace At.Application.Elf2Serwis.Services.Models
{
	public class CheckDeviceOperation
	{
		public HeatMeter Device { get; set; }
		public bool IsSuccessful { get; set; }
		public Exception Error { get; set; }
		public event CheckDeviceOperationHandler Completed;

		internal virtual void OnCompleted(bool isDeviceChanged)
		{
			Completed?.Invoke(this, isDeviceChanged);
		}
	}
}
