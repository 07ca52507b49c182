/*
 * Byte codes 0 to 4 for how a point is calibrated, from not calibrated through to both sides.
 */
namespace AT.Protocols.Pt012018.Enums
{
    public enum PointCalibrationTypes : byte
    {
        NotCalibrated = 0,

        CalibrationAtPoint = 1,

        CalibrationRightSide = 2,

        CalibrationLeftSide = 3,

        CalibrationBothSides = 4
    }
}
