/*
 * Progress states of a serial operation, from None through Done or Fail.
 */
namespace At.Application.Elf2Serwis.SerialOperations.Model.Enums
{
    public enum SerialOperationStatus : int
    {
        None = 0,
        Ready = 1,
        Progres = 2,
        Done = 3,
        Fail = 4,
    }
}
