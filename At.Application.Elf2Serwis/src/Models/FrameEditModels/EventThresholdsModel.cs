/*
 * Holds four nullable event thresholds and validates them through FrameEditModelBase's
 * IDataErrorInfo members. Validation stays off until IsValidationActive is set. Until then both
 * the indexer and IsValid report no errors, whatever the values. Once it is on, GetValidationError
 * sends each listed property to its own validator. That validator returns a localized message from
 * LanguageManager, or null when the value is acceptable. IsValid goes through the same four names
 * and fails on the first message.
 */
using At.Application.Elf2Serwis.Languages;
using System;

namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    public class EventThresholdsModel : FrameEditModelBase
    {
        /// <summary>
        /// The set of names accepted by GetValidationError and walked by IsValid; a new validated
        /// property needs an entry here and a matching case in the switch.
        /// </summary>
        private readonly string[] PropertiesToValidate =
        {
            nameof(FlowMeterDamagedTemperatureDifferenceThreshold),
            nameof(FlowMeterDamagedDuration),
            nameof(ByteCountThreshold),
            nameof(ReverseVolumeThreshold)
        };

        public EventThresholdsModel()
        {
            // A new model starts with validation off, so freshly loaded or empty values do not
            // show errors at once.
            IsValidationActive = false;
        }

        public bool IsValidationActive { get; set; }
        public byte? FlowMeterDamagedTemperatureDifferenceThreshold { get; set; }

        public byte? FlowMeterDamagedDuration { get; set; }
        public uint? ByteCountThreshold { get; set; }

        public ushort? ReverseVolumeThreshold { get; set; }

        public override string Error => null;

        /// <summary>
        /// A true result depends on IsValidationActive: with it off, a model with all four values
        /// null still counts as valid.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                foreach (var property in PropertiesToValidate)
                {
                    if (GetValidationError(property) != null)
                        return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Data-binding calls this with a property name and shows any non-null result as that
        /// field's error.
        /// </summary>
        public override string this[string columnName] => GetValidationError(columnName);

        public override ParameterCloneable Clone()
        {
            // A shallow copy: the clone keeps the same IsValidationActive flag and shares the
            // readonly name array, which is never modified.
            return (EventThresholdsModel)MemberwiseClone();
        }

        protected override string GetValidationError(string propertyName)
        {
            // Names outside the list, including IsValidationActive, return no error before the
            // flag is checked.
            if (Array.IndexOf(PropertiesToValidate, propertyName) < 0)
                return null;

            string result = null;
            if (IsValidationActive)
            {
                switch (propertyName)
                {
                    case nameof(FlowMeterDamagedTemperatureDifferenceThreshold):
                        result = ValidateFlowMeterDamagedTemperatureDifferenceThreshold();
                        break;

                    case nameof(FlowMeterDamagedDuration):
                        result = ValidateFlowMeterDamagedDuration();
                        break;

                    case nameof(ByteCountThreshold):
                        result = ValidateByteCountThreshold();
                        break;

                    case nameof(ReverseVolumeThreshold):
                        result = ValidateReverseVolumeThreshold();
                        break;
                }
            }

            return result;
        }

        /// <summary>
        /// Null gives the Null message and 0 gives the Less1 message. For example, 1 or 500 returns
        /// null.
        /// </summary>
        private string ValidateReverseVolumeThreshold()
        {
            if (ReverseVolumeThreshold == null)
                return LanguageManager.Current.GetString("Error_ReverseVolumeThreshold_Null");

            if (ReverseVolumeThreshold < 1)
                return LanguageManager.Current.GetString("Error_ReverseVolumeThreshold_Less1");

            if (ReverseVolumeThreshold > 65535)
                return LanguageManager.Current.GetString("Error_ReverseVolumeThreshold_More65535");

            return null;
        }

        /// <summary>
        /// The only rule is that a value must be present; any uint, including 0, passes.
        /// </summary>
        private string ValidateByteCountThreshold()
        {
            if (ByteCountThreshold == null)
                return LanguageManager.Current.GetString("Error_BytesCountThreshold_Null");

            return null;
        }

        /// <summary>
        /// Null and 0 are rejected with separate messages; for example, 10 returns null.
        /// </summary>
        private string ValidateFlowMeterDamagedDuration()
        {
            if (FlowMeterDamagedDuration == null)
                return LanguageManager.Current.GetString("Error_FlowMeterDamagadDuration_Null");

            if (FlowMeterDamagedDuration < 1)
                return LanguageManager.Current.GetString("Error_FlowMeterDamagadDuration_Less1");

            if (FlowMeterDamagedDuration > 255)
                return LanguageManager.Current.GetString("Error_FlowMeterDamagadDuration_More255");

            return null;
        }

        /// <summary>
        /// Only a missing value or 0 is rejected; any value from 1 to 255 passes.
        /// </summary>
        private string ValidateFlowMeterDamagedTemperatureDifferenceThreshold()
        {
            if (FlowMeterDamagedTemperatureDifferenceThreshold == null)
                return LanguageManager.Current.GetString("Error_FlowMeterDamagedTempThreshold_Null"); ;

            if (FlowMeterDamagedTemperatureDifferenceThreshold < 1)
                return LanguageManager.Current.GetString("Error_FlowMeterDamagedTempThreshold_Less1"); ;

            return null;
        }
    }
}
