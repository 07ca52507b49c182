/*
 * Writes critical event thresholds as a 7-byte payload. CriticalBatteryVoltage, RefLow and RefHigh
 * are three little-endian UInt16 values at offsets 0, 2 and 4, followed by CriticalDamageThreshold
 * as one byte at offset 6. The value constructor encodes immediately, and OnDecode reads the same
 * offsets back, ignoring bytes beyond the seventh.
 */
using System;
using AT.Utils.Conversions;

namespace AT.Protocols.Pt012018.Commands.Commands
{
    public class CriticalEventThresholdWrite: CommandBase
    {
        public ushort CriticalBatteryVoltage { get; private set; }
        
        public ushort RefLow { get; private set; }
        
        public ushort RefHigh { get; private set; }

        public byte CriticalDamageThreshold { get; private set; }

        public CriticalEventThresholdWrite(): base(CommandCodes.CriticalEventThresholdWrite)
        {
        }
        
        public CriticalEventThresholdWrite(byte[] encodedData): base(encodedData, CommandCodes.CriticalEventThresholdWrite)
        {
        }

        public CriticalEventThresholdWrite(ushort criticalBatteryVoltage, ushort refLow, ushort refHigh, 
                                           byte criticalDamageThreshold): base(CommandCodes.CriticalEventThresholdWrite)
        {
            CriticalBatteryVoltage = criticalBatteryVoltage;
            RefLow = refLow;
            RefHigh = refHigh;
            CriticalDamageThreshold = criticalDamageThreshold;

            EncodeContent();
        }
        
        protected override object OnDecode(byte[] encodedData)
        {
            if (encodedData == null)
                throw new ArgumentNullException("encodedData");

            // 3 × 2 bytes + 1 byte = 7 bytes.
            if (encodedData.Length < 7)
                throw new ArgumentOutOfRangeException("encodedData");
            
            
            CriticalBatteryVoltage = BitConverterExtension.ToUInt16(encodedData, true, 0);
            RefLow = BitConverterExtension.ToUInt16(encodedData, true, 2);
            RefHigh = BitConverterExtension.ToUInt16(encodedData, true, 4);
            CriticalDamageThreshold = encodedData[6];
            

            return null;
        }

        protected override byte[] OnEncode(object value)
        {
            var request = new byte[7];

            // Little-endian, so a value of 3000 (0x0BB8) is written as B8 0B.
            BitConverterExtension.GetBytes(CriticalBatteryVoltage, true, request, 0);
            BitConverterExtension.GetBytes(RefLow, true, request, 2);
            BitConverterExtension.GetBytes(RefHigh, true, request, 4);
            request[6] = CriticalDamageThreshold;


            return request;
        }
    }
}
