/*
 * Immutable struct holding eight independent boolean self-test error flags, one per tested area,
 * copied straight from the constructor arguments with no checking. Because it is a struct,
 * default(AutotestStatusConfiguration) and the parameterless constructor give all eight flags
 * false, which reads the same as a result with no errors set.
 */
namespace AT.Protocols.Pt012018.Data
{
    public struct AutotestStatusConfiguration
    {
        public AutotestStatusConfiguration(bool testError_Lcd, bool testError_Adc, bool testError_Pins, bool testError_Battery, bool testError_Lesense, bool testError_Flash, bool testError_Vbat, bool testError_Module)
        {
            TestError_Lcd = testError_Lcd;
            TestError_Adc = testError_Adc;
            TestError_Pins = testError_Pins;
            TestError_Battery = testError_Battery;
            TestError_Lesense = testError_Lesense;
            TestError_Flash = testError_Flash;
            TestError_Vbat = testError_Vbat;
            TestError_Module = testError_Module;
        }

        public bool TestError_Lcd { get; }
        public bool TestError_Adc { get; }
        public bool TestError_Pins { get; }
        public bool TestError_Battery { get; }
        public bool TestError_Lesense { get; }
        public bool TestError_Flash { get; }
        public bool TestError_Vbat { get; }
        public bool TestError_Module { get; }
    }
}
