/*
 * Obsolete byte selector in which ZeroFlowCorrection and FlowMaxCorrection are aliases, sharing
 * values 2 and 3 with the two approximation-coefficient members, so each pair is indistinguishable
 * once stored.
 */
using System;

namespace AT.Protocols.Pt012018.Enums
{
    [Obsolete]
    public enum CalibrationTemperatureCorrectionOptions : byte
    {
        TemperatureCorrectionTables = 1,
        ApproximationCoefficientsFlowLToFlowM = 2,
        ApproximationCoefficientsFlowMToFlowH = 3,
        ZeroFlowCorrection = ApproximationCoefficientsFlowLToFlowM,
        FlowMaxCorrection = ApproximationCoefficientsFlowMToFlowH
    }
}
