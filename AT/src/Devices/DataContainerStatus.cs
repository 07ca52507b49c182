/*
 * Lifecycle of a data container; Undefined is the default zero value.
 */
namespace AT.Devices
{
    public enum DataContainerStatus
    {
        Undefined,
        ReadFromDevice,
        AddedToSendToDevice,
        SentToDevice
    }
}
