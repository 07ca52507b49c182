using System.ComponentModel;

namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    /// <summary>
    /// Base class of Frame Edit model
    /// </summary>
    public abstract class FrameEditModelBase : ParameterCloneable, IDataErrorInfo
    {
        /// <summary>
        /// Check if Model is valid
        /// </summary>
        public abstract bool IsValid { get; }

        /// <summary>
        /// Get error of validation
        /// </summary>
        public abstract string Error { get; }

        /// <summary>
        /// Check if given <see cref="ParameterCloneable"/> is ok
        /// </summary>
        /// <param name="columnName">Item to check</param>
        /// <returns>Error message</returns>
        public abstract string this[string columnName] { get; }

        /// <summary>
        /// Get Validation error for a specific property
        /// </summary>
        /// <param name="propertyName">Name of property to validate</param>
        /// <returns>Validation message</returns>
        protected abstract string GetValidationError(string propertyName);
    }
}
