/*
 * Holds mode and state flags for legalization and calibration. It derives from ParameterCloneable
 * directly rather than from FrameEditModelBase.
 */
using System.Xml.Serialization;
using AT.Protocols.Pt012018.Enums;


namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    public class OperatingModeModel : ParameterCloneable
    {
        public bool LegalizationMode { get; set; }


        public bool LegalizationState { get; set; }


        public bool CalibrationMode { get; set; }

        public bool CalibrationState { get; set; }

        public override ParameterCloneable Clone()
        {
            return null;
        }
    }
}
