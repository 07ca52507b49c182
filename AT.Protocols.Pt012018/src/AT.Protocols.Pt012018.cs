using AT.Utils.Conversions;
using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018
{
    /// <summary>
    /// Класс заголовка пакета
    /// </summary>
    public class Header : FrameHeaderBase
    {
        public Header()
        {
        }

        /// <summary>
        /// Конструктор класса заголовка пакета
        /// </summary>
        /// <param name="networkNumber">Номер сети</param>
        public Header(byte networkNumber)
        {
            NetworkNumber = networkNumber;
        }

        /// <summary>
        /// Номер сети
        /// </summary>
        public byte NetworkNumber { get; private set; }
    }
}
