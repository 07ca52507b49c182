/*
 * Delegate for notifications that pass the HeatMeterManager sender and the affected HeatMeter.
 */
using At.Application.Elf2Serwis.Models;

namespace At.Application.Elf2Serwis.Manager
{
    public delegate void DeviceChangeHandler(HeatMeterManager sender, HeatMeter device);
}
