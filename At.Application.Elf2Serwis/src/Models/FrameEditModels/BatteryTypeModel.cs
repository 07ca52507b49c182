/*
 * Holds one battery type entry and validates it for editing. CreateBatteryTypeModel fills all four
 * properties in one call. GetValidationError checks that BatteryType, LowBatteryVoltageThreshold
 * and WorkTimeLimit are set, and both IsValid and the indexer go through it. Error is always null,
 * and the text form of an instance is its name.
 */
using System;
using System.Xml.Serialization;

namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    public class BatteryTypeModel : FrameEditModelBase
    {
        /// <summary>
        /// BatteryType and LowBatteryVoltageThreshold arrive here as non-nullable values, so only a
        /// null workTimeLimit can make a model built this way invalid.
        /// </summary>
        public static BatteryTypeModel CreateBatteryTypeModel(string name, byte batteryType, ushort lowBatteryVoltageThreshold, ushort? workTimeLimit)
        {
            return new BatteryTypeModel()
            {
                BatteryName = name,
                BatteryType = batteryType,
                LowBatteryVoltageThreshold = lowBatteryVoltageThreshold,
                WorkTimeLimit = workTimeLimit
            };     
        }       
        public byte? BatteryType { get; set; }

        public ushort? LowBatteryVoltageThreshold { get; set; }

        public string BatteryName { get; set; }

        public ushort? WorkTimeLimit { get; set; }

        /// <summary>
        /// BatteryName is listed, so IsValid asks about it, but no case below handles it, and any
        /// name, including null, passes.
        /// </summary>
        private readonly string[] _propertiesToValidate = new[]
        {
            nameof(BatteryType),
            nameof(LowBatteryVoltageThreshold),
            nameof(BatteryName),
            nameof(WorkTimeLimit)
    };

        /// <summary>
        /// Get all validation errors in one string
        /// </summary>
        public override string Error
        {
            get { return null; }
        }

        /// <summary>
        /// Check if Model is valid
        /// </summary>
        public override bool IsValid
        {
            get
            {
                // Returns false at the first property reporting a message; all four must pass for
                // true.
                foreach (var property in _propertiesToValidate)
                {
                    if (GetValidationError(property) != null)
                        return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Check if given <see cref="ParameterCloneable"/> is ok
        /// </summary>
        /// <param name="columnName">Item to check</param>
        /// <returns>Error message</returns>
        public override string this[string columnName]
        {
            get { return GetValidationError(columnName); }
        }

        /// <summary>
        /// Create a shallow clone
        /// </summary>
        /// <returns>Model of parameters</returns>
        public override ParameterCloneable Clone()
        {
            // MemberwiseClone copies the values and the name reference; strings are immutable, so
            // assigning a new name to the clone leaves the original unchanged.
            return (BatteryTypeModel)MemberwiseClone();
        }

        /// <summary>
        /// Convert model toRow
        /// </summary>
        /// <returns>Row with Model</returns>
        public override string ToString()
        {
            // Returns null when no name is set.
            return BatteryName;
        }

        protected override string GetValidationError(string propertyName)
        {
            if (Array.IndexOf(_propertiesToValidate, propertyName) < 0)
                return null;

            string error = null;
            // There is no default branch, so BatteryName falls through with error still null.
            switch (propertyName)
            {
                case nameof(BatteryType):
                    error = ValidateBatteryType();
                    break;
                case nameof(LowBatteryVoltageThreshold):
                    error = ValidateLowBatteryVoltageThreshold();
                    break;
                case nameof(WorkTimeLimit):
                    error = ValidateBatteryWorkTimeLimit();
                    break;
            }

            return error;
        }

        private string ValidateLowBatteryVoltageThreshold()
        {
            // Only presence is checked; any ushort value, including 0, passes.
            if (LowBatteryVoltageThreshold == null)
            {
                return "LowBatteryVoltageThreshold can.t be null";
            }
            return null;
        }

        private string ValidateBatteryType()
        {
            if (BatteryType == null)
            {
                return "BatteryType can't be null!";
            }
            return null;
        }

        /// <summary>
        /// Only presence is checked; zero is accepted.
        /// </summary>
        private string ValidateBatteryWorkTimeLimit()
        {
            if (WorkTimeLimit == null)
            {
                return "Battery work time limit can't be null";
            }
            return null;
        }
    }
}
