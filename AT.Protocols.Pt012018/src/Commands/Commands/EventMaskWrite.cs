/*
 * Builds an event mask write as a 12-byte payload: the client id, then the LCD error mask, then
 * the work-with-error mask, each as a 32-bit EventFlags value. The two boolean properties are not
 * sent on their own. They mirror two flags inside WorkWithErrorMask:
 * ConfigMeasureEFormDtLowerThanDtMin and ConfigMeasureTimeForDtMinError. Every path that sets
 * WorkWithErrorMask also sets the booleans, whether it is one of the value constructors or
 * OnDecode, so any new path must keep them in step.
 */
#region using
using AT.Protocols.Pt012018.Commands.Commands.Bases;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;
using System;
using System.Text;
#endregion

namespace AT.Protocols.Pt012018.Commands.Commands
{
    /// <summary>
    /// Write event mask (CMD: 85H RSP: 05H).
    /// </summary>
    public class EventMaskWrite : CommandBase
    {
        #region constructors

        public EventMaskWrite()
            : base(CommandCodes.EventMaskWrite)
        {
        }

        public EventMaskWrite(byte[] data)
            : base(data, CommandCodes.EventMaskWrite)
        {
        }

        /// <summary>
        /// A true argument ORs its flag into the mask. A false argument leaves the mask as passed,
        /// so the property holds the argument while the mask may still carry that flag.
        /// </summary>
        [Obsolete("Po rozszerzeniu flag nie trzeba ustawiać energyIsCountedWhenTemperatureIsTooLow, workWithEnergyMeasurementErrorWhenTemperatureIsTooLow")]
        public EventMaskWrite(UInt32 clientId, EventFlags lcdErrorMask, EventFlags workWithErrorMask, 
            bool energyIsCountedWhenTemperatureIsTooLow, bool workWithEnergyMeasurementErrorWhenTemperatureIsTooLow)
            : base(CommandCodes.EventMaskWrite)
        {
            ClientId = clientId;
            LcdErrorMask = lcdErrorMask;
            WorkWithErrorMask = workWithErrorMask;
            EnergyIsCountedWhenTemperatureIsTooLow = energyIsCountedWhenTemperatureIsTooLow;
            if (EnergyIsCountedWhenTemperatureIsTooLow)
            {
                // For example, a mask of 0 with the first boolean true ends with only
                // ConfigMeasureEFormDtLowerThanDtMin set.
                WorkWithErrorMask |= EventFlags.ConfigMeasureEFormDtLowerThanDtMin;
            }
            WorkWithEnergyMeasurementErrorWhenTemperatureIsTooLow = workWithEnergyMeasurementErrorWhenTemperatureIsTooLow;
            if (WorkWithEnergyMeasurementErrorWhenTemperatureIsTooLow)
            {
                WorkWithErrorMask |= EventFlags.ConfigMeasureTimeForDtMinError;
            }

            EncodeContent();

        }

        /// <summary>
        /// Both booleans are derived from the mask here, so they always match it.
        /// </summary>
        public EventMaskWrite(UInt32 clientId, EventFlags lcdErrorMask, EventFlags workWithErrorMask)
            : base(CommandCodes.EventMaskWrite)
        {
            ClientId = clientId;
            LcdErrorMask = lcdErrorMask;
            WorkWithErrorMask = workWithErrorMask;
            EnergyIsCountedWhenTemperatureIsTooLow = WorkWithErrorMask.HasFlag(EventFlags.ConfigMeasureEFormDtLowerThanDtMin);
            WorkWithEnergyMeasurementErrorWhenTemperatureIsTooLow = WorkWithErrorMask.HasFlag(EventFlags.ConfigMeasureTimeForDtMinError);

            EncodeContent();

        }

        #endregion

        #region properties

        public UInt32 ClientId { get; private set; }
        public EventFlags LcdErrorMask { get; private set; }
        public EventFlags WorkWithErrorMask { get; private set; }
        public bool EnergyIsCountedWhenTemperatureIsTooLow { get; private set; }
        public bool WorkWithEnergyMeasurementErrorWhenTemperatureIsTooLow { get; private set; }

        #endregion

        #region methods

        protected override object OnDecode(byte[] dataBytes)
        {
            if (dataBytes == null)
            {
                throw new ArgumentNullException("dataBytes");
            }

            // Needs 12 bytes, because offsets 0, 4 and 8 each hold a 32-bit value.
            if (dataBytes.Length < 12)
            {
                throw new ArgumentOutOfRangeException("dataBytes");
            }

            ClientId = dataBytes.ToUInt32(true, 0); 
            // Casting the raw value to EventFlags keeps any bits that no named flag covers.
            LcdErrorMask = (EventFlags)dataBytes.ToUInt32(true, 4);
            WorkWithErrorMask = (EventFlags)dataBytes.ToUInt32(true, 8);
            // Recomputed from the decoded mask, in the same way as the three-argument constructor.
            EnergyIsCountedWhenTemperatureIsTooLow = WorkWithErrorMask.HasFlag(EventFlags.ConfigMeasureEFormDtLowerThanDtMin);
            WorkWithEnergyMeasurementErrorWhenTemperatureIsTooLow = WorkWithErrorMask.HasFlag(EventFlags.ConfigMeasureTimeForDtMinError);

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // The booleans are not written; only their flags inside WorkWithErrorMask are sent.
            var result = new byte[12];

            ClientId.GetBytes(true, result, 0);      
            ((UInt32)LcdErrorMask).GetBytes(true, result, 4);
            ((UInt32)WorkWithErrorMask).GetBytes(true, result, 8);

            return result;
        }

        #endregion
    }
}
