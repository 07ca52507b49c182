namespace AT.Core
{
    /// <summary>
    /// Handler of data event
    /// </summary>
    /// <param name="sender">object that rais event</param>
    /// <param name="data">data </param>
    public delegate void DataEventHandler(object sender, byte[] data);

    /// <summary>
    /// Interface for object that can rise event about sending and receiving data
    /// </summary>
    public interface IDataNotifier
    {
        /// <summary>
        /// event occurs when object sends data
        /// </summary>
        event DataEventHandler DataSent;

        /// <summary>
        /// event occurs when object receives data
        /// </summary>
        event DataEventHandler DataReceived;
    }
}
