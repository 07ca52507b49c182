/*
 * Uses the same codes 0 to 6 as MbusBaudRates, plus code 7 for 19200 baud.
 */
namespace AT.Protocols.Pt012018.Enums
{
    public enum ModbusBaudRates : byte
    {
        BaudRate150 = 0,
        BaudRate300 = 1,
        BaudRate600 = 2,
        BaudRate1200 = 3,
        BaudRate2400 = 4,
        BaudRate4800 = 5,
        BaudRate9600 = 6,
        BaudRate19200 = 7
    }
}
