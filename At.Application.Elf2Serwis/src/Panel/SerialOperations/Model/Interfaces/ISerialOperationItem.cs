using System;

namespace At.Application.Elf2Serwis.Panel.SerialOperations.Model.Interfaces
{
    using At.Application.Elf2Serwis.Panel.SerialOperations.Model.Enums;

    /// <summary>
    /// Interface for CSV item in <see cref="SerialOperationsRepository"/>
    /// </summary>
    public interface ISerialOperationItem : IDisposable
    {
        /// <summary>
        /// Gets or sets an element's order number.
        /// </summary>
        uint OrdinalNumber { get; set; }

        /// <summary>
        /// Gets a boolean value indicating whether the row has errors.
        /// </summary>
        bool HasError { get; }

        /// <summary>
        /// Gets or sets a list of errors.
        /// </summary>
        string ErrorList { get; set; }

        /// <summary>
        /// Gets or sets <see cref="SerialOperationStatus"/>.
        /// </summary>
        SerialOperationStatus Status { get; set; }

        /// <summary>
        /// Gets a element's operation type
        /// </summary>
        SerialOperationType OperationType { get; }

        /// <summary>
        /// Checks the CSV file header
        /// </summary>
        /// <param name="values"></param>
        void CheckHeader(string[] values);

        /// <summary>
        /// Sets object properties with values from parameters.
        /// </summary>
        /// <param name="properties">List of object properties</param>
        void SetProperties(params string[] properties);

        /// <summary>
        /// Clear all errors
        /// </summary>
        void ClearErrors();
    }
}
