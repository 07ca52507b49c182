/*
 * Gathers the state of nineteen device events from one events read, one typed object per event,
 * covering minimum and maximum flow, flow meter and coil damage, temperature errors, battery
 * levels, CRC errors, UART and processor limits and reverse flow. The internal constructor stores
 * each argument in a get-only property and passes the error code and exception to the base
 * response type, so the object cannot change after creation. Each event has its own distinct type,
 * so an argument passed in the wrong position fails to compile instead of silently mislabelling an
 * event.
 */
using System;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Data.Events;

namespace Elf2.Core.EventArgs
{
    public class EventsReadEventArgs : ResponseEventArgs
    {
        public MinimumFlowEvent MinimumFlowEvent { get; }

        public FlowMeterDamagedEvent FlowMeterDamagedEvent { get; }

        public ReturnTemperatureErrorEvent ReturnTemperatureErrorEvent { get; }

        public SupplyTemperatureErrorEvent SupplyTemperatureErrorEvent { get; }

        public TemperatureDifferenceErrorEvent TemperatureDifferenceErrorEvent { get; }

        public MaximumFlowEvent MaximumFlowEvent { get; }

        public MemoryDamagedEvent MemoryDamagedEvent { get; }

        public LowBatteryVoltageEvent LowBatteryVoltageEvent { get; }

        /// <summary>
        /// Day and year overflow use separate types, so their data cannot be swapped between the
        /// two properties.
        /// </summary>
        public DayQpOverflowEvent DayQpOverflowEvent { get; }

        public YearQpOverflowEvent YearQpOverflowEvent { get; }

        public TooLowTemperatureDifferenceEvent TooLowTemperatureDifferenceEvent { get; }

        public CrcErrorEvent CrcErrorEvent { get; }

        public FlashCrcErrorEvent FlashCrcErrorEvent { get; }

        public CriticalBatteryVoltageEvent CriticalBatteryVoltageEvent { get; }

        public ProcessorTemperatureExceededEvent ProcessorTemperatureExceededEvent { get; }

        public UartLimitExceededEvent UartLimitExceededEvent { get; }

        public MeasurementTrackErrorEvent MeasurementTrackErrorEvent { get; }

        public CoilDamagedEvent CoilDamagedEvent { get; }

        public ReverseFlowEvent ReverseFlowEvent { get; }

        /// <summary>
        /// Parameters follow the same order as the properties above. Adding an event means adding a
        /// property, a parameter here and an assignment below, then updating each call, because no
        /// parameter has a default value.
        /// </summary>
        internal EventsReadEventArgs(
            MinimumFlowEvent minimumFlowEvent,
            FlowMeterDamagedEvent flowMeterDamagedEvent,
            ReturnTemperatureErrorEvent returnTemperatureErrorEvent,
            SupplyTemperatureErrorEvent supplyTemperatureErrorEvent,
            TemperatureDifferenceErrorEvent temperatureDifferenceErrorEvent,
            MaximumFlowEvent maximumFlowEvent,
            MemoryDamagedEvent memoryDamagedEvent,
            LowBatteryVoltageEvent lowBatteryVoltageEvent,
            DayQpOverflowEvent dayQpOverflowEvent,
            YearQpOverflowEvent yearQpOverflowEvent,
            TooLowTemperatureDifferenceEvent tooLowTemperatureDifferenceEvent,
            CrcErrorEvent crcErrorEvent,
            FlashCrcErrorEvent flashCrcErrorEvent,
            CriticalBatteryVoltageEvent criticalBatteryVoltageEvent,
            ProcessorTemperatureExceededEvent processorTemperatureExceededEvent,
            UartLimitExceededEvent uartLimitExceededEvent,
            MeasurementTrackErrorEvent measurementTrackErrorEvent,
            CoilDamagedEvent coilDamagedEvent,
            ReverseFlowEvent reverseFlowEvent,
            ErrorCodes errorCode, Exception exception
        ) : base(errorCode, exception)
        {
            // Each assignment takes the argument as received, with no validation or defaulting, so
            // whatever the caller supplied is exposed unchanged.
            MinimumFlowEvent = minimumFlowEvent;
            FlowMeterDamagedEvent = flowMeterDamagedEvent;
            ReturnTemperatureErrorEvent = returnTemperatureErrorEvent;
            SupplyTemperatureErrorEvent = supplyTemperatureErrorEvent;
            TemperatureDifferenceErrorEvent = temperatureDifferenceErrorEvent;
            MaximumFlowEvent = maximumFlowEvent;
            MemoryDamagedEvent = memoryDamagedEvent;
            LowBatteryVoltageEvent = lowBatteryVoltageEvent;
            DayQpOverflowEvent = dayQpOverflowEvent;
            YearQpOverflowEvent = yearQpOverflowEvent;
            TooLowTemperatureDifferenceEvent = tooLowTemperatureDifferenceEvent;
            CrcErrorEvent = crcErrorEvent;
            FlashCrcErrorEvent = flashCrcErrorEvent;
            CriticalBatteryVoltageEvent = criticalBatteryVoltageEvent;
            ProcessorTemperatureExceededEvent = processorTemperatureExceededEvent;
            UartLimitExceededEvent = uartLimitExceededEvent;
            MeasurementTrackErrorEvent = measurementTrackErrorEvent;
            CoilDamagedEvent = coilDamagedEvent;
            ReverseFlowEvent = reverseFlowEvent;
        }
    }
}
