/*
 * Holds optional starting values for four volumes and two reset flags, and reports per-field
 * errors through IDataErrorInfo. The indexer and IsValid both use GetValidationError. Only the
 * four volume fields are checked, so the flags never produce an error. ShuldBeSave tells the
 * caller whether the user entered anything worth writing.
 */
using System.ComponentModel;

namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    public class BeginVolumeModel : ParameterCloneable, IDataErrorInfo
    {
        public uint? VolumeOne { get; set; }
        public uint? VolumeTwo { get; set; }
        public uint? VolumeThree { get; set; }
        public uint? VolumeFour { get; set; }
        public bool ResetVolume { get; set; }
        public bool ResetWorkTiem { get; set; }


        /// <summary>
        /// Names of the fields that IsValid checks; these must match the cases in
        /// GetValidationError.
        /// </summary>
        private string[] properties = new string[] { nameof(VolumeOne), nameof(VolumeTwo), nameof(VolumeThree), nameof(VolumeFour) };
        /// <summary>
        /// Stops at the first field that has an error; an empty model (all volumes null) is valid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                foreach (var property in properties)
                {
                    if (GetValidationError(property) != null)
                        return false;
                }

                return true;
            }
        }

        public string Error
        {
            // No object-level error is reported; errors exist only per field, through the indexer.
            get { return null; }
        }

        public string this[string columnName]
        {
            get { return GetValidationError(columnName); }
        }

        /// <summary>
        /// A shallow copy that fully duplicates the nullable numbers and flags; the clone shares
        /// the properties name array, which is never changed.
        /// </summary>
        public override ParameterCloneable Clone()
        {
            return (BeginVolumeModel)MemberwiseClone();
        }

        /// <summary>
        /// True as soon as any volume has a value or any reset flag is set. For example, all
        /// volumes null with both flags false gives false, while VolumeThree = 0 alone gives true,
        /// because zero counts as entered.
        /// </summary>
        public bool ShuldBeSave()
        {
            if (VolumeOne != null)
                return true;

            if (VolumeTwo != null)
                return true;

            if (VolumeThree != null)
                return true;

            if (VolumeFour != null)
                return true;

            if (ResetVolume)
                return true;

            if (ResetWorkTiem)
                return true;

            return false;
        }

        /// <summary>
        /// Unknown names, including the two flags, fall through the switch and give null, meaning
        /// no error.
        /// </summary>
        private string GetValidationError(string columnName)
        {
            string errorMessage = null;
            switch (columnName)
            {
                case nameof(VolumeOne):
                    errorMessage = ValidateVolume(VolumeOne);
                    break;
                case nameof(VolumeTwo):
                    errorMessage = ValidateVolume(VolumeTwo);
                    break;
                case nameof(VolumeThree):
                    errorMessage = ValidateVolume(VolumeThree);
                    break;
                case nameof(VolumeFour):
                    errorMessage = ValidateVolume(VolumeFour);
                    break;
            }
            return errorMessage;
        }

        /// <summary>
        /// A null volume is not an error. A non-null value is formatted to text and parsed back as
        /// uint, and the message is returned only if that parse fails.
        /// </summary>
        private string ValidateVolume(uint? volume)
        {
            if (volume!=null)
            {
                uint temp;

                if (!uint.TryParse(volume.ToString(), out temp))
                    return "volume can't comnvert!";
            }
            return null;
        }
    }
}
