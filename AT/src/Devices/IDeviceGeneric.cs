/*
 * Device contract tied to a frame value type and header type. It adds the FrameReceived event, the
 * incoming and outgoing container lists, and queuing or sending of whole containers.
 */
using System.Collections.Generic;
using AT.Core;
using AT.Procedures;
using AT.Protocols;

namespace AT.Devices
{
    public interface IDevice<T, TU> : IDevice, IDataNotifier
        where TU : FrameHeaderBase
    {
        #region events

        event FrameEventHandler<T, TU> FrameReceived;

        #endregion events


        #region properties

        List<DataContainer<T, TU>> DataContainersDevice { get; }
        List<DataContainer<T, TU>> DataContainersUser { get; }

        #endregion

        #region public methods

        void AddDataToSend(DataContainer<T, TU> dataContainer);

        void SendData(DataContainer<T, TU> dataContainer);

        #endregion public
    }
}
