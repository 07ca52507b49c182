/*
 * Reply to the LESENSE calibration command carrying only a status. Each constructor forwards the
 * command code, data or an error code to the base.
 */
using AT.Protocols.Pt012018.Enums;


namespace AT.Protocols.Pt012018.Commands.Responses
{
    public class LesenseCalibration : ResponseBase
    {
        public LesenseCalibration()
            : base(CommandCodes.LesenseCalibration)
        {
        }

        public LesenseCalibration(byte[] data)
            : base(data, CommandCodes.LesenseCalibration)
        {
        }

        public LesenseCalibration(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.LesenseCalibration)
        { }
    }
}
