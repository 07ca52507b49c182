using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Enums;
using System;

namespace Elf2.Core.EventArgs
{
	/// <summary>
	/// Represents metrologic parameters read event arguments.
	/// </summary>
	public class MetrologicParametersReadEventArgs : ResponseEventArgs
	{
		/// <summary>
		/// Gets pulse output unit.
		/// </summary>
		public PulseOutputUnits Unit { get; }

		/// <summary>
		/// Gets pulse output type.
		/// </summary>
		public PulseOutputTypes PulseOutputType { get; }

		/// <summary>
		/// Gets DN pipe value.
		/// </summary>
		public DnValues Dn { get; }

		/// <summary>
		/// Gets work mode.
		/// </summary>
		public WorkModes WorkMode { get; }

		/// <summary>
		/// Gets thermal counter placemet location.
		/// </summary>
		public Locations Location { get; }

		/// <summary>
		/// Gets temperature recording filter insensitivity value.
		/// </summary>
		public byte DtInsensitivityThreshold { get; }

		/// <summary>
		/// Gets coldness counting boundary value.
		/// </summary>
		public ushort CoolnessThreshold { get; }

		/// <summary>
		/// Gets maximum flow value.
		/// </summary>
		public ushort Qp { get; }

		/// <summary>
		/// Gets nominal flow.
		/// </summary>
		public ushort Qs { get; }

		/// <summary>
		/// Gets starting flow.
		/// </summary>
		public ushort QStart { get; }

		/// <summary>
		/// Gets flow minimum threshold.
		/// </summary>
		public ushort MinimumFlowThreshold { get; }

		/// <summary>
		/// Gets TrunkID.
		/// </summary>
		public ushort TrunkId { get; }

		internal MetrologicParametersReadEventArgs(PulseOutputUnits unit, PulseOutputTypes pulseOutputType, DnValues dn, WorkModes workMode, Locations location, byte dtInsensitivityThreshold, ushort coolnessThreshold, ushort qp, ushort qs, ushort qStart, ushort minimumFlowThreshold, ushort trunkId, ErrorCodes errorCode, Exception exception)
			: base(errorCode, exception)
		{
			Unit = unit;
			PulseOutputType = pulseOutputType;
			Dn = dn;
			WorkMode = workMode;
			Location = location;
			DtInsensitivityThreshold = dtInsensitivityThreshold;
			CoolnessThreshold = coolnessThreshold;
			Qp = qp;
			Qs = qs;
			QStart = qStart;
			MinimumFlowThreshold = minimumFlowThreshold;
			TrunkId = trunkId;
		}
	}
}
