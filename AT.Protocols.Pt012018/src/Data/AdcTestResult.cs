/*
 * Immutable struct holding four independent boolean ADC test error flags. Each flag is set once in
 * the constructor and is read-only afterwards, and a default instance reports every flag as false.
 */
namespace AT.Protocols.Pt012018.Data
{
    public struct AdcTestResult
    {
        public AdcTestResult(bool testAdcError_Ref1L, bool testAdcError_Ref1H, bool testAdcError_Ref2L, bool testAdcError_Ref2H)
        {
            TestAdcError_Ref1L = testAdcError_Ref1L;
            TestAdcError_Ref1H = testAdcError_Ref1H;
            TestAdcError_Ref2L = testAdcError_Ref2L;
            TestAdcError_Ref2H = testAdcError_Ref2H;
        }

        public bool TestAdcError_Ref1L { get; }
        public bool TestAdcError_Ref1H { get; }
        public bool TestAdcError_Ref2L { get; }
        public bool TestAdcError_Ref2H { get; }
    }
}
