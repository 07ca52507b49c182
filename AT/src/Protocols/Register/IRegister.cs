/*
 * Register contract: DecodeRawBytes fills the number, type, permissions, length and raw bytes, and
 * Exception and HasError report a failed decode.
 */
using System;
using AT.Protocols.Register;

namespace AT.Protocols.Register
{
    public interface IRegister
    {
        #region methods

        void DecodeRawBytes(byte[] rawBytes);

        #endregion
        #region properties

        Exception Exception { get; }
        bool HasError { get; }
        byte Number { get; }
        RegisterType RegisterType { get; }
        PermissionTypes Permissions { get; }
        int Length { get; }
        byte[] RawBytes { get; }

        #endregion
    }
}
