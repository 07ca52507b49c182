/*
 * Groups an Obis value, ASCII and binary producer codes, and a BlockProduction byte. The
 * constructor stores each argument as given without checks, and the setters are private.
 */
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Data
{
    public struct Prefix
    {
        public Prefix(Obis obis, string producerCodeASCII, byte blockProduction, ushort producerCodeBinary)
            : this()
        {
            OBIS = obis;
            ProducerCodeAscii = producerCodeASCII;
            BlockProduction = blockProduction;
            ProducerCodeBinary = producerCodeBinary;
        }

        public Obis OBIS { get; private set; }

        public string ProducerCodeAscii { get; private set; }

        public byte BlockProduction { get; private set; }

        public ushort ProducerCodeBinary { get; private set; }
    }
}
