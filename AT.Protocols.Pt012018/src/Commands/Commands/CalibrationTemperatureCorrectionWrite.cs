/*
 * Builds or parses the temperature-correction write payload, whose first byte selects one of two
 * layouts. The tables layout holds two 101-byte correction tables and three little-endian UInt16
 * switch points in 209 bytes. The zero-flow and flow-max options hold 404 bytes of approximation
 * coefficients in 405 bytes. OnDecode fills either TemperatureCorrectionData or
 * ApproximationCoefficients and nulls the other, and OnEncode writes whichever is non-null,
 * preferring the tables. Byte order is always little-endian here.
 */
using System;
using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Enums;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    [Obsolete]
    public class CalibrationTemperatureCorrectionWrite: CommandBase
    {        
        /// <summary>
        /// Selects the payload layout; the tables constructor always sets it to
        /// TemperatureCorrectionTables.
        /// </summary>
        public CalibrationTemperatureCorrectionOptions Option { get; private set; }
        
        public TemperatureCorrectionData TemperatureCorrectionData { get; private set; }
        
        /// <summary>
        /// Raw coefficient bytes placed after the option byte as they are; null when tables were
        /// decoded.
        /// </summary>
        public byte[] ApproximationCoefficients { get; private set; }
        
        public CalibrationTemperatureCorrectionWrite(): base(CommandCodes.CalibrationTemperatureCorrectionWrite)
        {
        }

        public CalibrationTemperatureCorrectionWrite(byte[] encodedData): base(encodedData, CommandCodes.CalibrationTemperatureCorrectionWrite)
        {
        }

        public CalibrationTemperatureCorrectionWrite(TemperatureCorrectionData temperatureCorrectionData): base(CommandCodes.CalibrationTemperatureCorrectionWrite)
        {
            Option = CalibrationTemperatureCorrectionOptions.TemperatureCorrectionTables;

            TemperatureCorrectionData = temperatureCorrectionData;

            EncodeContent();
        }

        /// <summary>
        /// The option is written as given, so any option value can be paired with coefficients
        /// here.
        /// </summary>
        public CalibrationTemperatureCorrectionWrite(CalibrationTemperatureCorrectionOptions option, byte[] approximationCoefficients): base(CommandCodes.CalibrationTemperatureCorrectionWrite)
        {
            Option = option;
            ApproximationCoefficients = approximationCoefficients;

            EncodeContent();
        }

        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
                throw new ArgumentNullException("encodedData");

            if (encodedData.Length == 0)
                throw new ArgumentOutOfRangeException("encodedData");


            Option = (CalibrationTemperatureCorrectionOptions)encodedData[0];

            switch (Option)
            {
                case CalibrationTemperatureCorrectionOptions.TemperatureCorrectionTables:
                {
                    // Layout: option at 0, first table at 1 to 101, second table at 102 to 202,
                    // switch points at 203, 205 and 207; 1 + 101 + 101 + 6 = 209 bytes.
                    if (encodedData.Length < 209)
                        throw new ArgumentOutOfRangeException("encodedData");

                    // Nulling the other form matters because OnEncode checks the tables first and
                    // would otherwise pick leftover data.
                    ApproximationCoefficients = null;

                    TemperatureCorrectionData = new TemperatureCorrectionData(encodedData.GetSubArray(1, 101), 
                                                                              encodedData.GetSubArray(102, 101), 
                                                                              BitConverterExtension.ToUInt16(encodedData, true, 203),
                                                                              BitConverterExtension.ToUInt16(encodedData, true, 205), 
                                                                              BitConverterExtension.ToUInt16(encodedData, true, 207));
                    break;
                }

                case CalibrationTemperatureCorrectionOptions.ZeroFlowCorrection:
                // Both options share the 1 + 404 = 405-byte coefficient layout and differ only in
                // the option byte.
                case CalibrationTemperatureCorrectionOptions.FlowMaxCorrection:
                {
                    if (encodedData.Length < 405)
                        throw new ArgumentOutOfRangeException("encodedData");

                    TemperatureCorrectionData = null;

                    ApproximationCoefficients = encodedData.GetSubArray(1, 404);
                    break;
                }

                default:
                    // Any other option byte is rejected.
                    throw new ArgumentOutOfRangeException("encodedData", "Invalid option.");
            }

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            // Tables take precedence over coefficients, and their option byte is written as
            // TemperatureCorrectionTables whatever Option holds.
            if (TemperatureCorrectionData != null)
            {
                var request = new byte[209];

                request[0] = (byte)CalibrationTemperatureCorrectionOptions.TemperatureCorrectionTables;
                // Each table is copied at its own length; two 101-byte tables fill offsets 1 to
                // 101 and 102 to 202 exactly where OnDecode reads them.
                Array.Copy(TemperatureCorrectionData.ZeroToFlowLCorrection, 0, request, 1, TemperatureCorrectionData.ZeroToFlowLCorrection.Length);
                Array.Copy(TemperatureCorrectionData.FlowHToFlowMaxCorrection, 0, request, 102, TemperatureCorrectionData.FlowHToFlowMaxCorrection.Length);
                BitConverterExtension.GetBytes(TemperatureCorrectionData.FlowLSwitchPoint, true, request, 203);
                BitConverterExtension.GetBytes(TemperatureCorrectionData.FlowMSwitchPoint, true, request, 205);
                BitConverterExtension.GetBytes(TemperatureCorrectionData.FlowHSwitchPoint, true, request, 207);

                return request;
            }

            if (ApproximationCoefficients != null)
            {
                // The length follows the coefficients with Option as the leading byte, so 404
                // coefficient bytes give the 405 bytes OnDecode expects.
                var request = new byte[ApproximationCoefficients.Length + 1];

                request[0] = (byte)Option;
                Array.Copy(ApproximationCoefficients, 0, request, 1, ApproximationCoefficients.Length);
                
                return request;
            }
            
            // Thrown when neither payload was supplied, as after the parameterless constructor.
            throw new InvalidOperationException("No data to encode.");
        }
    }
}
