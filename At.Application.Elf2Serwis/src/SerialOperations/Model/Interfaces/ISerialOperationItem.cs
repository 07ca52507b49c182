/*
 * Contract for one CSV row of a serial operation: the reader calls CheckHeader for a header row
 * and SetProperties for each data row, while the item tracks status and errors.
 */
using At.Application.Elf2Serwis.SerialOperations.Model.Enums;

using System;

namespace At.Application.Elf2Serwis.SerialOperations.Model.Interfaces
{
    public interface ISerialOperationItem : IDisposable
    {
        uint OrdinalNumber { get; set; }
        bool HasError { get; }
        string ErrorList { get; set; }
        SerialOperationStatus Status { get; set; }
        SerialOperationType OperationType { get;  }

        void CheckHeader(string[] values);
        void SetProperties(params string[] properties);
        void ClearErrors();
    }
}
