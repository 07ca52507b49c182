using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Enums;
using System;

namespace Elf2.Core.EventArgs
{
	/// <summary>
	/// Represent work mode read event arguments.
	/// </summary>
	public class WorkModeReadEventArgs : ResponseEventArgs
	{
		/// <summary>
		/// Flag which determines is device button is in pressed state.
		/// <value><b>true</b> if device button is in pressed state; <b>false</b> - if device button is in released state.</value>
		/// </summary>
		public bool ButtonPressed { get; }

		/// <summary>
		/// Flag which determines flow transducer calibration process.
		/// <value><b>true</b> if flow transducer calibration process has begun; <b>false</b> - if calibration process is not started.</value>
		/// </summary>
		public bool FlowTransducerCalibrationFlag { get; }

		/// <summary>
		/// Flag which determines flow legalization process.
		/// <value><b>true</b> if flow transducer legalization process has begun; <b>false</b> - if legalization process is not started.</value>
		/// </summary>
		public bool FlowTransducerLegalizationFlag { get; }

		/// <summary>
		/// Flag which determines power type misconfiguration.
		/// <value><b>true</b> if power type has been changed; <b>false</b> - if power type has not been changed.</value>
		/// </summary>
		public bool PowerTypeMisconfigurationFlag { get; private set; }

		/// <summary>
		/// Heat counter state.
		/// </summary>
		public HeatMeterWorkModes State { get; }

		internal WorkModeReadEventArgs(bool buttonPressed, bool flowTransducerCalibrationFlag, bool flowTransducerLegalizationFlag, bool powerTypeMisconfigurationFlag, HeatMeterWorkModes state, ErrorCodes errorCode, Exception exception)
			: base(errorCode, exception)
		{
			ButtonPressed = buttonPressed;
			FlowTransducerCalibrationFlag = flowTransducerCalibrationFlag;
			FlowTransducerLegalizationFlag = flowTransducerLegalizationFlag;
			PowerTypeMisconfigurationFlag = powerTypeMisconfigurationFlag;
			State = state;
		}
	}
}
