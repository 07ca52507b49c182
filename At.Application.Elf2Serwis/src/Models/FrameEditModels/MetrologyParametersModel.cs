/*
 * Adds Unit, PulseOutputType, Dn, WorkMode and Location to the shared metrology parameters, all
 * left out of XML, and validates four values. GetValidationError holds the rules. The indexer
 * returns one property's message, IsValid requires all four to pass, and Error joins every failing
 * message through GetErrors.
 */
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using AT.Protocols.Pt012018.Enums;

namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    public class MetrologyParametersModel : MetrologyParametersBase
    {
        [XmlIgnore]
        public PulseOutputUnits? Unit { get; set; }

        [XmlIgnore]
        public PulseOutputTypes? PulseOutputType { get; set; }

        [XmlIgnore]
        public DnValues? Dn { get; set; }

        [XmlIgnore]
        public WorkModes? WorkMode { get; set; }

        [XmlIgnore]
        public Locations? Location { get; set; }

        /// <summary>
        /// QStart comes from the base class; the other base values, such as Qp and Qs, are not
        /// checked.
        /// </summary>
        private readonly string[] _propertiesToValidate = new[]
        {
            nameof(DtInsensitivityThreshold),
            nameof(CoolnessThreshold),
            nameof(Unit),
            nameof(QStart)
        };

        public override string Error
        {
            get
            {
                return GetErrors();
            }
        }

        public override bool IsValid
        {
            get { return _propertiesToValidate.All(name => GetValidationError(name) == null); }
        }

        public override string this[string columnName]
        {
            get { return GetValidationError(columnName); }
        }

        /// <summary>
        /// Get all validation errors in one string
        /// </summary>
        /// <returns>All errors in one string, or null</returns>
        public string GetErrors()
        {
            // Each failing property adds one line ending in a newline. For example,
            // DtInsensitivityThreshold 0 with a null Unit gives two lines, while no failures give
            // null rather than an empty string.
            var errorBuilder = new StringBuilder();
            _propertiesToValidate.ToList().ForEach(x =>
            {
                var y = GetValidationError(x);
                if (!string.IsNullOrEmpty(y))
                    errorBuilder.AppendLine(y);
            });
            if (string.IsNullOrEmpty(errorBuilder.ToString()))
                return null;
            return errorBuilder.ToString();
        }

        /// <summary>
        /// Create a shallow clone
        /// </summary>
        /// <returns>Model of parameters</returns>
        public override ParameterCloneable Clone()
        {
            return (MetrologyParametersModel) MemberwiseClone();
        }

        protected override string GetValidationError(string propertyName)
        {
            if (System.Array.IndexOf(_propertiesToValidate, propertyName) < 0)
                return null;

            string error = null;
            switch (propertyName)
            {
                case nameof(DtInsensitivityThreshold):
                    error = ValidateDtInsensitivityThreshold();
                    break;
                case nameof(CoolnessThreshold):
                    error = ValidateCoolnessThreshold();
                    break;
                case nameof(Unit):
                    // Unit and QStart only have to be set; their values are not range-checked.
                    error = Unit != null ? null: @"Jednostka - Pole nie moze byc puste";
                    break;
                case nameof(QStart):
                    error = QStart != null ? null : "Rozruch - Pole nie moze byc puste";
                    break;
            }

            return error;
        }

        private string ValidateCoolnessThreshold()
        {
            // A null threshold compares as false and passes; 1000 passes and 1001 fails.
            return CoolnessThreshold > 1000 ? $@"Naliczanie chłodu - wartosc z poza zakresu" : null;
        }

        private string ValidateDtInsensitivityThreshold()
        {
            // The valid range is 1 to 30 inclusive; the default value 0 fails until a value is
            // set.
            return DtInsensitivityThreshold < 1 || DtInsensitivityThreshold > 30 ? $@"Dt z poza zakresu" : null;
        }

    }
}
