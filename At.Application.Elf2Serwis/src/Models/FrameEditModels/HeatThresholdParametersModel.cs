/*
 * Holds a single optional heat threshold for editing. Validation always passes, and Clone returns
 * a shallow copy.
 */
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Enums;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    public class HeatThresholdParametersModel : HeatThresholdParametersBase
    {
        #region implementation
        public override ParameterCloneable Clone()
        {
            return (HeatThresholdParametersModel)this.MemberwiseClone();
        }

        #endregion implementation

        #region IDataErrorInfo

        public override string Error => null;

        public override bool IsValid => true;

        public override string this[string columnName] => GetValidationError(columnName);

        #endregion IDataErrorInfo

        protected override string GetValidationError(string propertyName)
        {
            return null;
        }
    }

    /// <summary>
    /// The base class that carries the threshold itself; XmlIgnore keeps HeatThreshold out of XML
    /// serialization.
    /// </summary>
    public abstract class HeatThresholdParametersBase : FrameEditModelBase
    {
        #region Properties

        [XmlIgnore]
        public ushort? HeatThreshold { get; set; }
        
        #endregion Properties
    }
}
