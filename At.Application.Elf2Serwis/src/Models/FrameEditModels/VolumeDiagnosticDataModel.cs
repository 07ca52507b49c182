/*
 * Holds a snapshot of volume-measurement diagnostics. Every scalar reading is kept as text, and
 * the per-ordinal calibration data and per-coil statistics are kept as arrays of read-only
 * structs. There is no validation or conversion here; values are stored as assigned.
 */
namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    public class VolumeDiagnosticDataModel : ParameterCloneable
    {
        public string LesenseInitializationFlag { get; set; }
        public string LesenseRunningFlag { get; set; }
        public string LesenseEnergySavingFlag { get; set; }
        public string LesenseDateTime { get; set; }
        public string RevCounter { get; set; }
        public string VolumeFractionPart { get; set; }
        public string VolumeIntegerPart { get; set; }
        public string Rev { get; set; }
        public string InstantaneousFlow { get; set; }
        public string ReverseFlowFlag { get; set; }
        public string StopFlag { get; set; }
        public string CalibrationModeFlag { get; set; }
        public string ComparerCurrentThreshold { get; set; }
        public string ExtimeParameter { get; set; }
        public string McuTemperature { get; set; }
        public string SupplyTemperature { get; set; }
        public string ReturnTemperature { get; set; }
        public string TrunkTemperature { get; set; }
        public string PulseOutputUsageMode { get; set; }
        public string VolumeMode { get; set; }
        public string PulseOutputSpecialModeFlag { get; set; }
        /// <summary>
        /// Elements are immutable CalibrationTemperatureModel structs whose calibration type is
        /// already a localized string.
        /// </summary>
        public CalibrationTemperatureModel[] ThresholdsAndDeltas { get; set; }
        public Coil[] Coil { get; set; }

        public override ParameterCloneable Clone()
        {
            // Shallow: the clone shares the same ThresholdsAndDeltas and Coil array instances, so
            // replacing an element in one is seen through the other, while assigning a new array
            // to either is not.
            return (VolumeDiagnosticDataModel)MemberwiseClone();
        }
    }
}
