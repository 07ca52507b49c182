/*
 * Byte flags where 0 is off, and auto and preliminary calibration are separate bits.
 */
using System;

namespace AT.Protocols.Pt012018.Enums
{
    [Flags]
    public enum LesenseCalibrationModes : byte
    {
        CalibrationOff = 0x00,
        CalibrationAuto = 0x01,
        CalibrationPreliminary = 0x02
    }
}
