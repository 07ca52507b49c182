using AT.Protocols.Pt012018.Enums;

namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    public class MBusModel : BaseBusModel
    {
        public MbusBaudRates? UartSpeed { get; set; }

        /// <summary>
        /// Create a shallow clone
        /// </summary>
        /// <returns>Model of parameters</returns>
        public override ParameterCloneable Clone()
        {
            return (MBusModel)MemberwiseClone();
        }

        /// <summary>
        /// Check if newModel is diferent from OldModel 
        /// </summary>
        /// <param name="otherModel">Model to compare</param>
        /// <returns><c>True</c> if models is diferent</returns>
        public bool ShouldBeSave(MBusModel otherModel)
        {
            if (NetworkNumber != otherModel.NetworkNumber)
                return true;
            if (UartSpeed != otherModel.UartSpeed)
                return true;
            if (Parity != otherModel.Parity)
                return true;
            return false;
        }
    }
}
