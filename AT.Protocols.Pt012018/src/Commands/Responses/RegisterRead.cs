/*
 * Decodes and encodes the fixed 100-byte register-read reply. The reply holds two energy totals,
 * two volume totals, eleven 32-bit readings and four pulse-input blocks. Each total travels as an
 * integer part plus a bounded remnant, with a limit of 10^8 for energies and 10^3 for volumes and
 * pulse values. OnDecode joins the two parts into one decimal and OnEncode splits it back at the
 * same offsets, so the two methods must stay in step. Data shorter than 100 bytes is accepted only
 * when ResponseBase reads it as an error reply. In that case no property is set. The value
 * constructor assigns every property and then encodes.
 */
using System;
using AT.Utils.Conversions;
using AT.Protocols.Pt012018.Data;
using AT.Protocols.Pt012018.Enums;
using AT.Protocols.Pt012018.Commands.Responses.Bases;

namespace AT.Protocols.Pt012018.Commands.Responses
{
    /// <summary>
    /// Registru citire.
    /// </summary>
    public class RegisterRead : ResponseBase
    {
        /// <summary>
        /// The energy remnant must stay below this scale, so a full energy value equals integerPart
        /// × 10^8 + remnant.
        /// </summary>
        private const int _oneHundredMillion = 100000000; // 10^8
        /// <summary>
        /// Volume and pulse-input remnants must stay below this scale, so a full value equals
        /// integerPart × 1000 + remnant.
        /// </summary>
        private const int _oneThousand = 1000; // 10^3

        #region Properties

        /// <summary>
        /// Energie.
        /// </summary>
        public decimal Energy { get; private set; }
        /// <summary>
        /// Energie răcire.
        /// </summary>
        public decimal CoolnessEnergy { get; private set; }
        /// <summary>
        /// Volum.
        /// </summary>
        public decimal Volume { get; private set; }
        /// <summary>
        /// Volum răcire.
        /// </summary>
        public decimal CoolnessVolume { get; private set; }
        /// <summary>
        /// Temperatură tur [0,1°C].
        /// </summary>
        public UInt32 SupplyTemperature { get; private set; }
        /// <summary>
        /// Temperatură tur medie [0,1°C].
        /// </summary>
        public UInt32 AverageSupplyTemperature { get; private set; }
        /// <summary>
        /// Temperatură retur [0,1°C].
        /// </summary>
        public UInt32 ReturnTemperature { get; private set; }
        /// <summary>
        /// Temperatură retur medie [0,1°C].
        /// </summary>
        public UInt32 AverageReturnTemperature { get; private set; }
        /// <summary>
        /// Putere instantanee [W].
        /// </summary>
        public UInt32 InstantaneousPower { get; private set; }
        /// <summary>
        /// Putere medie [W].
        /// </summary>
        public UInt32 AveragePower { get; private set; }
        /// <summary>
        /// Debit instantaneu [L/h].
        /// </summary>
        public UInt32 InstantaneousFlow { get; private set; }
        /// <summary>
        /// Debit mediu [L/h].
        /// </summary>
        public UInt32 AverageFlow { get; private set; }
        /// <summary>
        /// Ca.
        /// </summary>
        public UInt32 Ca { get; private set; }
        /// <summary>
        /// Cb.
        /// </summary>
        public Int32 Cb { get; private set; }
        /// <summary>
        /// Testare metrologică.
        /// </summary>
        /// <remarks>
        /// Nu se cunoaște interpretarea acestei mărimi.
        /// Uzual are valoare 0.
        /// </remarks>
        public UInt32 MetrologicTest { get; private set; }
        /// <summary>
        /// Starea intrării de impuls 1.
        /// </summary>
        public Boolean PulseInput1State { get; private set; }
        /// <summary>
        /// Unitate de măsură intrare impuls 1.
        /// </summary>
        public PulseInputUnits PulseInput1Unit { get; private set; }
        /// <summary>
        /// Putere de 10 intrare impuls 1.
        /// </summary>
        public SByte PulseInput1PowerOfTen { get; private set; }
        /// <summary>
        /// Valoare pe intrarea de impuls.
        /// </summary>
        public Decimal PulseInput1Value { get; private set; }
        /// <summary>
        /// Starea intrării de impuls 2.
        /// </summary>
        public Boolean PulseInput2State { get; private set; }
        /// <summary>
        /// Unitate de măsură intrare impuls 2.
        /// </summary>
        public PulseInputUnits PulseInput2Unit { get; private set; }
        /// <summary>
        /// Putere de 10 intrare impuls 2.
        /// </summary>
        public SByte PulseInput2PowerOfTen { get; private set; }
        /// <summary>
        /// Valoare pe intrarea de impuls.
        /// </summary>
        public Decimal PulseInput2Value { get; private set; }
        /// <summary>
        /// Starea intrării de impuls 3.
        /// </summary>
        public Boolean PulseInput3State { get; private set; }
        /// <summary>
        /// Unitate de măsură intrare impuls 3.
        /// </summary>
        public PulseInputUnits PulseInput3Unit { get; private set; }
        /// <summary>
        /// Putere de 10 intrare impuls 3.
        /// </summary>
        public SByte PulseInput3PowerOfTen { get; private set; }
        /// <summary>
        /// Valoare pe intrarea de impuls.
        /// </summary>
        public Decimal PulseInput3Value { get; private set; }
        /// <summary>
        /// Starea intrării de impuls 4.
        /// </summary>
        public Boolean PulseInput4State { get; private set; }
        /// <summary>
        /// Unitate de măsură intrare impuls 4.
        /// </summary>
        public PulseInputUnits PulseInput4Unit { get; private set; }
        /// <summary>
        /// Putere de 10 intrare impuls 4.
        /// </summary>
        public SByte PulseInput4PowerOfTen { get; private set; }
        /// <summary>
        /// Valoare pe intrarea de impuls.
        /// </summary>
        public Decimal PulseInput4Value { get; private set; }

        #endregion

        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="RegisterRead"/>.
        /// </summary>
        public RegisterRead() : base(CommandCodes.RegisterRead) { }
        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="RegisterRead"/>.
        /// </summary>
        public RegisterRead(ErrorCodes errorCode)
            : base(errorCode, CommandCodes.RegisterRead) { }
        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="RegisterRead"/>.
        /// </summary>
        /// <param name="data">Date codificate binare.</param>
        public RegisterRead(byte[] data) : base(data, CommandCodes.RegisterRead) { }
        /// <summary>
        /// Iniţializează o nouă instanţă a clasei <see cref="RegisterRead"/>.
        /// </summary>
        public RegisterRead(
            decimal energy, decimal coolnessEnergy,
            decimal volume, decimal coolnessVolume,
            UInt32 supplyTemperature, UInt32 averageSupplyTemperature, UInt32 returnTemperature, UInt32 averageReturnTemperature,
            UInt32 instantaneousPower, UInt32 averagePower, UInt32 instantaneousFlow, UInt32 averageFlow,
            UInt32 ca, Int32 cb, UInt32 metrologicTest,
            Boolean pulseInput1State, PulseInputUnits pulseInput1Unit, Int6 pulseInput1PowerOfTen, Decimal pulseInput1Value,
            Boolean pulseInput2State, PulseInputUnits pulseInput2Unit, Int6 pulseInput2PowerOfTen, Decimal pulseInput2Value,
            Boolean pulseInput3State, PulseInputUnits pulseInput3Unit, Int6 pulseInput3PowerOfTen, Decimal pulseInput3Value,
            Boolean pulseInput4State, PulseInputUnits pulseInput4Unit, Int6 pulseInput4PowerOfTen, Decimal pulseInput4Value)
            : base(CommandCodes.RegisterRead)
        {
            // Values are stored as given, with no range check. Limits only take effect when
            // OnEncode splits and casts them.
            Energy = energy;
            CoolnessEnergy = coolnessEnergy;
            Volume = volume;
            CoolnessVolume = coolnessVolume;
            SupplyTemperature = supplyTemperature;
            AverageSupplyTemperature = averageSupplyTemperature;
            ReturnTemperature = returnTemperature;
            AverageReturnTemperature = averageReturnTemperature;
            InstantaneousPower = instantaneousPower;
            AveragePower = averagePower;
            InstantaneousFlow = instantaneousFlow;
            AverageFlow = averageFlow;
            Ca = ca;
            Cb = cb;
            MetrologicTest = metrologicTest;
            PulseInput1State = pulseInput1State;
            PulseInput1Unit = pulseInput1Unit;
            // The Int6 power of ten is narrowed to SByte. OnEncode keeps only its sign and low
            // five bits, so the value round-trips only within -32..31.
            PulseInput1PowerOfTen = (SByte)pulseInput1PowerOfTen;
            PulseInput1Value = pulseInput1Value;
            PulseInput2State = pulseInput2State;
            PulseInput2Unit = pulseInput2Unit;
            PulseInput2PowerOfTen = (SByte)pulseInput2PowerOfTen;
            PulseInput2Value = pulseInput2Value;
            PulseInput3State = pulseInput3State;
            PulseInput3Unit = pulseInput3Unit;
            PulseInput3PowerOfTen = (SByte)pulseInput3PowerOfTen;
            PulseInput3Value = pulseInput3Value;
            PulseInput4State = pulseInput4State;
            PulseInput4Unit = pulseInput4Unit;
            PulseInput4PowerOfTen = (SByte)pulseInput4PowerOfTen;
            PulseInput4Value = pulseInput4Value;

            // Runs last because OnEncode reads every property assigned above.
            EncodeContent();
        }

        #region Overridden methods

        /// <summary>
        /// Decodifică datele dintr-un șir de octeți
        /// reprezentând datele în format binary.
        /// </summary>
        /// <param name="encodedData">Șir de octeți de decodificat.</param>
        protected override object OnDecode(Byte[] encodedData)
        {
            // A null array throws before any property is touched.
            if (encodedData == null)
                throw new ArgumentNullException("encodedData");
            // 100 bytes is the full payload. Offsets 0–71 hold the totals and the eleven readings,
            // and 72–99 hold four 7-byte pulse blocks. Longer arrays are accepted and their extra
            // bytes are ignored.
            if (encodedData.Length < 100)
            {
                // Short data is handed to ResponseBase to test for the 2-byte error form. If
                // StatusCode comes back as an error, decoding ends with the properties unset.
                // Otherwise the short data is rejected.
                base.OnDecode(encodedData);

                if (StatusCode != ErrorCodes.NoError)
                    return null;

                throw new ArgumentOutOfRangeException("encodedData");
            }

            // Energy.
            UInt32 energyIntegerPart = encodedData.ToUInt32(true, 0);
            // The remnant follows the 4-byte integer part. For example, integer part 12 and
            // remnant 345 decode to 12 × 10^8 + 345 = 1,200,000,345.
            UInt32 energyRemnant = encodedData.ToUInt32(true, 4);
            // A remnant of 10^8 or more is rejected. Properties decoded before a throw keep their
            // new values.
            if (energyRemnant >= _oneHundredMillion)
                throw new ArgumentOutOfRangeException("encodedData", "Energy remnant out of range.");
            Energy = (decimal)energyIntegerPart * _oneHundredMillion + energyRemnant; ;

            // CoolnessEnergy.
            UInt32 _CoolnessEnergyIntegerPart = encodedData.ToUInt32(true, 8);
            UInt32 _CoolnessEnergyRemnant = encodedData.ToUInt32(true, 12);
            if (_CoolnessEnergyRemnant >= _oneHundredMillion)
                throw new ArgumentOutOfRangeException("encodedData", "Coolness energy remnant out of range.");
            CoolnessEnergy = (decimal)_CoolnessEnergyIntegerPart * _oneHundredMillion + _CoolnessEnergyRemnant; ;

            // Volume.
            UInt32 volumeIntegerPart = encodedData.ToUInt32(true, 16);
            // Each volume takes 6 bytes: a 4-byte integer part and a 2-byte remnant. The volume
            // sits at bytes 16–21 and the cooling volume at 22–27.
            UInt16 volumeRemnant = encodedData.ToUInt16(true, 20);
            // For example, integer part 5 and remnant 250 give 5 × 1000 + 250 = 5250. A remnant of
            // 1000 or more throws.
            if (volumeRemnant >= _oneThousand)
                throw new ArgumentOutOfRangeException("encodedData", "Volume remnant out of range.");
            Volume = (decimal)volumeIntegerPart * _oneThousand + volumeRemnant;

            // CoolnessVolume.
            UInt32 _CoolnessVolumeIntegerPart = encodedData.ToUInt32(true, 22);
            UInt16 _CoolnessVolumeRemnant = encodedData.ToUInt16(true, 26);
            if (_CoolnessVolumeRemnant >= _oneThousand)
                throw new ArgumentOutOfRangeException("encodedData", "Coolness volume remnant out of range.");
            CoolnessVolume = (decimal)_CoolnessVolumeIntegerPart * _oneThousand + _CoolnessVolumeRemnant;

            // Another.
            SupplyTemperature = encodedData.ToUInt32(true, 28);
            // Offsets 28 through 68 hold eleven 4-byte readings. They are stored as raw integers,
            // with no scaling.
            AverageSupplyTemperature = encodedData.ToUInt32(true, 32);
            ReturnTemperature = encodedData.ToUInt32(true, 36);
            AverageReturnTemperature = encodedData.ToUInt32(true, 40);
            InstantaneousPower = encodedData.ToUInt32(true, 44);
            AveragePower = encodedData.ToUInt32(true, 48);
            InstantaneousFlow = encodedData.ToUInt32(true, 52);
            AverageFlow = encodedData.ToUInt32(true, 56);
            Ca = encodedData.ToUInt32(true, 60);
            // Cb is the only signed reading. It is read with ToInt32 here and written back from an
            // Int32 in OnEncode.
            Cb = encodedData.ToInt32(true, 64);
            MetrologicTest = encodedData.ToUInt32(true, 68);

            #region PulseInput1.
            
            // IState.
            PulseInput1State = (encodedData[72] & 0x80) > 0;
            // Each pulse block starts with a status byte. Bit 7 holds the state, bit 6 the unit,
            // and bits 0–5 a 6-bit two's-complement power of ten. Only 0 or 1 can reach the
            // PulseInputUnits cast.
            PulseInput1Unit = (PulseInputUnits)((encodedData[72] >> 6) & 0x01);
            // Sign extension: when bit 5 is set, bits 5–7 are filled with ones. For example,
            // status bits 0x3D give 0xE0 | 0x1D = 0xFD, which is -3 as an SByte, while 0x05 gives
            // 5.
            Byte pulseInput1PowerOfTen = (Byte)(((encodedData[72] & 0x20) > 0 ? 0xE0 : 0x00) | (encodedData[72] & 0x1F));
            PulseInput1PowerOfTen = (SByte)pulseInput1PowerOfTen;

            // The value's integer part and remnant follow the status byte at offsets 73 and 77, so
            // each pulse block is 7 bytes long.
            UInt32 inputIntegerPart = encodedData.ToUInt32(true, 73);
            UInt16 inputRemnant = encodedData.ToUInt16(true, 77);
            if (inputRemnant >= _oneThousand)
                throw new ArgumentOutOfRangeException("encodedData", "Pulse input 1 value remnant out of range.");
            // For example, integer part 7 and remnant 42 give 7 × 1000 + 42 = 7042.
            PulseInput1Value = (decimal)inputIntegerPart * _oneThousand + inputRemnant;

            #endregion

            #region PulseInput2

            // IState.
            PulseInput2State = (encodedData[79] & 0x80) > 0;
            // Same layout as input 1, moved 7 bytes on: status at 79, value parts at 80 and 84.
            PulseInput2Unit = (PulseInputUnits)((encodedData[79] >> 6) & 0x01);
            Byte pulseInput2PowerOfTen = (Byte)(((encodedData[79] & 0x20) > 0 ? 0xE0 : 0x00) | (encodedData[79] & 0x1F));
            PulseInput2PowerOfTen = (SByte)pulseInput2PowerOfTen;

            inputIntegerPart = encodedData.ToUInt32(true, 80);
            inputRemnant = encodedData.ToUInt16(true, 84);
            if (inputRemnant >= _oneThousand)
                throw new ArgumentOutOfRangeException("encodedData", "Pulse input 2 value remnant out of range.");
            PulseInput2Value = (decimal)inputIntegerPart * _oneThousand + inputRemnant;

            #endregion

            #region PulseInput3

            // IState.
            PulseInput3State = (encodedData[86] & 0x80) > 0;
            // Input 3 has its status at 86 and its value parts at 87 and 91.
            PulseInput3Unit = (PulseInputUnits)((encodedData[86] >> 6) & 0x01);
            Byte pulseInput3PowerOfTen = (Byte)(((encodedData[86] & 0x20) > 0 ? 0xE0 : 0x00) | (encodedData[86] & 0x1F));
            PulseInput3PowerOfTen = (SByte)pulseInput3PowerOfTen;

            inputIntegerPart = encodedData.ToUInt32(true, 87);
            inputRemnant = encodedData.ToUInt16(true, 91);
            if (inputRemnant >= _oneThousand)
                throw new ArgumentOutOfRangeException("encodedData", "Pulse input 3 value remnant out of range.");
            PulseInput3Value = (decimal)inputIntegerPart * _oneThousand + inputRemnant;

            #endregion

            #region PulseInput4

            // IState.
            PulseInput4State = (encodedData[93] & 0x80) > 0;
            // Input 4 has its status at 93 and its value parts at 94 and 98, ending exactly at
            // byte 99.
            PulseInput4Unit = (PulseInputUnits)((encodedData[93] >> 6) & 0x01);
            Byte pulseInput4PowerOfTen = (Byte)(((encodedData[93] & 0x20) > 0 ? 0xE0 : 0x00) | (encodedData[93] & 0x1F));
            PulseInput4PowerOfTen = (SByte)pulseInput4PowerOfTen;

            inputIntegerPart = encodedData.ToUInt32(true, 94);
            inputRemnant = encodedData.ToUInt16(true, 98);
            if (inputRemnant >= _oneThousand)
                throw new ArgumentOutOfRangeException("encodedData", "Pulse input 4 value remnant out of range.");
            PulseInput4Value = (decimal)inputIntegerPart * _oneThousand + inputRemnant;

            #endregion

            // Return value.
            return null;
        }
        /// <summary>
        /// Codifică datele reprezentate de instanța curentă,
        /// într-un șir de octeți reprezentând datele în format binary.
        /// </summary>
        /// <param name="value">Valoare de codificat.</param>
        protected override byte[] OnEncode(object value)
        {
            // An error status is encoded by ResponseBase as its 2-byte form instead of this
            // payload.
            if (StatusCode != ErrorCodes.NoError)
                return base.OnEncode(value);

            // Mirrors OnDecode's layout. Each pulse status byte packs the state into bit 7 and
            // unit bit 0 into bit 6. The sign bit of the power of ten moves from bit 7 down to bit
            // 5, and the low five bits follow. For example, -3 (0xFD) packs to 0x20 | 0x1D = 0x3D,
            // which OnDecode sign-extends back to -3.
            Byte[] data = new Byte[100];

            // Energy.
            UInt32 energyIntegerPart = (UInt32)(Energy * 0.00000001M);
            // Multiplying by 10^-8 and casting truncates to the integer part, and the modulo keeps
            // the remnant. For example, 1,200,000,345 splits into 12 and 345. Fractional digits
            // are dropped by the casts. An integer part too large for UInt32 makes the decimal
            // cast throw OverflowException.
            UInt32 energyRemnant = (UInt32)(Energy % _oneHundredMillion);
            energyIntegerPart.GetBytes(true, data, 0); ;
            energyRemnant.GetBytes(true, data, 4);

            // CoolnessEnergy.
            UInt32 coolnessEnergyIntegerPart = (UInt32)(CoolnessEnergy * 0.00000001M);
            // Cooling energy is split the same way, at 10^8.
            UInt32 coolnessEnergyRemnant = (UInt32)(CoolnessEnergy % _oneHundredMillion);
            coolnessEnergyIntegerPart.GetBytes(true, data, 8); ;
            coolnessEnergyRemnant.GetBytes(true, data, 12);

            // Volume.
            UInt32 volumeIntegerPart = (UInt32)(Volume * 0.001M);
            // Volumes are split at 1000, so 5250 becomes 5 and 250. For non-negative values the
            // remnant is below 1000 and fits UInt16.
            UInt16 volumeRemnant = (UInt16)(Volume % _oneThousand);
            volumeIntegerPart.GetBytes(true, data, 16);
            volumeRemnant.GetBytes(true, data, 20);

            // CoolnessVolume.
            UInt32 coolnessVolumeIntegerPart = (UInt32)(CoolnessVolume * 0.001M);
            UInt16 coolnessVolumeRemnant = (UInt16)(CoolnessVolume % _oneThousand);
            coolnessVolumeIntegerPart.GetBytes(true, data, 22);
            coolnessVolumeRemnant.GetBytes(true, data, 26);

             // Another.
            SupplyTemperature.GetBytes(true, data, 28);
            // Readings are written unscaled, at the same offsets OnDecode reads them from.
            AverageSupplyTemperature.GetBytes(true, data, 32);
            ReturnTemperature.GetBytes(true, data, 36);
            AverageReturnTemperature.GetBytes(true, data, 40);
            InstantaneousPower.GetBytes(true, data, 44);
            AveragePower.GetBytes(true, data, 48);
            InstantaneousFlow.GetBytes(true, data, 52);
            AverageFlow.GetBytes(true, data, 56);
            Ca.GetBytes(true, data, 60);
            Cb.GetBytes(true, data, 64);
            MetrologicTest.GetBytes(true, data, 68);

            #region PulseInput1

            // inputState.
            data[72] = (Byte)((PulseInput1State ? 0x80 : 0x00) | (((Byte)PulseInput1Unit & 0x01) << 6) | ((PulseInput1PowerOfTen & 0x80) >> 2) | (PulseInput1PowerOfTen & 0x1F));

            // Pulse values are split like volumes, so 7042 becomes 7 and 42. They are written
            // right after the status byte at 72.
            UInt32 inputIntegerPart = (UInt32)(PulseInput1Value * 0.001M);
            UInt16 inputRemnant = (UInt16)(PulseInput1Value % _oneThousand);
            inputIntegerPart.GetBytes(true, data, 73);
            inputRemnant.GetBytes(true, data, 77);

            #endregion 

            #region PulseInput2

            // inputState.
            data[79] = (Byte)((PulseInput2State ? 0x80 : 0x00) | (((Byte)PulseInput2Unit & 0x01) << 6) | ((PulseInput2PowerOfTen & 0x80) >> 2) | (PulseInput2PowerOfTen & 0x1F));

            inputIntegerPart = (UInt32)(PulseInput2Value * 0.001M);
            inputRemnant = (UInt16)(PulseInput2Value % _oneThousand);
            inputIntegerPart.GetBytes(true, data, 80);
            inputRemnant.GetBytes(true, data, 84);

            #endregion 

            #region PulseInput3

            // inputState.
            data[86] = (Byte)((PulseInput3State ? 0x80 : 0x00) | (((Byte)PulseInput3Unit & 0x01) << 6) | ((PulseInput3PowerOfTen & 0x80) >> 2) | (PulseInput3PowerOfTen & 0x1F));

            inputIntegerPart = (UInt32)(PulseInput3Value * 0.001M);
            inputRemnant = (UInt16)(PulseInput3Value % _oneThousand);
            inputIntegerPart.GetBytes(true, data, 87);
            inputRemnant.GetBytes(true, data, 91);

            #endregion 

            #region PulseInput4

            // inputState.
            data[93] = (Byte)((PulseInput4State ? 0x80 : 0x00) | (((Byte)PulseInput4Unit & 0x01) << 6) | ((PulseInput4PowerOfTen & 0x80) >> 2) | (PulseInput4PowerOfTen & 0x1F));

            inputIntegerPart = (UInt32)(PulseInput4Value * 0.001M);
            inputRemnant = (UInt16)(PulseInput4Value % _oneThousand);
            inputIntegerPart.GetBytes(true, data, 94);
            inputRemnant.GetBytes(true, data, 98);

            #endregion 

            // Return value.
            return data;
        }

        #endregion
    }
}
