using At.Application.Elf2Serwis.Properties;
using AT.Protocols.Pt012018.Enums;
using System.Runtime.CompilerServices;

namespace At.Application.Elf2Serwis.Models.FrameEditModels
{
    public class EventMaskModel: ParameterCloneable
    {
        #region Properties
        /// <summary>
        /// Błędy, które będą wyświetlane strzałkami na wyświetlaczu jeżeli wystąpią
        /// </summary>
        public EventFlags LcdErrorMask { get; set; }

        /// <summary>
        /// Błędy, na które urządzenie zareaguje zatrzymaniem zliczania energii podczas wystąpienia któregoś z nich
        /// </summary>
        public EventFlags WorkWithErrorMask { get; set; }

        /// <summary>
        /// Określa czy energia ma być zliczana kiedy temperatura jest niższa niż 0 st.C.
        /// </summary>
        public bool EnergyIsCountedWhenTemperatureIsTooLow { get; set; }

        /// <summary>
        /// Określa czy urządzenie ma zaprzestać zliczania energii jeśli błąd pomiaru objętości wyniesie powyżej 2 st.C
        /// </summary>
        public bool WorkWithEnergyMeasurementErrorWhenTemperatureIsTooLow { get; set; }
        #endregion Properties

        public override ParameterCloneable Clone()
        {
            return (EventMaskModel)this.MemberwiseClone();
        }

       
    }
}
