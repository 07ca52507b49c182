/*
 * Holds a heat test request from the side bar: flags for which test step is wanted, plus the
 * volume and temperature inputs that some steps use. One validation result covers the whole model.
 * The indexer returns that result for every column name, so every bound field shows the same
 * message.
 */
using System.ComponentModel;

namespace At.Application.Elf2Serwis.Models.SideBarModel
{
    public class HeatTestModel: IDataErrorInfo
    {
        public bool EnterHeatTest { get; set; }
        public bool EnterHeatTestWithVolume { get; set; }
        public bool EnterTestTemperatureHeatTest { get; set; }
        public bool LeaveTestTemperatureHeatTest { get; set; }
        public byte? VolumeDelta { get; set; }
        public byte? Cycles { get; set; }
        public ushort? SupplyTemperature { get; set; }
        public ushort? ReturnTemperature { get; set; }
        public bool IsValid
        {
            get
            {
                if (GetValidationError() != null)
                    return false;
                return true;
            }
        }
        public string Error
        {
            get
            {
                return null;
            }
        }
        public string this[string columnName] 
        {
            get
            {
                return GetValidationError();
            }
        }

        /// <summary>
        /// The flags are checked in order, and the first one set decides. EnterHeatTest or
        /// LeaveTestTemperatureHeatTest needs nothing; then comes volume mode, then temperature
        /// mode. When both volume and temperature are set, only the volume inputs are checked. With
        /// no flag set, the model is invalid with the message "Check!".
        /// </summary>
        private string GetValidationError()
        {
            if (EnterHeatTest || LeaveTestTemperatureHeatTest)
                return null;
            if(EnterHeatTestWithVolume)
                return ValidateEnterHeatTestWithVolume();
            if(EnterTestTemperatureHeatTest)
                return ValidateEnterTestTemperatureHeatTest();
            return "Check!";
        }

        /// <summary>
        /// Both temperatures must be present and no more than 10500. A supply of 10501 fails even
        /// when the return value is valid, and the supply value is reported before the return
        /// value.
        /// </summary>
        private string ValidateEnterTestTemperatureHeatTest()
        {
            if (SupplyTemperature == null)
                return "SupplyTemperature can't be null!";
            if (SupplyTemperature.Value > 10500)
                return "SupplyTemperature cam't be more then 105";
            if(ReturnTemperature == null)
                return "ReturnTemperature can't be null";
            if(ReturnTemperature.Value > 10500)
                return "ReturnTemperature cam't be more then 105";
            return null;
            
        }

        private string ValidateEnterHeatTestWithVolume()
        {
            // The volume delta and the cycle count must both be present, and a missing volume
            // delta is reported first.
            if (VolumeDelta == null)
                return "VolumeDelta can't be null";
            if (VolumeDelta > 255)
                return "VolumeDelta can't be more then 255";
            if (Cycles == null)
                return "Cycles can't be null";
            if(Cycles > 255)
                return "Cycles can't be more then 255";
            return null;
        }
    }
}
