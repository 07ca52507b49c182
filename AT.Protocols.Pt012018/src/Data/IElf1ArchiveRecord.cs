/*
 * Describes a second record layout, with the date split into Year, Day, Month and a combined
 * HourAndMinute field, a 64-bit heat total, and raw byte arrays for the four auxiliary pulse
 * inputs. Its internal interface adds Encode and LengthWithCrc but no Decode.
 */
using System;

namespace AT.Protocols.Pt012018.Data
{
    public interface IElf1ArchiveRecord
    {
        UInt32 RecordId { get; }

        Byte Year { get; }

        UInt16 HourAndMinute { get; }

        Byte Day { get; }

        Byte Month { get; }

        UInt64 Heat { get; }

        UInt32 HeatVolume { get; }

        UInt32 WorkTime { get; }

        UInt32 WorkWithErrorTime { get; }

        Byte[] AuxiliaryPulseInput1 { get; }

        Byte[] AuxiliaryPulseInput2 { get; }

        Byte[] AuxiliaryPulseInput3 { get; }

        Byte[] AuxiliaryPulseInput4 { get; }
    }

    internal interface IElf1InternalArchiveRecord : IElf1ArchiveRecord
    {
        Int32 LengthWithCrc { get; }

        void Encode(Byte[] data, Int32 index);
    }
}
