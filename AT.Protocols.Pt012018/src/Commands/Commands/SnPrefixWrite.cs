/*
 * Command code 237 writing a serial-number prefix as a seven-byte payload. It holds an Obis byte
 * at 0, three ASCII characters at 1–3, BlokProdukcyjny at 4 and KodProducentaBinarny converted by
 * Bcd at 5–6. The field constructor encodes immediately, so the range check in OnEncode fires
 * during construction.
 */
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;
using System;
using System.Text;

namespace AT.Protocols.Pt012018.Commands.Commands
{
  public class SnPrefixWrite : CommandBase
  {
    public Obis OBIS { get; private set; }

    public string KodProducentaASCII { get; private set; }

    public byte BlokProdukcyjny { get; private set; }

    public ushort KodProducentaBinarny { get; private set; }

    public SnPrefixWrite()
      : base((CommandCodes)237)
    {
    }

    public SnPrefixWrite(byte[] encodedData)
      : base(encodedData, (CommandCodes)237)
    {
    }

    public SnPrefixWrite(Obis obis, string kodProducentaASCII, byte blokProdukcyjny, ushort kodProducentaBinarny)
      : base((CommandCodes)237)
    {
      OBIS = obis;
      KodProducentaASCII = kodProducentaASCII;
      BlokProdukcyjny = blokProdukcyjny;
      KodProducentaBinarny = kodProducentaBinarny;
      EncodeContent();
    }

    protected override object OnDecode(byte[] encodedData)
    {
      if (encodedData == null)
      {
        throw new ArgumentNullException("encodedData");
      }
      if (encodedData.Length < 7)
      {
        throw new ArgumentOutOfRangeException("encodedData");
      }
      OBIS = (Obis)encodedData[0];
      // The three characters are taken from bytes 1–3 whatever they contain. Encoding.ASCII turns
      // any byte above 127 into '?'.
      KodProducentaASCII = Encoding.ASCII.GetString(new byte[3]
      {
        encodedData[1],
        encodedData[2],
        encodedData[3]
      });
      BlokProdukcyjny = encodedData[4];
      KodProducentaBinarny = Bcd.ToUInt16(encodedData, true, 5, 2);
      return null;
    }

    protected override byte[] OnEncode(object value)
    {
      byte[] array = new byte[7];
      array[0] = (byte)OBIS;
      // A three-character string fills bytes 1–3 exactly. A shorter one leaves the remaining bytes
      // zero.
      byte[] bytes = Encoding.ASCII.GetBytes(KodProducentaASCII);
      Array.Copy((Array)bytes, 0, (Array)array, 1, bytes.Length);
      if (BlokProdukcyjny > 153)
      {
        throw new InvalidOperationException("Serial number is out of range.");
      }
      BitConverterExtension.GetBytes((short)BlokProdukcyjny, true, array, 4);
      Bcd.GetBytes(KodProducentaBinarny, true, array, 5, 2);
      return array;
    }
  }
}
