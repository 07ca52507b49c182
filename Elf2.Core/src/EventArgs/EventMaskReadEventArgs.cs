/*
 * Holds two EventFlags masks, one for LCD errors and one for work-with-error, and two booleans
 * that govern energy handling when the temperature is too low. The response's error code and
 * exception are passed to the base type, and the internal constructor fixes every value.
 */
using System;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Enums;

namespace Elf2.Core.EventArgs
{
    public class EventMaskReadEventArgs : ResponseEventArgs
    {
        public EventFlags LcdErrorMask { get; }

        public EventFlags WorkWithErrorMask { get; }

        public bool EnergyIsCountedWhenTemperatureIsTooLow { get; }

        public bool WorkWithEnergyMeasurementErrorWhenTemperatureIsTooLow { get; }

        internal EventMaskReadEventArgs(EventFlags lcdErrorMask, EventFlags workTimeWithErrorMask,
            bool energyIsCountedWhenTemperatureIsTooLow, bool workWithEnergyMeasurementErrorWhenTemperatureIsTooLow,
            ErrorCodes errorCode, Exception exception) : base(errorCode, exception)
        {
            LcdErrorMask = lcdErrorMask;
            WorkWithErrorMask = workTimeWithErrorMask;
            EnergyIsCountedWhenTemperatureIsTooLow = energyIsCountedWhenTemperatureIsTooLow;
            WorkWithEnergyMeasurementErrorWhenTemperatureIsTooLow = workWithEnergyMeasurementErrorWhenTemperatureIsTooLow;
        }
    }
}
