/*
 * Defines two read-only structs for calibration diagnostics. CalibrationTemperatureModel stores an
 * ordinal, two channel thresholds and a sample count. It also turns the protocol's
 * PointCalibrationTypes value into a display string when it is constructed. Coil holds one named
 * coil's min, max, delta, average and current threshold, exactly as passed in. Both structs have
 * get-only properties set in their constructors, so their values cannot change after construction.
 */
using AT.Protocols.Pt012018.Enums;

namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    /// <summary>
    /// default(CalibrationTemperatureModel) skips the constructor, so its PointCalibrationType is
    /// null and every number is zero.
    /// </summary>
    public struct CalibrationTemperatureModel
    {
        public int Ordinal { get; }

        public byte Channel1Threshold { get; }

        public byte Channel2Threshold { get; }

        public byte IntervalSamplesCollected { get; }

        public string PointCalibrationType { get; }

        /// <summary>
        /// The calibration type is turned into text once, here, in whatever language
        /// LanguageManager has at that moment; a later language switch does not update existing
        /// instances.
        /// </summary>
        public CalibrationTemperatureModel(int ordinal, byte channel1Threshold, byte channel2Threshold, byte intervalSamplesCollected, PointCalibrationTypes pointCalibrationType)
        {
            Ordinal = ordinal;
            IntervalSamplesCollected = intervalSamplesCollected;
            PointCalibrationType = ConvertPointCalibrationTypesToString(pointCalibrationType);
            Channel1Threshold = channel1Threshold;
            Channel2Threshold = channel2Threshold;
        }

        /// <summary>
        /// Each known enum value maps to its own resource key. A value that matches no case returns
        /// the initial empty string, not null.
        /// </summary>
        private static string ConvertPointCalibrationTypesToString(PointCalibrationTypes pointCalibrationType)
        {
            var temp = "";

            switch (pointCalibrationType)
            {
                case PointCalibrationTypes.NotCalibrated:
                    temp = Languages.LanguageManager.Current.GetString("Enum_NotCalibrated");
                    break;

                case PointCalibrationTypes.CalibrationAtPoint:
                    temp = Languages.LanguageManager.Current.GetString("Enum_CalibrartionAtPoint");
                    break;

                case PointCalibrationTypes.CalibrationRightSide:
                    temp = Languages.LanguageManager.Current.GetString("Enum_CalibrationRightSide");
                    break;

                case PointCalibrationTypes.CalibrationLeftSide:
                    temp = Languages.LanguageManager.Current.GetString("Enum_CalibrationLeftSide");
                    break;

                case PointCalibrationTypes.CalibrationBothSides:
                    temp = Languages.LanguageManager.Current.GetString("Enum_CalibrationBothSides");
                    break;
            }

            return temp;
        }
    }

    /// <summary>
    /// A plain value record; the constructor does no checks, so Min may be larger than Max, and
    /// Delta is stored as given rather than derived from them.
    /// </summary>
    public struct Coil
    {
        public string Name { get; }

        public byte Min { get; }

        public byte Max { get; }

        public byte Delta { get; }

        public float Average { get; }

        public ushort CurrentThreshold { get; }

        public Coil(string name, byte min, byte max, byte delta, float average, ushort currentThreshold)
        {
            Min = min;
            Max = max;
            Delta = delta;
            Average = average;
            Name = name;
            CurrentThreshold = currentThreshold;
        }
    }
}
