using AT.Protocols.Register;

namespace AT.Utils.Checksum
{
    public interface ICrc
    {
        #region methods

        int CrcLength { get; }

        /// <summary>
        /// append crc to frame
        /// </summary>
        /// <param name="data">data </param>
        byte[] AppendCrc(byte[] data);

        /// <summary>
        ///  insert crc into frame besincning from data[0]
        /// </summary>
        /// <param name="data">data </param>
        void InsertCrc(byte[] data);

        /// <summary>
        ///  insert crc into frame besincning from data[index]
        /// </summary>
        /// <param name="data">data </param>
        /// <param name="index">index </param>
        void InsertCrc(byte[] data, int index);

        /// <summary>
        ///  insert crc into frame besincning from data[index]
        /// </summary>
        /// <param name="data">data </param>
        /// <param name="index">index </param>
        /// <param name="length">length </param>
        void InsertCrc(byte[] data, int index, int length);

        /// <summary>
        ///remove crc from frame
        /// </summary>
        /// <param name="data">data </param>
        /// <returns></returns>
        byte[] RemoveCrc(byte[] data);

        /// <summary>
        /// check  crc of frame
        /// </summary>
        /// <param name="data">data </param>
        /// <returns></returns>
        bool CheckCrc(byte[] data);

        /// <summary>
        /// check crc of frame beginning at data[index]
        /// </summary>
        /// <param name="data">data </param>
        /// <param name="index">index </param>
        /// <returns></returns>
        bool CheckCrc(byte[] data, int index);

        /// <summary>
        /// check crc of frame beginning at data[index]
        /// </summary>
        /// <param name="data">data </param>
        /// <param name="index">index </param>
        /// <param name="length">length </param>
        /// <returns></returns>
        bool CheckCrc(byte[] data, int index, int length);

        #endregion methods
    }
}
