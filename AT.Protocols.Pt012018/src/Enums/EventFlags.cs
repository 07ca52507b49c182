/*
 * Bit flags for meter events, one bit per member from bit 0 up to bit 30, so several can be
 * combined in one value, and NoEvents (0) means none is set. For example, MinimumFlow |
 * MaximumFlow is 1 + 32 = 33. The members from ConfigEmpty19Bit upward are named as configuration
 * settings rather than measurement faults.
 */
using System;

namespace AT.Protocols.Pt012018.Enums
{
    [Flags]
    public enum EventFlags
    {
        NoEvents = 0,
        MinimumFlow = 1,
        FlowMeterDamaged = 2,
        ReturnTemperatureError = 4,
        SupplyTemperatureError = 8,
        TemperatureDifferenceError = 16,
        MaximumFlow = 32,
        MemoryDamaged = 64,

        /// <summary>
        /// Bits 7 to 13.
        /// </summary>
        LowBatteryVoltage = 128,
        DayQpOverflow = 256,
        YearQpOverflow = 512,
        TooLowTemperatureDifference = 1024,
        CrcError = 2048,
        FlashCrcError = 4096,
        CriticalBatteryVoltage = 8192,

        /// <summary>
        /// Bits 14 to 19; the configuration-named bits follow from bit 19.
        /// </summary>
        ProcessorTemperatureExceeded = 16384,
        UartLimitExceeded = 32768,
        MeasurementTrackError = 65536,
        CoilDamaged = 131072,
        ReverseFlow = 262144,
        ConfigEmpty19Bit = 524288,

        ConfigEmpty20Bit = 1048576,
        ConfigEmpty21Bit = 2097152,
        ConfigLcdHeat = 4194304,
        ConfigLcdCool = 8388608,
        ConfigAddPrefixLcd = 16777216,
        ConfigAddPrefixPt01 = 33554432,
        ConfigMeasureEFormDtLowerThanDtMin = 67108864,
        ConfigMeasureTimeForDtMinError = 134217728,
        ConfigLcdDynamicKwhFormat = 268435456,
        ConfigLcdVolumeEnergy = 536870912,
        ConfigLcdImpulse = 1073741824
    }
}
