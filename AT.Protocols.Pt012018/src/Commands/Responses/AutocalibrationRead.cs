/*
 * Binds AutocalibrationBase to the AutocalibrationRead command code and adds nothing else: every
 * constructor forwards its arguments with that code. The value constructor passes its twelve
 * calibration values to the base in the same order; all are unsigned 32-bit except cb, which is
 * signed and so can hold a negative value.
 */
using System;
using AT.Protocols.Pt012018;
using AT.Protocols.Pt012018.Commands;
using AT.Protocols.Pt012018.Commands.Responses.Bases;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Responses {
    public class AutocalibrationRead: AutocalibrationBase {

        public AutocalibrationRead()
            : base(CommandCodes.AutocalibrationRead) {
        }

        public AutocalibrationRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.AutocalibrationRead) {
        }

        public AutocalibrationRead(byte[] data)
            : base(data, CommandCodes.AutocalibrationRead) {
        }

        public AutocalibrationRead(
            UInt32 thAdc, 
            UInt32 tlAdc, 
            UInt32 th, 
            UInt32 tl, 
            UInt32 temperatureSupply, 
            UInt32 temperatureReturn, 
            UInt32 r1Adc, 
            UInt32 r2Adc, 
            UInt32 ca, 
            Int32 cb, 
            UInt32 refL, 
            UInt32 refH) : base(
                thAdc, 
                tlAdc, 
                th, 
                tl, 
                temperatureSupply, 
                temperatureReturn, 
                r1Adc, 
                r2Adc, 
                ca, 
                cb, 
                refL, 
                refH,
                CommandCodes.AutocalibrationRead) {
        }
    }
}
