/*
 * Decodes and encodes the event mask reply as two 32-bit EventFlags masks: an LCD error mask in
 * bytes 0 to 3 and a work-time-with-error mask in bytes 4 to 7. Two Boolean properties mirror two
 * specific flags of the work-time mask and are never sent as separate bytes. The constructors and
 * OnDecode all set the masks, derive or apply those flags, and then encode. Error replies carry
 * only a status.
 */
using ReceiveStatusCodes = AT.Protocols.Pt012018.ErrorCodes;
using System;

using AT.Utils.Conversions;

using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class EventMaskRead : ResponseBase
    {
        public EventMaskRead()
            : base(CommandCodes.EventMaskRead)
        {

        }

        public EventMaskRead(Byte[] data)
            : base(data, CommandCodes.EventMaskRead)
        {

        }

        public EventMaskRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.EventMaskRead)
        {

        }

        /// <summary>
        /// Each true argument ORs its flag into the work-time mask, and a false argument never
        /// clears a flag already present. The Boolean properties take the argument values and are
        /// not read back from the mask.
        /// </summary>
        [Obsolete("Po rozszerzeniu flag nie trzeba ustawiać energyIsCountedWhenTemperatureIsTooLow, workWithEnergyMeasurementErrorWhenTemperatureIsTooLow")]
        public EventMaskRead(EventFlags lcdErrorMask, EventFlags workTimeWithErrorMask,
            Boolean energyIsCountedWhenTemperatureIsTooLow, Boolean workWithEnergyMeasurementErrorWhenTemperatureIsTooLow)
            : base(CommandCodes.EventMaskRead)
        {
            LcdErrorMask = lcdErrorMask;
            WorkTimeWithErrorMask = workTimeWithErrorMask;
            if (energyIsCountedWhenTemperatureIsTooLow) WorkTimeWithErrorMask |= EventFlags.ConfigMeasureEFormDtLowerThanDtMin;
            if (workWithEnergyMeasurementErrorWhenTemperatureIsTooLow) WorkTimeWithErrorMask |= EventFlags.ConfigMeasureTimeForDtMinError;
            EnergyIsCountedWhenTemperatureIsTooLow = energyIsCountedWhenTemperatureIsTooLow;
            WorkWithEnergyMeasurementErrorWhenTemperatureIsTooLow = workWithEnergyMeasurementErrorWhenTemperatureIsTooLow;
            EncodeContent();
        }

        /// <summary>
        /// The Booleans are derived from the mask exactly as OnDecode derives them, so values built
        /// here match what decoding the encoded bytes would produce.
        /// </summary>
        public EventMaskRead(EventFlags lcdErrorMask, EventFlags workTimeWithErrorMask)
         : base(CommandCodes.EventMaskRead)
        {
            LcdErrorMask = lcdErrorMask;
            WorkTimeWithErrorMask = workTimeWithErrorMask;
            EnergyIsCountedWhenTemperatureIsTooLow = WorkTimeWithErrorMask.HasFlag(EventFlags.ConfigMeasureEFormDtLowerThanDtMin);
            WorkWithEnergyMeasurementErrorWhenTemperatureIsTooLow = WorkTimeWithErrorMask.HasFlag(EventFlags.ConfigMeasureTimeForDtMinError);
            EncodeContent();
        }

        public EventFlags LcdErrorMask { get; private set; }

        public EventFlags WorkTimeWithErrorMask { get; private set; }

        public Boolean EnergyIsCountedWhenTemperatureIsTooLow { get; private set; }

        public Boolean WorkWithEnergyMeasurementErrorWhenTemperatureIsTooLow { get; private set; }

        protected override Object OnDecode(Byte[] encodedData)
        {
            if (encodedData == null) throw new ArgumentNullException("encodedData");
            // A payload shorter than eight bytes is read by the base class as a status. An error
            // status returns with no masks set, and an Ok status throws.
            if (encodedData.Length < 8)
            {
                base.OnDecode(encodedData);
                if (StatusCode != ReceiveStatusCodes.Ok) return null;
                throw new ArgumentOutOfRangeException("encodedData");
            }
            // Each mask is one UInt32 cast to EventFlags, so bits with no named flag are kept as
            // they are.
            LcdErrorMask = (EventFlags)BitConverterExtension.ToUInt32(encodedData, true, 0);
            WorkTimeWithErrorMask = (EventFlags)BitConverterExtension.ToUInt32(encodedData, true, 4);
            EnergyIsCountedWhenTemperatureIsTooLow = WorkTimeWithErrorMask.HasFlag(EventFlags.ConfigMeasureEFormDtLowerThanDtMin);
            WorkWithEnergyMeasurementErrorWhenTemperatureIsTooLow = WorkTimeWithErrorMask.HasFlag(EventFlags.ConfigMeasureTimeForDtMinError);
            return null;
        }

        protected override Byte[] OnEncode(Object value)
        {
            if (StatusCode != ReceiveStatusCodes.Ok) return base.OnEncode(value);
            var encodedData = new Byte[8];
            // Only the two masks are written. The Boolean properties reach the wire solely through
            // their bits in the work-time mask.
            BitConverterExtension.GetBytes((UInt32)LcdErrorMask, true, encodedData, 0);
            BitConverterExtension.GetBytes((UInt32)WorkTimeWithErrorMask, true, encodedData, 4);
            return encodedData;
        }
    }

}
