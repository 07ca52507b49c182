/*
 * Five statuses for a serial operation row, numbered 0 to 4; None is the default.
 */
namespace At.Application.Elf2Serwis.Panel.SerialOperations.Model.Enums
{
    public enum SerialOperationStatus
    {
        None,
        Ready,
        Progress,
        Done,
        Fail,
    }
}
