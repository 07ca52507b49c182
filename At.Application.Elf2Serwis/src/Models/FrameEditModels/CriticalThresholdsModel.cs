/*
 * Holds four device thresholds as nullable ints for editing: battery voltage, the low and high ADC
 * limits, and coil damage. A factory method fills all four.
 */
using At.Application.Elf2Serwis.Languages;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using At.Application.Elf2Serwis.Properties;
using AT.Protocols.Pt012018.Enums;

namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    public class CriticalThresholdsModel: FrameEditModelBase
    {

        #region Methods

        /// <summary>
        /// All four arguments are non-nullable, so a model built here always starts with every
        /// threshold set, whereas a model made with new starts with all of them null.
        /// </summary>
        public static CriticalThresholdsModel CreateCriticalThresholdsModel(int batVoltage, int adcLow, int adcHigh, int coilDamage)
        {
            return new CriticalThresholdsModel()
            {
                BatVoltage = batVoltage,
                AdcLow = adcLow,
                AdcHigh = adcHigh,
                CoilDamage = coilDamage
            };
        }

        #endregion Methods

        #region Properties

        public int? BatVoltage { get; set; }
        public int? AdcLow { get; set; }
        public int? AdcHigh { get; set; }
        public int? CoilDamage { get; set; }

        /// <summary>
        /// No rule applies. Error is null, IsValid is true and every column reports null whatever
        /// the values are, nulls included.
        /// </summary>
        public override string Error => null;

        public override bool IsValid => true;

        public override string this[string columnName] => GetValidationError(columnName);

        #endregion Properties

        public override ParameterCloneable Clone()
        {
            return (CriticalThresholdsModel)this.MemberwiseClone();
        }

        protected override string GetValidationError(string propertyName)
        {
            return null;
        }
    }
}
