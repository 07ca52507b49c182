/*
 * Bus settings with a baud rate enum. It reuses the base network number validation but narrows its
 * range. Its comparison reports whether any of the three settings differ from another instance.
 */
using AT.Protocols.Pt012018.Enums;
using At.Application.Elf2Serwis.Languages;

namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    public class ModBusModel : BaseBusModel
    {
        public ModbusBaudRates? UartSpeed { get; set; }

        /// <summary>
        /// Create a shallow clone
        /// </summary>
        /// <returns>Model of parameters</returns>
        public override ParameterCloneable Clone()
        {
            return (ModBusModel)MemberwiseClone();
        }

        /// <summary>
        /// Check if newModel is diferent from OldModel 
        /// </summary>
        /// <param name="otherModel">Model to compare</param>
        /// <returns><c>True</c> if models is diferent</returns>
        public bool ShouldBeSave(ModBusModel otherModel)
        {
            // otherModel is read without a null check and validity is not consulted, so callers
            // must pass an instance.
            if (NetworkNumber != otherModel.NetworkNumber)
                return true;
            if (UartSpeed != otherModel.UartSpeed)
                return true;
            if (Parity != otherModel.Parity)
                return true;
            return false;
        }

        /// <summary>
        /// Accepts 1 to 247 instead of 250, so 248 to 250 now give the range message through
        /// IsValid and the indexer.
        /// </summary>
        protected override string ValidateNetworkNumber()
        {
            if (NetworkNumber != null)
            {
                if (NetworkNumber == 0 || NetworkNumber > 247)
                    return LanguageManager.Current.GetString("Valid_NetworkNumberRange");
            }
            else
            {
                return LanguageManager.Current.GetString("Valid_NetworkNumberBeNumber");
            }
            return null;
        }
    }
}
