/*
 * Serial port data source that adds a read-only port name and settable DTR/RTS line flags.
 */
namespace AT.DataSources
{
    /// <summary>
    /// Interface for serial port 
    /// </summary>
    public interface ISerialPortDataSource : IDataSource
    {
        #region properties

        string PortName { get; }

        bool DtrEnable { get; set; }

        bool RtsEnable { get; set; }

        #endregion properties
    }
}
