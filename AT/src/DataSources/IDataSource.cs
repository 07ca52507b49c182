using System;
using AT.Core;

namespace AT.DataSources
{
    /// <summary>
    /// Interface for object that can expose data 
    /// For example : ISerialPortDataSource
    /// </summary>
    public interface IDataSource : IDisposable, IDataNotifier
    {
        #region methods
        bool IsOpen { get; }

        int WriteTimeout { get; set; }

        void BeginRead();
        /// <summary>
        /// allows to open data source
        /// </summary>
        void Open();

        /// <summary>
        /// allows to close data source
        /// </summary>
        void Close();

        /// <summary>
        /// allows to write data where dtata source is open
        /// </summary>
        /// <param name="dataToSend">data </param>
        void SendData(byte[] dataToSend);

        #endregion methods

        #region events

        /// <summary>
        /// event occurs when data source catch exception
        /// </summary>
        event ExceptionHandler ExceptionEvent;

        /// <summary>
        /// event ocurs when data source send log
        /// </summary>
        event LogHandler LogMessage;

        #endregion events
    }
}
