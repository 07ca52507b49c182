/*
 * Non-generic device contract, letting callers feed bytes and trigger sends without knowing frame
 * type parameters.
 */
using System;
using AT.Core;
using AT.Protocols;

namespace AT.Devices
{
    public interface IDevice : IDataNotifier, IDisposable
    {
        #region methods

        DeviceType DeviceType { get; }
        void BeginRead(byte[] dataBytes);
        void DecodeFrame(byte[] dataBytes);
        void SendData(byte[] dataBytes);
        void SendUserDefinedData();
        void Clear();

        #endregion
    }
}
