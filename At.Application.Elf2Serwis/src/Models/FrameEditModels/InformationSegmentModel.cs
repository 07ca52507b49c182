using System;
using System.Xml.Serialization;
using At.Application.Elf2Serwis.Languages;

// ReSharper disable InconsistentNaming

namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    /// <summary>
    /// Model of Information Segment parameters
    /// </summary>
    public class InformationSegmentModel : FrameEditModelBase
    {       
        [XmlIgnore]
        public DateTime? DateWz { get; set; }
        
        [XmlIgnore]
        public bool? ResultWz { get; set; }
        
        [XmlIgnore]
        public short? EqiWz { get; set; }
        
        [XmlIgnore]
        public short? EqpWz { get; set; }
        [XmlIgnore]
        public short? E01QiWz { get; set; }

        
        [XmlIgnore]
        public DateTime? DateWc { get; set; }

        
        [XmlIgnore]
        public bool? ResultWc { get; set; }

        
        [XmlIgnore]
        public short? EqiWc { get; set; }

        
        [XmlIgnore]
        public short? EqpWc { get; set; }
        [XmlIgnore]
        public short? E01QiWc { get; set; }


        
        [XmlIgnore]
        public DateTime? DatePp { get; set; }

        
        [XmlIgnore]
        public bool? ResultPp { get; set; }

        [XmlIgnore]
        public ushort? Crc { get; set; }

        /// <summary>
        /// Check if given <see cref="ParameterCloneable"/> is ok
        /// </summary>
        /// <param name="columnName">Item to check</param>
        /// <returns>Error message</returns>
        public override string this[string columnName]
        {
            get { return null; }
        }

        /// <summary>
        /// Create a shallow clone
        /// </summary>
        /// <returns>Model of parameters</returns>
        public override ParameterCloneable Clone()
        {
            return (InformationSegmentModel)MemberwiseClone();
        }

        /// <summary>
        /// Check if Model is valid
        /// </summary>
        public override bool IsValid
        {
            get { return true; }
        }

        /// <summary>
        /// Get all validation errors in one string
        /// </summary>
        public override string Error
        {
            get { return null; }
        }
        /// <summary>
        /// Return null
        /// </summary>
        /// <param name="propertyName">Value to validate; not using</param>
        /// <returns>Return null</returns>
        protected override string GetValidationError(string propertyName)
        {
            return null;
        }
    }
    public class LastArchiveModel : FrameEditModelBase
    {
        public Enums.LastArchiveTypeExtended ArchiveType { get; set; }

        /// <summary>
        /// Check if given <see cref="ParameterCloneable"/> is ok
        /// </summary>
        /// <param name="columnName">Item to check</param>
        /// <returns>Error message</returns>
        public override string this[string columnName]
        {
            get { return null; }
        }

        /// <summary>
        /// Create a shallow clone
        /// </summary>
        /// <returns>Model of parameters</returns>
        public override ParameterCloneable Clone()
        {
            return ((LastArchiveModel)MemberwiseClone());
        }

        /// <summary>
        /// Check if Model is valid
        /// </summary>
        public override bool IsValid
        {
            get { return true; }
        }

        /// <summary>
        /// Get all validation errors in one string
        /// </summary>
        public override string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Return null
        /// </summary>
        /// <param name="propertyName">Pole do zwalidowania; nieużywane</param>
        /// <returns>Return null</returns>
        protected override string GetValidationError(string propertyName)
        {
            return null;
        }
    }
}
