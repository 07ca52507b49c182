/*
 * Immutable struct wrapping one flash test boolean; a default instance holds false.
 */
namespace AT.Protocols.Pt012018.Data
{
    public struct FlashTestResult
    {
        public FlashTestResult(bool flashTestsResult)
        {
            FlashTestsResult = flashTestsResult;
        }

        public bool FlashTestsResult { get; }
    }
}
