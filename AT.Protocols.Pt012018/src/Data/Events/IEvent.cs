/*
 * Events expose only their flag type publicly, while the internal interface adds a byte length and
 * encoding to and from an array at an index.
 */
using System;
using AT.Protocols.Pt012018.Enums;

namespace AT.Protocols.Pt012018.Data.Events
{
    public interface IEvent
    {
        EventFlags EventType { get; }
    }

    internal interface IInternalEvent : IEvent
    {
        Int32 Length { get; }

        void Encode(Byte[] data, Int32 index);

        void Decode(Byte[] data, Int32 index);
    }
}
