/*
 * Describes one archive record as read-only values: its timestamp, archive kind, heat and coolness
 * totals, volumes, work times, averages, and four auxiliary pulse inputs. Each pulse input has a
 * state, a unit, a power-of-ten exponent and a value. The internal interface adds Encode and
 * Decode at a given array index, and LengthWithCrc gives the number of bytes a record spans,
 * including its CRC.
 */
using System;
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Data
{
    public interface IArchiveRecord
    {
        DateTime DateTime { get; }

        ArchiveRecordTypes Type { get; }

        uint Heat { get; }

        uint Coolness { get; }

        uint Volume { get; }

        uint CoolnessVolume { get; }

        uint WorkTime { get; }

        uint WorkWithErrorTime { get; }

        bool AuxiliaryPulseInput1State { get; }

        bool AuxiliaryPulseInput2State { get; }

        bool AuxiliaryPulseInput3State { get; }

        bool AuxiliaryPulseInput4State { get; }

        PulseInputUnits AuxiliaryPulseInput1Unit { get; }

        PulseInputUnits AuxiliaryPulseInput2Unit { get; }

        PulseInputUnits AuxiliaryPulseInput3Unit { get; }

        PulseInputUnits AuxiliaryPulseInput4Unit { get; }

        /// <summary>
        /// Signed, so the exponent for each input may be negative as well as positive.
        /// </summary>
        sbyte AuxiliaryPulseInput1PowerOfTen { get; }

        sbyte AuxiliaryPulseInput2PowerOfTen { get; }

        sbyte AuxiliaryPulseInput3PowerOfTen { get; }

        sbyte AuxiliaryPulseInput4PowerOfTen { get; }

        uint AuxiliaryPulseInput1Value { get; }

        uint AuxiliaryPulseInput2Value { get; }

        uint AuxiliaryPulseInput3Value { get; }

        uint AuxiliaryPulseInput4Value { get; }

        ushort AveragePower { get; }

        ushort AverageFlow { get; }

        ushort AverageSupplyTemperature { get; }

        ushort AverageReturnTemperature { get; }
    }

    internal interface IInternalArchiveRecord : IArchiveRecord
    {
        Int32 LengthWithCrc { get; }

        void Encode(Byte[] data, Int32 index);

        void Decode(Byte[] data, Int32 index);
    }
}
