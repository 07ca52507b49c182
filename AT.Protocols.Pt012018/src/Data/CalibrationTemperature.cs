/*
 * Value type holding one temperature calibration setting: two channel thresholds, the calibration
 * point type and a samples interval byte, all set once through the constructor.
 */
namespace AT.Protocols.Pt012018.Data
{
    using Enums;

    public struct CalibrationTemperature
    {
        public CalibrationTemperature(
            byte channel1Threshold,
            byte channel2Threshold,
            PointCalibrationTypes pointCalibrationType,
            byte intervalSamplesCollected)
        {
            Channel1Threshold = channel1Threshold;
            Channel2Threshold = channel2Threshold;
            PointCalibrationType = pointCalibrationType;
            IntervalSamplesCollected = intervalSamplesCollected;
        }

        /// <summary>
        /// The private setters are used only by the constructor, so the values cannot be changed
        /// from outside after construction.
        /// </summary>
        public byte Channel1Threshold { get; private set; }
        public byte Channel2Threshold { get; private set; }
        public PointCalibrationTypes PointCalibrationType { get; private set; }
        public byte IntervalSamplesCollected { get; private set; }
    }
}
