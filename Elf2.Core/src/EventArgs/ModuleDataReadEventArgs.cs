using AT.Protocols.Pt012018;
using System;

namespace Elf2.Core.EventArgs
{
	/// <summary>
	/// Represent module data read event arguments.
	/// </summary>
	public class ModuleDataReadEventArgs : ResponseEventArgs
	{
		/// <summary>
		/// DateTime.
		/// Seconds UnixTime format.
		/// </summary>
		public uint Timestamp { get; }

		/// <summary>
		/// Module error code
		/// </summary>
		public ushort ErrorFlags { get; }

		/// <summary>
		/// Heat energy
		/// </summary>
		public decimal Energy { get; }

		/// <summary>
		/// Water volume
		/// </summary>
		public uint Volume { get; }

		/// <summary>
		/// Coolness energy
		/// </summary>
		public decimal CoolnessEnergy { get; }

		/// <summary>
		/// Coolness volume
		/// </summary>
		public uint CoolnessVolume { get; }

		/// <summary>
		/// Pulse input 1 value.
		/// </summary>
		public uint PulseInput1Value { get; }

		/// <summary>
		/// Pulse input 2 value.
		/// </summary>
		public uint PulseInput2Value { get; }

		/// <summary>
		/// Pulse input 3 value.
		/// </summary>
		public uint PulseInput3Value { get; }

		/// <summary>
		/// Pulse input 4 value.
		/// </summary>
		public uint PulseInput4Value { get; }

		/// <summary>
		/// Current water flow
		/// </summary>
		public ushort Flow { get; }

		/// <summary>
		/// Current power
		/// </summary>
		public ushort Power { get; }

		/// <summary>
		/// The temperature on the supply pipe
		/// </summary>
		public ushort SupplyTemperature { get; }

		/// <summary>
		/// The temperature on the return pipe
		/// </summary>
		public ushort ReturnTemperature { get; }

		/// <summary>
		/// Work time
		/// </summary>
		public uint WorkTime { get; }

		/// <summary>
		/// Work with error time
		/// </summary>
		public uint WorkWithErrorTime { get; }

		/// <summary>
		/// MetrologicTest
		/// </summary>
		public uint MetrologicTest { get; }

		/// <summary>
		/// MBUS card status register
		/// </summary>
		public byte StatusMbus { get; }

		internal ModuleDataReadEventArgs(uint timestamp, ushort errorFlags, decimal energy, uint volume, decimal coolnessEnergy, uint coolnessVolume, uint pulseInput1Value, uint pulseInput2Value, uint pulseInput3Value, uint pulseInput4Value, ushort flow, ushort power, ushort supplyTemperature, ushort returnTemperature, uint workTime, uint workWithErrorTime, uint metrologicTest, byte statusMbus, ErrorCodes errorCode, Exception exception)
			: base(errorCode, exception)
		{
			Timestamp = timestamp;
			ErrorFlags = errorFlags;
			Energy = energy;
			Volume = volume;
			CoolnessEnergy = coolnessEnergy;
			CoolnessVolume = coolnessVolume;
			PulseInput1Value = pulseInput1Value;
			PulseInput2Value = pulseInput2Value;
			PulseInput3Value = pulseInput3Value;
			PulseInput4Value = pulseInput4Value;
			Flow = flow;
			Power = power;
			SupplyTemperature = supplyTemperature;
			ReturnTemperature = returnTemperature;
			WorkTime = workTime;
			WorkWithErrorTime = workWithErrorTime;
			MetrologicTest = metrologicTest;
			StatusMbus = statusMbus;
		}
	}
}
