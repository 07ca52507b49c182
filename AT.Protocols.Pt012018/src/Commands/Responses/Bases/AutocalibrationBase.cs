/*
 * Holds one autocalibration reply for the t1–t4 thermometer sensors as twelve 32-bit values and
 * converts it to and from a fixed 48-byte little-endian buffer. Each value sits at offset 4 × its
 * position, from ThAdc at 0 to RefH at 44. OnDecode and OnEncode use the same layout, so a buffer
 * survives a round trip. Buffers shorter than 48 bytes are treated as status replies, and an error
 * status in the object makes OnEncode defer to ResponseBase. The value constructor fills every
 * property before calling EncodeContent.
 */
using System;
using System.Text;

using AT.Utils;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses.Bases
{
  /// <summary>
  /// Базовый класс для команд автокалибровки датчиков t1, t2, t3, t4.
  /// </summary>
  public abstract class AutocalibrationBase : ResponseBase
  {
    /// <summary>
    /// Текущие уровень сопротивления термометра нагрузки.
    /// </summary>
    public UInt32 ThAdc
    {
      // All properties have private setters, so they change only through the value constructor or
      // OnDecode.
      get;
      private set;
    }

    /// <summary>
    /// Текущие уровень сопротивления термометра обратки.
    /// </summary>
    public UInt32 TlAdc
    {
      get;
      private set;
    }

    /// <summary>
    /// Верхний предел определения сопротивления термометра нагрузки.
    /// </summary>
    public UInt32 Th
    {
      get;
      private set;
    }

    /// <summary>
    /// Верхний предел определения сопротивления термометра обратки.
    /// </summary>
    public UInt32 Tl
    {
      get;
      private set;
    }

    /// <summary>
    /// Температура подающего трубопровода.
    /// </summary>
    public UInt32 TemperatureSupply
    {
      get;
      private set;
    }

    /// <summary>
    /// Температура обратного трубопровода.
    /// </summary>
    public UInt32 TemperatureReturn
    {
      get;
      private set;
    }
    /// <summary>
    /// Давление на подающем трубопроводе.
    /// </summary>
    public UInt32 R1Adc
    {
      get;
      private set;
    }

    /// <summary>
    /// Давление на обратном трубопроводе.
    /// </summary>
    public UInt32 R2Adc
    {
      get;
      private set;
    }

    /// <summary>
    /// Калибровочный коэффициент.
    /// </summary>
    public UInt32 Ca
    {
      get;
      private set;
    }

    /// <summary>
    /// Калибровочный коэффициент.
    /// </summary>
    public Int32 Cb
    {
      // Cb is the only signed field and is read with ToInt32, so bytes FE FF FF FF give -2 rather
      // than 4294967294.
      get;
      private set;
    }

    /// <summary>
    /// Опорное сопротивление min.
    /// </summary>
    public UInt32 RefL
    {
      get;
      private set;
    }

    /// <summary>
    /// Опорное сопротивление max.
    /// </summary>
    public UInt32 RefH
    {
      get;
      private set;
    }

    /// <summary>
    /// Инициализация экземпляра класса команды-запроса.
    /// </summary>
    /// <param name="commandCode">Код команды.</param>
    internal AutocalibrationBase(CommandCodes commandCode)
      : base(commandCode)
    { }
    /// <summary>
    /// Инициализация экземпляра класса ответа.
    /// </summary>
    /// <param name="errorCode">Код ошибки.</param>
    /// <param name="commandCode">Код команды.</param>
    internal AutocalibrationBase(ErrorCodes errorCode, CommandCodes commandCode)
      : base(errorCode, commandCode)
    { }

    /// <summary>
    /// Takes a raw reply buffer and a command code and hands both to ResponseBase without checking
    /// them here.
    /// </summary>
    internal AutocalibrationBase(Byte[] data, CommandCodes commandCode)
      : base(data, commandCode)
    { }

    /// <summary>
    /// Инициализация экземпляра класса ответа.  
    /// </summary>
    /// <param name="thAdc">Текущие уровень сопротивления термометра нагрузки.</param>
    /// <param name="tlAdc">Текущие уровень сопротивления термометра обратки.</param>
    /// <param name="th">Верхний предел определения сопротивления термометра нагрузки.</param>
    /// <param name="tl">Верхний предел определения сопротивления термометра обратки.</param>
    /// <param name="temperatureSupply">Температура подающего трубопровода.</param>
    /// <param name="temperatureReturn">Температура обратного трубопровода.</param>
    /// <param name="r1Adc">Давление на подающем трубопроводе.</param>
    /// <param name="r2Adc">Давление на обратном трубопроводе.</param>
    /// <param name="ca">Калибровочный коэффициент.</param>
    /// <param name="cb">Калибровочный коэффициент.</param>
    /// <param name="refL">Опорное сопротивление min.</param>
    /// <param name="refH">Опорное сопротивление max.</param>
    /// <param name="commandCode">Код команды.</param>
    internal AutocalibrationBase(UInt32 thAdc, UInt32 tlAdc, UInt32 th, UInt32 tl,
          UInt32 temperatureSupply, UInt32 temperatureReturn, UInt32 r1Adc, UInt32 r2Adc,
          UInt32 ca, Int32 cb, UInt32 refL, UInt32 refH, CommandCodes commandCode)
      : base(commandCode)
    {
      this.ThAdc = thAdc;
      this.TlAdc = tlAdc;
      this.Th = th;
      this.Tl = tl;
      this.TemperatureSupply = temperatureSupply;
      this.TemperatureReturn = temperatureReturn;
      this.R1Adc = r1Adc;
      this.R2Adc = r2Adc;
      this.Ca = ca;
      this.Cb = cb;
      this.RefL = refL;
      this.RefH = refH;

      // EncodeContent comes after every assignment because OnEncode builds the payload from these
      // properties.
      this.EncodeContent();
    }
    /// <summary>
    /// Buffers of 48 bytes or more are read as the value layout, and anything beyond byte 47 is
    /// ignored. Shorter buffers are handled as status replies.
    /// </summary>
    protected override Object OnDecode(Byte[] encodedData)
    {
      // Null is rejected before the length is read, so it never reaches ResponseBase.
      if (encodedData == null)
        throw new ArgumentNullException("encodedData");

      // A buffer below 48 bytes cannot hold the twelve values, so only the base decodes it.
      if (encodedData.Length < 48)
      {
        // base.OnDecode is called only on this short path; a full-length buffer goes straight to
        // the field reads.
        base.OnDecode(encodedData);

        // An error status makes a short buffer a valid error reply with no values, and the
        // properties keep whatever they held.
        if (this.StatusCode != ErrorCodes.NONE)
          return null;

        // A short buffer with status NONE matches no format and throws.
        throw new ArgumentOutOfRangeException("encodedData");
      }

      // Уровень АЦП резистивного термометра:
      this.ThAdc = BitConverterExtension.ToUInt32(encodedData, isLittleEndian: true, startIndex: 0);
      // Each field takes 4 bytes with the least significant byte first; for example, bytes 00 01 00
      // 00 at offset 4 give TlAdc 256.
      this.TlAdc = BitConverterExtension.ToUInt32(encodedData, isLittleEndian: true, startIndex: 4);
      // Верхний предел определения сопротивления резистивного термометра:
      this.Th = BitConverterExtension.ToUInt32(encodedData, isLittleEndian: true, startIndex: 8);
      this.Tl = BitConverterExtension.ToUInt32(encodedData, isLittleEndian: true, startIndex: 12);
      // Температура подающего и обратного трубопровода в условных единицах:
      this.TemperatureSupply = BitConverterExtension.ToUInt32(encodedData, isLittleEndian: true, startIndex: 16);
      this.TemperatureReturn = BitConverterExtension.ToUInt32(encodedData, isLittleEndian: true, startIndex: 20);
      // Давление на подающем и обратном трубопроводах в условных единицах:
      this.R1Adc = BitConverterExtension.ToUInt32(encodedData, isLittleEndian: true, startIndex: 24);
      this.R2Adc = BitConverterExtension.ToUInt32(encodedData, isLittleEndian: true, startIndex: 28);
      // Калибровочные коэффициенты:
      this.Ca = BitConverterExtension.ToUInt32(encodedData, isLittleEndian: true, startIndex: 32);
      this.Cb = BitConverterExtension.ToInt32(encodedData, isLittleEndian: true, startIndex:36);
      // Опорное сопротивление:
      this.RefL = BitConverterExtension.ToUInt32(encodedData, isLittleEndian: true, startIndex: 40);
      this.RefH = BitConverterExtension.ToUInt32(encodedData, isLittleEndian: true, startIndex: 44);
      // Параметр команды - отсутствует
      return null;
    }
    /// <summary>
    /// With an error status the base output is used. Otherwise the twelve properties are written
    /// into a new 48-byte buffer.
    /// </summary>
    protected override Byte[] OnEncode(Object value)
    {
      if (this.StatusCode != ErrorCodes.NONE)
        return base.OnEncode(value);

      // The size matches the 48-byte minimum that OnDecode checks, so an encoded reply decodes
      // back to the same values.
      var encoded = new Byte[48];

      // Уровень АЦП резистивного термометра:
      BitConverterExtension.GetBytes(this.ThAdc, true, encoded, 0);
      BitConverterExtension.GetBytes(this.TlAdc, true, encoded, 4);
      // Верхний предел определения сопротивления резистивного термометра:
      BitConverterExtension.GetBytes(this.Th, true, encoded, 8);
      BitConverterExtension.GetBytes(this.Tl, true, encoded, 12);
      // Температура подающего и обратного трубопровода в условных единицах:
      BitConverterExtension.GetBytes(this.TemperatureSupply, true, encoded, 16);
      BitConverterExtension.GetBytes(this.TemperatureReturn, true, encoded, 20);
      // Давление на подающем и обратном трубопроводах в условных единицах:
      BitConverterExtension.GetBytes(this.R1Adc, true, encoded, 24);
      BitConverterExtension.GetBytes(this.R2Adc, true, encoded, 28);
      // Калибровочные коэффициенты:
      BitConverterExtension.GetBytes(this.Ca, true, encoded, 32);
      // Cb is written as a signed value, keeping the sign that ToInt32 restores on decode.
      BitConverterExtension.GetBytes(this.Cb, true, encoded, 36);
      // Опорное сопротивление:
      BitConverterExtension.GetBytes(this.RefL, true, encoded, 40);
      // RefH fills the last 4 bytes, 44–47, so every byte of the buffer is written.
      BitConverterExtension.GetBytes(this.RefH, true, encoded, 44);

      return encoded;
    }
  }
}
