namespace At.Application.Elf2Serwis.Manager
{
    /// <summary>
    /// Delegate for notifications that pass the HeatMeterManager sender and a
    /// HeatMeterManagerState.
    /// </summary>
    public delegate void StateChangeHandler(HeatMeterManager sender, HeatMeterManagerState state);
}
