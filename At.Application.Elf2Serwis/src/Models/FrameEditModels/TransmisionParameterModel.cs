/*
 * Holds nullable CRC, byte-count and work-time values with no validation; Clone is a
 * MemberwiseClone, which fully copies these value-typed properties.
 */
namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    public class TransmisionParameterModel : ParameterCloneable
    {
        public uint? Crc { get; set; }

        public uint? ReceivedByteCount { get; set; }

        public uint? SentByteCount { get; set; }

        public uint? WorkTime { get; set; }

        public uint? WorkTimeWithError { get; set; }

        public uint? BeyondNormativeWorkTime { get; set; }

        public override ParameterCloneable Clone()
        {
            return (TransmisionParameterModel)MemberwiseClone();
        }
    }
}
