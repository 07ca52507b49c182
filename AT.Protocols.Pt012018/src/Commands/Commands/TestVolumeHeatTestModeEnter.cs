/*
 * Command code 56 with a one- or two-byte payload: Cycles always, and VolumeDelta only when given.
 * The constructor chosen decides the length, because OnEncode appends the second byte only when
 * VolumeDelta has a value.
 */
using AT.Utils.Conversions;
using System;

namespace AT.Protocols.Pt012018.Commands.Commands
{
  public class TestVolumeHeatTestModeEnter : CommandBase
  {
    public byte Cycles { get; private set; }

    public byte? VolumeDelta { get; private set; }

    public TestVolumeHeatTestModeEnter()
      : base((CommandCodes)56)
    {
    }

    public TestVolumeHeatTestModeEnter(byte[] encodedData)
      : base(encodedData, (CommandCodes)56)
    {
    }

    public TestVolumeHeatTestModeEnter(byte cycles)
      : base((CommandCodes)56)
    {
      Cycles = cycles;
      EncodeContent();
    }

    public TestVolumeHeatTestModeEnter(byte cycles, byte volumeDelta)
      : base((CommandCodes)56)
    {
      Cycles = cycles;
      VolumeDelta = volumeDelta;
      EncodeContent();
    }

    protected override object OnDecode(byte[] encodedData)
    {
      if (encodedData == null)
      {
        throw new ArgumentNullException("encodedData");
      }
      if (encodedData.Length < 1)
      {
        throw new ArgumentOutOfRangeException("encodedData");
      }
      Cycles = encodedData[0];
      // A one-byte payload leaves VolumeDelta null, so encoding again yields one byte. For
      // example, {3} gives Cycles 3 and no delta, while {3, 10} gives delta 10.
      if (encodedData.Length > 1)
      {
        VolumeDelta = encodedData[1];
      }
      return null;
    }

    protected override byte[] OnEncode(object value)
    {
      if (VolumeDelta.HasValue)
      {
        return new byte[2]
        {
          Cycles,
          VolumeDelta.Value
        };
      }
      return new byte[1] { Cycles };
    }
  }
}
